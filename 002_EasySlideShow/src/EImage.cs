/*
 * Holds the source path of a media file and decides from a path's extension whether it is an
 * image.
 */
using System.Collections.Generic;
using System.IO;

namespace EasySlideShow
{
    public class EImage
    {        
        private string _sPath = "";

        public EImage(string sPath)
        {
            _sPath = sPath;
        }
        
        /// <summary>
        /// The extensions are stored in uppercase and IsImage upper-cases the input, so .jpg and
        /// .JPG both match; a path with no extension never matches.
        /// </summary>
        static readonly List<string> _imageExtensions = new List<string>() { ".JPG", ".JPE", ".JPEG", ".BMP", ".GIF", ".PNG", ".TIFF" };
        public static bool IsImage(string sPath)
        {
            return _imageExtensions.Contains(Path.GetExtension(sPath).ToUpperInvariant());
        }        

        #region Propiedades
        public string PathSource
        {
            get { return _sPath; }
        }
        #endregion
    }
}
