/*
 * Creates a nested folder path one level at a time, and deletes the files that match a pattern
 * under a folder.
 */
using System;
using System.IO;

namespace IO
{
    public class Directories
    {
        public Directories()
        {
        }

        public static void CreateFolders(string sFolder)
        {
            // A leading separator is kept so that an absolute path such as "/a/b" is rebuilt from
            // the root rather than relative to the working directory.
            string sBuild = sFolder.StartsWith(Path.DirectorySeparatorChar.ToString()) ? Path.DirectorySeparatorChar.ToString() : string.Empty;
            string[] arrFolders = sFolder.Split(Path.DirectorySeparatorChar);
            int nInd;

            if (arrFolders.Length > 0)
            {
                for (nInd = 0; nInd < arrFolders.Length; nInd++)
                {
                    if (!string.IsNullOrEmpty(arrFolders[nInd]))
                    {
                        // Empty segments from leading, trailing or doubled separators are skipped.
                        // For example, "/a//b" splits into "", "a", "", "b" and builds "/a/" and
                        // then "/a/b/". Only Path.DirectorySeparatorChar splits the path.
                        sBuild += arrFolders[nInd] + Path.DirectorySeparatorChar;

                        if (!Directory.Exists(sBuild))
                        {
                            Directory.CreateDirectory(sBuild);
                        }
                    }
                }
            }
        }

        public static void DeleteFiles(string sFolder, string sFilePattern, SearchOption searchoption)
        {
            // The search collects all matching paths before any file is deleted; with
            // SearchOption.AllDirectories, files in subfolders are removed too. Folders are left
            // in place. If one File.Delete throws, the files after it are kept.
            foreach (string sFile in Directory.GetFiles(sFolder, sFilePattern, searchoption))
            {
                File.Delete(sFile);
            }
        }
    }
}
