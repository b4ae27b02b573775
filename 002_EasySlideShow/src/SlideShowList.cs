/*
 * Builds collections of slideshows, each loaded from its own file as it is constructed, and finds
 * one by name. One overload scans the shows folder and the other takes explicit paths.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace EasySlideShow
{
    class SlideShowList : List<SlideShow>
    {
        /// <summary>
        /// Returns an empty list instead of throwing when the shows folder does not exist.
        /// </summary>
        public static SlideShowList GetFromFiles()
        {            
            SlideShowList list = new SlideShowList();
            
            if (!Directory.Exists(ApplicationData.FolderSlideShows))
                 return list;

            // Only files with the .ess extension are read, in the order Directory.GetFiles returns
            // them.
            var files = Directory.GetFiles(ApplicationData.FolderSlideShows, "*.ess");
            SlideShow slideShow;
            foreach (var file in files)
            {
                slideShow = new SlideShow(file);                                    
                
                list.Add(slideShow);
            }

            return list;
        }

        /// <summary>
        /// The paths are not checked here; a missing file yields a show with no items, because Load
        /// returns early.
        /// </summary>
        internal static SlideShowList GetFromFiles(string[] sPathList)
        {
            SlideShowList list = new SlideShowList();

            SlideShow slideShow;
            foreach (var file in sPathList)
            {
                slideShow = new SlideShow(file);

                list.Add(slideShow);
            }

            return list;
        }

        /// <summary>
        /// Returns the first show whose Name equals sName with a case-sensitive comparison, or null
        /// when none does.
        /// </summary>
        internal SlideShow GetByName(string sName)
        {
            foreach (SlideShow slideShow in this)
            {
                if (slideShow.Name == sName)
                    return slideShow;
            }
            return null;
        }
    }
}
