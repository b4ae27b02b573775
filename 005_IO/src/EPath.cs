using System;
using System.IO;

namespace IO
{
    public class EPath
    {
        public EPath() {}

        public static string Combine(string sPath1, string sPath2)
        {
            if (sPath2.StartsWith("\\") || sPath2.StartsWith(Path.DirectorySeparatorChar.ToString()))     // if second path starts with a separator, 
            {                               // we have to cut it or Path.Combine will cut the first path
                sPath2 = sPath2.Remove(0, 1);
            }

            return Path.Combine(sPath1, sPath2);
        }
    }
}
