/*
 * These tests drive the slide show library through WinForms on a separate STA thread via Ui.Run,
 * writing small pictures with System.Drawing and copying a sample clip into new folders from
 * LocalServer.NewFolder. Play builds a form with a picture box and a hidden panel that hosts the
 * media player control. It then starts an ESlideShowItemPlayer and pumps messages until the end
 * event fires, and passes the player, picture box, elapsed time and a video flag to the test's
 * check. KeyedFormPlayer feeds keys straight to ProcessCmdKey and reads private fields by
 * reflection. Other tests cover saving, loading and copying .ess files, and launching
 * EasySlideShow.exe under mono.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxWMPLib;
using EasySlideShow;
using Xunit;

namespace Tests
{
    public class SlideShowPlayTests
    {
        /// <summary>
        /// Writes a 24-bit picture (JPEG or PNG by the extension) into a new folder's file.
        /// </summary>
        internal static string Picture(string sFolder, string sName, Color color)
        {
            string sPath = Path.Combine(sFolder, sName);
            // A 64×48 picture in 24-bit RGB; the play test later expects what is drawn to be a
            // 32-bit copy of it.
            using (Bitmap bitmap = new Bitmap(64, 48, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                // The check is case-sensitive, so "a.png" is saved as PNG while "b.jpg" and
                // "c.JPG" are both saved as JPEG.
                bitmap.Save(sPath, sName.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return sPath;
        }

        internal static string Clip(string sFolder)
        {
            string sPath = Path.Combine(sFolder, "clip.avi");
            // File.Copy does not overwrite, so this throws if the folder already holds a clip.avi;
            // call it at most once per folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "clip.avi"), sPath);
            return sPath;
        }

        /// <summary>
        /// Runs the message loop until done returns true or the timeout passes, and does not report
        /// which one happened, so callers assert afterwards; Pump(() =&gt; false, n) is a plain
        /// wait that keeps messages flowing.
        /// </summary>
        static void Pump(Func<bool> done, int iTimeoutMs)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < iTimeoutMs)
            {
                // The test thread has no Application.Run loop, so timers and control events on
                // this thread only run while DoEvents is called here.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Plays the paths through an item player on a shown form and returns how long it took,
        /// whether a video was seen playing, and the picture box.
        /// </summary>
        static void Play(List<string> lsPaths, bool bUseMediaPlayer, int iInterval, Action<ESlideShowItemPlayer, PictureBox, long, bool> check)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    PictureBox pictureBox = new PictureBox { Dock = DockStyle.Fill };
                    // The panel is added before the picture box, so it sits in front in z-order,
                    // and when made visible it covers the picture box.
                    Panel panel = new Panel { Dock = DockStyle.Fill, Visible = false };
                    AxWindowsMediaPlayer mediaPlayer = new AxWindowsMediaPlayer { Dock = DockStyle.Fill };
                    panel.Controls.Add(mediaPlayer);
                    form.Controls.Add(panel);
                    form.Controls.Add(pictureBox);
                    // Showing the form first creates the control handles, and an ActiveX host such
                    // as AxWindowsMediaPlayer needs one before its player can be used.
                    form.Show();
                    ESlideShowItemPlayer player = new ESlideShowItemPlayer(pictureBox, panel, bUseMediaPlayer, mediaPlayer);
                    // The list may name a missing file or be empty, and it is still expected to be
                    // accepted with OK.
                    Assert.Equal(ESlideShowItemPlayer.ReturnStatus.OK, player.SetSlideShowItems(lsPaths));
                    bool bEnded = false, bVideoPlayed = false;
                    player.OnEndReached += () => bEnded = true;
                    Stopwatch sw = Stopwatch.StartNew();
                    player.Start(iInterval);
                    // Because of the &&, item 1 is cast to ISlideShowItemMovie only while a movie
                    // is playing, so shows made only of pictures never hit a bad cast; |= keeps
                    // the flag once it has been seen.
                    Pump(() =>
                    {
                        // a video item can only tell its state once it has been shown
                        bVideoPlayed |= player.IsPlayingMovie && ((ISlideShowItemMovie)player[1]).IsPlaying();
                        return bEnded;
                    }, 20000);
                    // A show that has not ended within 20 seconds fails here, before check runs.
                    Assert.True(bEnded);
                    check(player, pictureBox, sw.ElapsedMilliseconds, bVideoPlayed);
                    // The player is stopped before the using block disposes the form and its
                    // controls.
                    player.Stop();
                }
            });
        }

        [Fact]
        public void PicturesPlayToTheEnd()
        {
            string sFolder = LocalServer.NewFolder();
            // a picture that is gone is passed over
            List<string> lsPaths = new List<string> { Picture(sFolder, "a.png", Color.Red), Path.Combine(sFolder, "gone.png"), Picture(sFolder, "b.jpg", Color.Green), Picture(sFolder, "c.JPG", Color.Blue) };
            Play(lsPaths, false, 100, (player, pictureBox, lElapsed, bVideoPlayed) =>
            {
                // The count includes the missing gone.png, so items are kept even when their file
                // does not exist.
                Assert.Equal(4, player.Count);
                Assert.Equal(ESlideShowItemPlayer.ItemType.IMAGE, player.LastPlayedItemType);
                Assert.True(player.LastItem);
                // Three pictures that can be shown at 100 ms each give the 300 ms lower bound.
                Assert.True(lElapsed >= 300);
                // the JPEG is shown as a 32-bit copy, which Mono draws
                Assert.Equal(PixelFormat.Format32bppArgb, pictureBox.Image.PixelFormat);
                // Item c.JPG is blue; the loose thresholds allow for JPEG compression shifting the
                // exact colour.
                Color pixel = ((Bitmap)pictureBox.Image).GetPixel(10, 10);
                Assert.True(pixel.B > 200 && pixel.R < 50, pixel.ToString());
            });
        }

        [Fact]
        public void EmptyShowEndsAtOnce()
        {
            // Play still asserts that the end event fired, so an empty show must report its end by
            // itself.
            Play(new List<string>(), false, 100, (player, pictureBox, lElapsed, bVideoPlayed) =>
            {
                Assert.Empty(player);
                Assert.False(pictureBox.Visible && pictureBox.Image != null);
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ShowGoesOnAfterTheVideo(bool bUseMediaPlayer)
        {
            string sFolder = LocalServer.NewFolder();
            // The clip sits at index 1, which is the index Play's pump casts to a movie item.
            List<string> lsPaths = new List<string> { Picture(sFolder, "a.png", Color.Red), Clip(sFolder), Picture(sFolder, "b.jpg", Color.Green) };
            Play(lsPaths, bUseMediaPlayer, 200, (player, pictureBox, lElapsed, bVideoPlayed) =>
            {
                Assert.True(bVideoPlayed);
                Assert.False(((ISlideShowItemMovie)player[1]).IsPlaying());
                // At 200 ms per picture, only the one-second clip can push the run past 1000 ms.
                Assert.True(lElapsed >= 1000, "the one-second clip holds the show");
                Assert.Equal(ESlideShowItemPlayer.ItemType.IMAGE, player.LastPlayedItemType);
                Assert.True(pictureBox.Visible);
            });

            // in the player form the video panel follows the form when it is resized (maximized)
            Ui.Run(() =>
            {
                // Here the video comes first and the picture second, so item 0 is the movie.
                KeyedFormPlayer form = new KeyedFormPlayer(new SlideShow("video", new List<string> { lsPaths[1], lsPaths[0] }, 200), bUseMediaPlayer);
                form.Show();
                form.Size = new Size(640, 480);
                // Waits up to five seconds for the video to start before the panel's size is
                // checked.
                Pump(() => ((ISlideShowItemMovie)form.ItemPlayer[0]).IsPlaying(), 5000);
                Control panelVideo = form.Controls.Find("panelVideo", true)[0];
                Assert.True(panelVideo.Visible);
                // The panel is expected to fill the client area exactly after the resize to
                // 640×480.
                Assert.Equal(form.ClientSize, panelVideo.Size);
                // a paused video holds the show until it is continued and has played to its end
                form.Press(Keys.Space);
                // 1.5 seconds is longer than the one-second clip, so without the pause the show
                // would already have moved to item 1.
                Pump(() => false, 1500);
                Assert.Equal(0, form.CurrentItem);
                form.Press(Keys.Space);
                Pump(() => form.CurrentItem == 1, 5000);
                Assert.Equal(1, form.CurrentItem);
                // Escape is expected to close the player form.
                form.Press(Keys.Escape);
            });
        }

        /// <summary>
        /// This test subclass calls FormPlayer's key handling directly and reads its private state,
        /// so tests can step through a show without real keyboard input.
        /// </summary>
        class KeyedFormPlayer : FormPlayer
        {
            public KeyedFormPlayer(SlideShow show, bool bUseMediaPlayer = false) : base(show, bUseMediaPlayer) { }

            public void Press(Keys key)
            {
                Message msg = new Message();
                // The Message is empty, so only the keyData argument carries the key; the call
                // runs at once, and the next assert sees its effect.
                ProcessCmdKey(ref msg, key);
            }

            public ESlideShowItemPlayer ItemPlayer
            {
                // Reflection on a private field: if the field is renamed, GetField returns null
                // and GetValue throws a NullReferenceException.
                get { return (ESlideShowItemPlayer)typeof(FormPlayer).GetField("_slideShowItemPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }
            }

            public int CurrentItem
            {
                // The unboxing cast needs _iCurrentItem to be an int field of
                // ESlideShowItemPlayer.
                get { return (int)typeof(ESlideShowItemPlayer).GetField("_iCurrentItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ItemPlayer); }
            }

            public string Hint
            {
                // Find searches nested controls, and the [0] throws if no control named lbInfo
                // exists.
                get { return Controls.Find("lbInfo", true)[0].Text; }
            }
        }

        [Fact]
        public void FormPlayerKeys()
        {
            string sFolder = LocalServer.NewFolder();
            List<string> lsPaths = new List<string> { Picture(sFolder, "a.png", Color.Red), Picture(sFolder, "b.png", Color.Green), Picture(sFolder, "c.png", Color.Blue) };
            Ui.Run(() =>
            {
                // A one-minute interval keeps the show from advancing by itself, so only the
                // pressed keys move it.
                KeyedFormPlayer form = new KeyedFormPlayer(new SlideShow("keys", lsPaths, 60000));
                form.Show();
                Assert.Equal("press <Esc> to finish", form.Hint);
                Assert.Equal(0, form.CurrentItem);
                form.Press(Keys.Right);
                Assert.Equal(1, form.CurrentItem);
                // Stepping by key is expected to pause the show.
                Assert.True(form.ItemPlayer.Paused);
                form.Press(Keys.Left);
                // Two Left presses from item 1 still end at 0, so stepping back stops at the first
                // item.
                form.Press(Keys.Left);
                Assert.Equal(0, form.CurrentItem);
                form.Press(Keys.Space);
                Assert.False(form.ItemPlayer.Paused);
                // Space toggles the pause, so pressing it twice restores the paused state.
                form.Press(Keys.Space);
                Assert.True(form.ItemPlayer.Paused);
                form.Press(Keys.Right);
                // Two Right presses from item 0 reach item 2, the last of three, and the show
                // counts as ended.
                form.Press(Keys.Right);
                Assert.Equal("Slide show ended. Press <Esc> to return", form.Hint);
                form.Press(Keys.Escape);
                // Closing may either dispose or just hide the form, so either state is accepted.
                Assert.True(form.IsDisposed || !form.Visible);
            });
        }

        [Fact]
        public void TabControlExRebuildsItsHandleFromOneToTwoPages()
        {
            Ui.Run(() =>
            {
                using (TabControlEx tabs = new TabControlEx())
                {
                    tabs.TabPages.Add("one");
                    // Reading Handle forces the control to be created with one page.
                    IntPtr handle = tabs.Handle;
                    tabs.TabPages.Add("two");
                    Assert.NotEqual(handle, tabs.Handle);
                }
            });
        }

        [Fact]
        public void FormPlayerWithEmptyShow()
        {
            Ui.Run(() =>
            {
                // An empty show should show the ended hint as soon as the form appears.
                KeyedFormPlayer form = new KeyedFormPlayer(new SlideShow("empty", new List<string>(), 5000));
                form.Show();
                Assert.Empty(form.ItemPlayer);
                Assert.Equal("Slide show ended. Press <Esc> to return", form.Hint);
                form.Press(Keys.Escape);
                Assert.True(form.IsDisposed || !form.Visible);
            });
        }
    }

    public class SlideShowFileTests
    {
        [Fact]
        public void SaveLoadAndRelativePaths()
        {
            string sFolder = LocalServer.NewFolder();
            string sShow = Path.Combine(sFolder, "holiday.ess");
            // Paths starting with "./" are meant to be relative to the show file's folder.
            SlideShow show = new SlideShow("holiday", new List<string> { "./Items/a.png", "./Items/b.jpg" }, 3000);
            show.PathSlideShow = sShow;
            show.Save();
            SlideShow loaded = new SlideShow(sShow);
            Assert.Equal("holiday", loaded.Name);
            Assert.Equal(3000, loaded.IntervalTime);
            Assert.Equal(new List<string> { "./Items/a.png", "./Items/b.jpg" }, loaded.FileList);
            Assert.True(loaded.PathsRelative);
            // The folder is joined with the stored text as it is, so "./" stays in the absolute
            // path.
            Assert.Equal(Path.Combine(sFolder, "./Items/b.jpg"), loaded.AbsoluteFilePathList[1]);
            Assert.Equal("./Items/c.png", loaded.GetRelativePath(Path.Combine(sFolder, "Items", "c.png")));

            // The first line is not a number and the path does not start with "./", which tests
            // the fallbacks in reading a show.
            File.WriteAllText(sShow, "oops\n/abs/x.png|ignored");
            loaded = new SlideShow(sShow);
            Assert.Equal(0, loaded.Time);
            Assert.False(loaded.PathsRelative);
            // With absolute paths, the file list object itself serves as the absolute list.
            Assert.Same(loaded.FileList, loaded.AbsoluteFilePathList);
            Assert.Equal("/abs/x.png", loaded.GetRelativePath("/abs/x.png"));
            // A show file that does not exist loads as an empty list and does not throw.
            Assert.Empty(new SlideShow(Path.Combine(sFolder, "missing.ess")).FileList);
        }

        [Fact]
        public void CopyPutsMediaUnderItems()
        {
            string sSource = LocalServer.NewFolder();
            // The media sits in two levels of folders, so the copy has to keep the inner "more"
            // folder.
            Directory.CreateDirectory(Path.Combine(sSource, "pics", "more"));
            List<string> lsPaths = new List<string>
            {
                SlideShowPlayTests.Picture(Path.Combine(sSource, "pics"), "a.png", Color.Red),
                SlideShowPlayTests.Picture(Path.Combine(sSource, "pics", "more"), "b.jpg", Color.Green)
            };
            SlideShow show = new SlideShow("trip", lsPaths, 4000);
            List<string> lsProgress = new List<string>();
            // Progress reports a 0-based index and the total, which gives "0/2" and "1/2" for two
            // files.
            show.OnFileCopied += (iFile, iNFiles) => lsProgress.Add(iFile + "/" + iNFiles);
            string sNewShow = Path.Combine(LocalServer.NewFolder(), "new", "trip.ess");
            Directory.CreateDirectory(Path.GetDirectoryName(sNewShow));
            SlideShow copy = show.Copy(sNewShow, true);
            Assert.Equal(new List<string> { "0/2", "1/2" }, lsProgress);
            Assert.Equal(4000, copy.Time);
            Assert.True(copy.PathsRelative);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(sNewShow), "Items", "a.png")));
            // Files are placed under Items with their path relative to the common folder "pics",
            // so b.jpg lands in Items/more.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(sNewShow), "Items", "more", "b.jpg")));
            copy.Save();
            Assert.All(new SlideShow(sNewShow).AbsoluteFilePathList, sPath => Assert.True(File.Exists(sPath), sPath));

            // a relative show is copied from its own folder, over a show already in the target file
            string sThird = Path.Combine(LocalServer.NewFolder(), "third.ess");
            // The target already holds a show, which the copy has to replace.
            File.WriteAllText(sThird, "1000\n/old/x.png");
            SlideShow copyOfCopy = new SlideShow(sNewShow).Copy(sThird, true);
            // Copying a relative show keeps the same "./Items" paths in its new place.
            Assert.Equal(new List<string> { "./Items/a.png", "./Items/more/b.jpg" }, copyOfCopy.FileList);
            Assert.All(copyOfCopy.AbsoluteFilePathList, sPath => Assert.True(File.Exists(sPath), sPath));
            Assert.Empty(new SlideShow("none", new List<string>(), 1000).Copy(sThird, true).FileList);
        }

        [Fact]
        public void ShowListFromFolderAndPaths()
        {
            string sFolder = LocalServer.NewFolder();
            string sOne = Path.Combine(sFolder, "one.ess");
            File.WriteAllText(sOne, "1000\n/x/a.png");
            // two.ess does not exist, yet it still gets a list entry, which has no files.
            SlideShowList list = SlideShowList.GetFromFiles(new[] { sOne, Path.Combine(sFolder, "two.ess") });
            Assert.Equal(2, list.Count);
            Assert.Single(list.GetByName("one").FileList);
            Assert.Empty(list.GetByName("two").FileList);
            // Names are matched case-sensitively, so "One" does not find "one".
            Assert.Null(list.GetByName("One"));

            string sShows = ApplicationData.FolderSlideShows;
            // A GUID keeps the name from clashing with real shows in the user's folder; the
            // finally block removes both files.
            string sName = "easy_test_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(sShows);
            try
            {
                File.WriteAllText(Path.Combine(sShows, sName + ".ess"), "2000\n/x/b.png");
                File.WriteAllText(Path.Combine(sShows, sName + ".txt"), "not a show");
                SlideShowList shows = SlideShowList.GetFromFiles();
                Assert.Equal(2000, shows.GetByName(sName).Time);
                // Only .ess files are read from the folder, so the .txt file gives no entry.
                Assert.Null(shows.GetByName(sName + ".txt"));
            }
            finally
            {
                File.Delete(Path.Combine(sShows, sName + ".ess"));
                File.Delete(Path.Combine(sShows, sName + ".txt"));
            }
        }
    }

    public class ProgramStartTests
    {
        static Process Start(string sArguments)
        {
            // The program runs under mono from the test output folder, and its standard output is
            // redirected so the tests can read it.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "EasySlideShow.exe " + sArguments);
            psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            return Process.Start(psi);
        }

        [Fact]
        public void StartPlaysAShowUntilItIsClosed()
        {
            string sFolder = LocalServer.NewFolder();
            string sShow = Path.Combine(sFolder, "play.ess");
            File.WriteAllText(sShow, "500\n" + SlideShowPlayTests.Picture(sFolder, "a.jpg", Color.Red) + "\n" + SlideShowPlayTests.Clip(sFolder));
            using (Process process = Start("\"" + sShow + "\""))
            {
                // A process still running after five seconds counts as playing; it is then killed
                // so the test can end.
                Assert.False(process.WaitForExit(5000), "the player keeps its window open");
                process.Kill();
            }
        }

        [Fact]
        public void StartWithoutAShowPrintsUsage()
        {
            // No arguments, an unknown show name, and --copy with one path each have to print the
            // usage text and exit with 1.
            foreach (string sArguments in new[] { "", "no_such_show_name", "--copy only_one.ess" })
            {
                using (Process process = Start(sArguments))
                {
                    // Output is read to the end before WaitForExit, so a full pipe cannot block
                    // the child while the test waits for it.
                    string sOutput = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    Assert.StartsWith("Usage: EasySlideShow", sOutput);
                    Assert.Equal(1, process.ExitCode);
                }
            }
        }

        [Fact]
        public void StartCopiesAShow()
        {
            string sFolder = LocalServer.NewFolder();
            string sShow = Path.Combine(sFolder, "src.ess");
            File.WriteAllText(sShow, "700\n" + SlideShowPlayTests.Picture(sFolder, "a.png", Color.Red) + "\n" + SlideShowPlayTests.Picture(sFolder, "b.png", Color.Blue));
            string sNewShow = Path.Combine(sFolder, "copy", "dst.ess");
            Directory.CreateDirectory(Path.GetDirectoryName(sNewShow));
            // --copy takes the source show and the target file, and the target's folder is created
            // beforehand.
            using (Process process = Start(string.Format("--copy \"{0}\" \"{1}\"", sShow, sNewShow)))
            {
                string sOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                Assert.Contains("Copied 2 of 2", sOutput);
            }
            SlideShow copy = new SlideShow(sNewShow);
            Assert.Equal(700, copy.Time);
            Assert.Equal(2, copy.FileList.Count);
            Assert.All(copy.AbsoluteFilePathList, sPath => Assert.True(File.Exists(sPath), sPath));
        }
    }
}
