/*
 * The start: plays a saved show full screen, given as a .ess file or as the name of a show in the
 * shows folder, with the VLC engine or, after --wmp, the Windows Media Player control; or, after
 * --copy, copies a show with its media under Items beside a new show file and saves it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace EasySlideShow
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            List<string> lsArgs = new List<string>(args);
            bool bUseMediaPlayer = lsArgs.Remove("--wmp");
            bool bCopy = lsArgs.Remove("--copy");
            SlideShow show = lsArgs.Count == (bCopy ? 2 : 1) ? FindShow(lsArgs[0]) : null;
            if (show == null)
            {
                Console.WriteLine("Usage: EasySlideShow [--wmp] <show.ess | show name>  |  EasySlideShow --copy <show.ess> <new.ess>");
                return 1;
            }
            if (bCopy)
            {
                show.OnFileCopied += (iFile, iNFiles) => Console.WriteLine("Copied {0} of {1}", iFile + 1, iNFiles);
                show.Copy(Path.GetFullPath(lsArgs[1]), true).Save();
                return 0;
            }
            Application.EnableVisualStyles();
            Application.Run(new FormPlayer(show, bUseMediaPlayer));
            return 0;
        }

        static SlideShow FindShow(string sShow)
        {
            if (File.Exists(sShow))
                return SlideShowList.GetFromFiles(new string[] { Path.GetFullPath(sShow) })[0];
            return SlideShowList.GetFromFiles().GetByName(sShow);
        }
    }
}
