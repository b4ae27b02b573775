/*
 * Holds the source path of a video file and decides from a path's extension whether it is a
 * video, the counterpart of EImage.
 */
using System.Collections.Generic;
using System.IO;

namespace EasySlideShow
{
    public class EMovie
    {
        private string _sPath = "";

        public EMovie(string sPath)
        {
            _sPath = sPath;
        }

        static readonly List<string> _movieExtensions = new List<string>() { ".AVI", ".MPG", ".MPEG", ".MP4", ".M4V", ".MOV", ".WMV", ".MKV", ".FLV", ".OGV", ".WEBM" };
        public static bool IsMovie(string sPath)
        {
            return _movieExtensions.Contains(Path.GetExtension(sPath).ToUpperInvariant());
        }

        public string PathSource
        {
            get { return _sPath; }
        }
    }
}
