/*
 * Represents one slideshow: an interval (5000 by default) and an ordered list of media paths, read
 * from and written to a text file whose first line holds the interval and whose other lines each
 * hold one path. Paths are either absolute or relative to the show file's folder and start with
 * '.'; PathsRelative and AbsoluteFilePathList detect and resolve that form. Copy duplicates every
 * media file under an Items folder beside a new show file and returns a show whose list points at
 * the copies, without saving it.
 */
using System.Collections.Generic;
using System.IO;
using IO;
using System.Linq;
using System;

namespace EasySlideShow
{
    public class SlideShow
    {
        #region Atributos
        private List<string> _sFileList = new List<string>();
        private int _iTime = 5000;
        private string _sPath = "";
        #endregion

        public SlideShow(string sPath)
        {
            _sPath = sPath;
            this.Name = Path.GetFileNameWithoutExtension(sPath);
            Load();
        }

        /// <summary>
        /// Builds a show in memory only; PathSlideShow stays empty until it is set, and Save writes
        /// to that path.
        /// </summary>
        public SlideShow(string sName, List<string> sFileList, int iTime)
        {
            _sFileList = sFileList;
            this.Name = sName;
            _iTime = iTime;
        }

        #region Propiedades
        public bool PathsRelative
        {
            get 
            {
                if (_sFileList.Count == 0)
                    return false;

                // Only the first entry is checked, so the whole list is treated as all relative or
                // all absolute.
                return _sFileList[0].StartsWith(".");
            }
        }

        public List<string> AbsoluteFilePathList
        {
            get 
            {
                // For an absolute list the internal list itself is returned, so changes to the
                // result change the show.
                if (_sFileList.Count == 0 || !_sFileList[0].StartsWith("."))
                    return _sFileList;

                List<string> list = new List<string>();
                string sPath;
                foreach (var sFile in _sFileList)
                {
                    // Example: a show at C:\Shows\a.ess with the entry .\Items\x.jpg yields
                    // Items\x.jpg joined to C:\Shows.
                    sPath = sFile.Replace(".\\", "");
                    sPath = EPath.Combine(Path.GetDirectoryName(_sPath), sPath);
                    list.Add(sPath);
                }
                return list;
            }
        }

        public string RelativeRootPathForItems
        {
            get { return Path.Combine(Path.GetDirectoryName(this.PathSlideShow), "Items"); }
        }

        public List<string> FileList
        {
            get { return _sFileList; }
            set { _sFileList = value; }
        }

        public int Time
        {
            get { return _iTime; }
            set { _iTime = value; }
        }

        /// <summary>
        /// Reads and writes the same field as Time.
        /// </summary>
        public int IntervalTime
        {
            get { return _iTime; }
            set { _iTime = value; }
        }
        #endregion

        /// <summary>
        /// Finds the longest character prefix shared by every path and returns that prefix's
        /// directory. Example: C:\Pics\ab1.jpg and C:\Pics\ab2.jpg share C:\Pics\ab, which gives
        /// C:\Pics.
        /// </summary>
        private string GetEqualPart(List<string> lsFiles)
        {
            if (lsFiles.Count == 0)
                return "";
            var result = Enumerable.Range(0, lsFiles.Min(s => s.Length)).Reverse()
                 .Select(len => new { len, possibleMatch = lsFiles.First().Substring(0, len) })
                 .Where(x => lsFiles.All(f => f.StartsWith(x.possibleMatch)))
                 .Select(x => x.possibleMatch);

            // An empty prefix makes GetDirectoryName throw, and the catch turns that into an empty
            // string; a bare root such as C:\ yields null.
            try
            {
                return Path.GetDirectoryName(result.First());
            }
            catch
            {
                return "";
            }
        }

        private void Load()
        {
            _sFileList.Clear();
            if (!File.Exists(_sPath))
                return;

            string[] rows = File.ReadAllLines(_sPath);

            if (rows.Length < 1)
                return;

            // A first line that is not a number sets the interval to 0, because TryParse writes 0
            // on failure; a missing or empty file keeps the earlier value.
            int.TryParse(rows[0], out _iTime);

            string row;
            string[] items;
            for (int i = 1; i < rows.Length; i++)
            {
                row = rows[i];
                // Only the text before the first '|' is kept as the path, and any further fields
                // are ignored.
                items = row.Split('|');
                _sFileList.Add(items[0]);
            }
        }

        public void Save()
        {            
            // Writes the interval and then one path per line, with no trailing newline, which is
            // the layout Load reads back.
            string sFileContent = "";
            sFileContent += _iTime.ToString();
            foreach (string sFilePath in _sFileList)
            {
                sFileContent += Environment.NewLine;
                sFileContent += sFilePath;
            }

            File.WriteAllText(_sPath, sFileContent);
        }

        public string Name { get; set; }

        public string PathSlideShow
        {
            get { return _sPath; }
            set { _sPath = value; }
        }

        public delegate void FileCopied(int iFile, int iNFiles);
        public event FileCopied OnFileCopied;

        /// <summary>
        /// Copies the source files into the new folder and overwrites any earlier copies; the
        /// returned show holds '.'-prefixed relative paths, and the caller still has to save it.
        /// </summary>
        internal SlideShow Copy(string sPath, bool bAsRelative)
        {
            SlideShow ss = new SlideShow(this.Name, new List<string>(), this.Time);
            ss.PathSlideShow = sPath;   // built in memory, so a show already in that file is replaced, not added to
            string sNewFilePath;
            string sRelativePath;
            List<string> lsFiles = this.AbsoluteFilePathList;
            string sEqualPart = GetEqualPart(lsFiles);  //* Parte comun de todos los ficheros del slideShow

            int i = 0;
            foreach (var sFilePath in lsFiles)            
            {                
                // With no common folder (empty or null), the whole path is kept with the drive
                // colon removed, so C:\Pics\1.jpg ends up under Items\C\Pics; otherwise the shared
                // folder is cut from the front of each path.
                if (sEqualPart == null || sEqualPart.Equals(string.Empty))
                    sRelativePath = ConvertDriveToFolder(sFilePath);
                else
                    sRelativePath = sFilePath.Replace(sEqualPart, "");

                // Both branches keep the source folder layout below Items, so files with the same
                // name from different folders do not overwrite each other.
                sRelativePath = EPath.Combine("Items", sRelativePath);
                sNewFilePath = EPath.Combine(Path.GetDirectoryName(sPath), sRelativePath);

                if (!Directory.Exists(Path.GetDirectoryName(sNewFilePath)))
                    Directories.CreateFolders(Path.GetDirectoryName(sNewFilePath));

                File.Copy(sFilePath, sNewFilePath, true);

                // The index is zero-based and is reported before the increment, so for n files the
                // last call is (n-1, n).
                if (OnFileCopied != null)
                    OnFileCopied(i, this.FileList.Count);

                sRelativePath = EPath.Combine(".", sRelativePath);
                ss.FileList.Add(sRelativePath);
                i++;
            } 
            return ss;
        }       

        private string ConvertDriveToFolder(string sPath)
        {
            return sPath.Replace(":", "");
        }

        /// <summary>
        /// Returns the path unchanged unless the show is relative and the path is absolute.
        /// Example: C:\Shows\Items\x.jpg in a show at C:\Shows\a.ess becomes .\Items\x.jpg.
        /// </summary>
        internal string GetRelativePath(string sFilePath)
        {
            if (!PathsRelative || sFilePath.StartsWith("."))
                return sFilePath;            

            return sFilePath.Replace(Path.GetDirectoryName(this.PathSlideShow), ".");
        }
    }
}
