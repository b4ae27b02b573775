/*
 * Static locations and the version string for the program's data. The slideshow folder sits under
 * the application folder.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using IO;

namespace EasySlideShow
{
    /// <summary>
    /// Application Data, the slideshows and current show.
    /// </summary>
    class ApplicationData
    {
        public static string FolderSlideShows
        {
            get { return EPath.Combine(FolderApplication, "SlideShows"); }
        }

        public static string FolderApplication
        {
            // Built under the machine-wide common application data folder, and ends with a
            // directory separator.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + System.IO.Path.DirectorySeparatorChar + "EasySlideShow" + System.IO.Path.DirectorySeparatorChar; }
        }

        public static string Version
        {
            get { return "1.0.0"; }
        }
    }
}
