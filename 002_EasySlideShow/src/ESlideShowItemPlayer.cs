/*
 * Holds the show's items in list order and moves a single cursor, _iCurrentItem, through them,
 * showing pictures in the picture box and videos on the shared video panel. AddItem turns each
 * path into a picture item or a video item backed by VLC or Windows Media Player, and
 * SetSlideShowItems reports whether any video failed. Start sets the timer interval and shows the
 * first item. Each tick then calls ShowNext unless the show is paused or a video is still playing.
 * ShowNext, ShowPrevious, Pause, Continue and Stop all act on the item at the cursor, and reaching the last
 * index raises OnEndReached and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxWMPLib;

namespace EasySlideShow
{
    /// <summary>
    /// Class for playing the slideshow items.
    /// Extends the list to have the slideshow items, which can be both images and movies.
    /// </summary>
    public class ESlideShowItemPlayer : List<ISlideShowItem>
    {
        /// <summary>
        /// OnEndReached (when last item in the show has finished).
        /// </summary>
        public event EndReached OnEndReached;
        /// <summary>
        /// Handler type for OnEndReached. It takes no arguments, so FormPlayer reads
        /// LastPlayedItemType to learn what was shown last.
        /// </summary>
        public delegate void EndReached();

        /// <summary>
        /// PictureBox to show the images on.
        /// </summary>
        private PictureBox _pictureBox;

        /// <summary>
        /// Timer for showing the next slideshow item.
        /// </summary>
        private Timer _timer = new Timer();

        /// <summary>
        /// Is the show paused?
        /// </summary>
        private bool _bPaused;

        /// <summary>
        /// The current playing item.
        /// </summary>
        private int _iCurrentItem = -1;

        /// <summary>
        /// Is the cursor visible?
        /// </summary>
        private bool _bCursorVisible;

        /// <summary>
        /// Panel for showing the slideshow videos on.
        /// </summary>
        private Panel _panelVideo;

        /// <summary>
        /// The last played item type.
        /// </summary>
        private ItemType _lastPlayedItemType;
        /// <summary>
        /// Stays NONE until the public ShowNext first runs, then holds IMAGE or MOVIE for the item
        /// at the cursor. ShowPrevious does not update it.
        /// </summary>
        public ItemType LastPlayedItemType
        {
            get { return _lastPlayedItemType; }
        }

        /// <summary>
        /// If the slideshow item list contains videos, are they valid files.
        /// </summary>
        private bool _bAddVideos = true;

        /// <summary>
        /// If the media player can be used to play the items.
        /// </summary>
        private bool _bUseMediaPlayer;

        /// <summary>
        /// The Windows Media Player control.
        /// </summary>
        private AxWindowsMediaPlayer _mediaPlayer;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pictureBox"></param>
        /// <param name="panelVideo"></param>
        public ESlideShowItemPlayer(PictureBox pictureBox, Panel panelVideo, bool bUseMediaPlayer, AxWindowsMediaPlayer mediaPlayer)
        {
            _bUseMediaPlayer = bUseMediaPlayer;
            _mediaPlayer = mediaPlayer;
            _pictureBox = pictureBox;
            _pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            _panelVideo = panelVideo;
            // The tick handler is attached only here, so Start just sets the interval and starts
            // the timer without adding a second handler. This is a Windows Forms timer, so ticks
            // run on the UI thread and never overlap the key handling.
            _timer.Tick += new EventHandler(OnTimer_Tick);
        }

        /// <summary>
        /// The media player has reached the end of the current item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMediaPlayerEndReached(object sender, EventArgs e)
        {
            ShowNext();
            StartTimer();
        }

        /// <summary>
        /// Set the slideshow items from the path list
        /// </summary>
        /// <param name="sPathList">The list of image/movie paths.</param>
        internal ReturnStatus SetSlideShowItems(List<string> sPathList)
        {
            ReturnStatus status = ReturnStatus.OK;
            // Every path is tried, even after a failure. The status becomes COULDNOTADDMOVIES on
            // the first false from AddItem and stays that way.
            foreach(string sPath in sPathList)
            {
                if(!AddItem(sPath) && status == ReturnStatus.OK)
                {
                    status = ReturnStatus.COULDNOTADDMOVIES;
                }
            }
            return status;
        }

        /// <summary>
        /// Add a slideshowitem (image or movie) based on the path.
        /// </summary>
        /// <param name="sPath"></param>
        public bool AddItem(string sPath)
        {
            // A path that is neither a picture nor a video adds nothing and only returns the
            // current _bAddVideos value.
            if(EImage.IsImage(sPath))
            {
                ESlideShowItemImage image = new ESlideShowItemImage(sPath, _pictureBox);
                Add(image);
            }
            if(EMovie.IsMovie(sPath))
            {
                // don't continue when not able to load the previous video
                if(!_bAddVideos)
                {
                    // Once one video has failed to load, every later video path is skipped without
                    // building a player.
                    return false;
                }
                try
                {
                    if(_bUseMediaPlayer)
                    {
                        ESlideShowItemWindowsMedia windowsMedia = new ESlideShowItemWindowsMedia(sPath, _panelVideo, _mediaPlayer);
                        Add(windowsMedia);
                    }
                    else
                    {
                        ESlideShowItemVLC vlc = new ESlideShowItemVLC(sPath, _panelVideo);
                        Add(vlc);
                    }
                }
                catch(Exception)
                {
                    // Any exception while building a video item leaves that item out and turns off
                    // videos for the rest of this player.
                    _bAddVideos = false;
                }
            }
            // The result reflects _bAddVideos, not the path just handled. After a video failure, a
            // picture path is still added but also returns false.
            return _bAddVideos;
        }

        /// <summary>
        /// Start the slideshow.
        /// </summary>
        internal void Start(int iIntervalTime)
        {
            // A zero or negative interval leaves the show unstarted: nothing is shown and no tick
            // comes. The value is used as the timer interval in milliseconds.
            if(iIntervalTime < 1)
            {
                return;
            }
            _timer.Interval = iIntervalTime;
            // The timer starts before the first item is shown so that ShowNext can stop it when
            // that item is already the last. For a one-item show, the timer stops at once and
            // OnEndReached fires right away.
            StartTimer();
            ShowNext();
        }

        /// <summary>
        /// Show the next item in the list.
        /// </summary>
        public void ShowNext()
        {
            ShowNext(true);
            if(GetCurrentMoviePlaying() != null)
            {
                _lastPlayedItemType = ItemType.MOVIE;
            }
            else
            {
                _lastPlayedItemType = ItemType.IMAGE;
            }
            // raise the event when the last item in the list is reached
            if(LastItem)
            {
                // With three items, the event fires when the cursor reaches index 2. Any later
                // forward step stays clamped at 2 and fires it again.
                if(OnEndReached != null)
                {
                    OnEndReached();
                }
                // This ends automatic advancing. A later Continue on a picture starts the timer
                // again.
                StopTimer();
            }
        }

        /// <summary>
        /// Show the previous item in the list.
        /// </summary>
        internal void ShowPrevious()
        {
            ShowNext(false);
        }

        /// <summary>
        /// Show the next item in the lis.
        /// </summary>
        private void ShowNext(bool bForward)
        {
            // The current item is hidden only when the cursor will really move. At either end of
            // the list it stays visible and its Show is called again.
            int iNextItem = GetNextItem(_iCurrentItem, bForward);
            if(CurrentItem != null && iNextItem != _iCurrentItem)
            {
                CurrentItem.Hide();
            }

            if(!SetToNextItem(bForward))
            {
                return;
            }

            this[_iCurrentItem].Show();
        }

        /// <summary>
        /// Set the current item to the next or previous item.
        /// </summary>
        /// <param name="bForward">Forward or Backward</param>
        private bool SetToNextItem(bool bForward)
        {
            if(this.Count < 1)
            {
                return false;
            }
            _iCurrentItem = GetNextItem(_iCurrentItem, bForward);
            return true;
        }

        /// <summary>
        /// Get the next item from the collection.
        /// </summary>
        /// <param name="iItem">Index of the item we are showing.</param>
        /// <param name="bForward">True for forward, false for backwards.</param>
        /// <returns>The item to show.</returns>
        private int GetNextItem(int iItem, bool bForward)
        {
            // Clamps to the range 0 to Count - 1 instead of wrapping. With three items, index 2
            // forward gives 3, which is clamped to 2. Index 0 backward gives -1, which becomes 0.
            // From the starting -1, forward gives 0.
            if(bForward)
            {
                iItem++;
            }
            else
            {
                iItem--;
            }
            if(iItem >= this.Count)
            {
                iItem = this.Count - 1;
            }
            if(iItem < 0)
            {
                iItem = 0;
            }
            return iItem;
        }

        /// <summary>
        /// Start the timer.
        /// </summary>
        private void StartTimer()
        {
            _timer.Start();
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        private void StopTimer()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Is the current playing item a movie?
        /// </summary>
        public bool IsPlayingMovie
        {
            // True whenever the cursor is on a video item, whether or not that video is actually
            // playing.
            get { return GetCurrentMoviePlaying() != null; }
        }

        /// <summary>
        /// Is this the last item in the show?
        /// </summary>
        public bool LastItem
        {
            // On an empty list this is true before anything is shown, because the cursor and Count
            // - 1 are both -1. That is why an empty show ends on its first ShowNext.
            get { return _iCurrentItem >= this.Count - 1; }
        }

        /// <summary>
        /// Timer tick event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimer_Tick(object sender, EventArgs e)
        {
            // don't go to the next item while the show is paused or a movie is still playing
            if(_bPaused || (GetCurrentMoviePlaying() != null && GetCurrentMoviePlaying().IsPlaying()))
            {
                // The timer keeps running while a video plays or is paused. The next item
                // therefore comes on the first tick after the video stops, and a video longer
                // than the interval only delays the advance.
                return;
            }
            ShowNext();
        }

        /// <summary>
        /// Show/hide the cursor.
        /// </summary>
        /// <param name="bVisible">Should the cursor be visible?</param>
        private void ShowCursorVisible(bool bVisible)
        {
            if(bVisible)
            {
                if(_bCursorVisible)
                {
                    return;
                }
                Cursor.Show();
                _bCursorVisible = true;
            }
            else
            {
                if(!_bCursorVisible)
                {
                    return;
                }
                Cursor.Hide();
                _bCursorVisible = false;
            }
        }

        /// <summary>
        /// Stop the current item and the timer.
        /// </summary>
        internal void Stop()
        {
            // when the current item is a video, stop it to preserve resources.
            if(CurrentItem != null)
            {
                // Stops the item at the cursor and then the timer. The cursor and the list are
                // kept.
                CurrentItem.Stop();
            }
            StopTimer();
        }

        /// <summary>
        /// Return the current playing item.
        /// </summary>
        private ISlideShowItem CurrentItem
        {
            get
            {
                // Null before the first item is shown, because the cursor is -1, and whenever the
                // list is empty. Every caller checks for this.
                if(_iCurrentItem < 0 || _iCurrentItem >= this.Count)
                {
                    return null;
                }
                return this[_iCurrentItem];
            }
        }

        /// <summary>
        /// Is the show paused?
        /// </summary>
        public bool Paused
        {
            get { return _bPaused; }
        }

        /// <summary>
        /// Continue the paused slideshow.
        /// </summary>
        internal void Continue()
        {
            // first check if the current item is a movie and is playing
            ISlideShowItemMovie movie = GetCurrentMoviePlaying();
            // A video item is toggled through its own pause switch, and the timer is left as it
            // is. For a picture, the timer is restarted, so the next item comes one full interval
            // later.
            if(movie != null)
            {
                movie.PauseContinueMovie();
            }
            else
            {
                StartTimer();
            }
            _bPaused = false;
        }

        /// <summary>
        /// Pause the slideshow.
        /// </summary>
        internal void Pause()
        {
            // first check if the current item is a movie and is playing
            ISlideShowItemMovie movie = GetCurrentMoviePlaying();
            // The mirror of Continue: a video toggles its own pause, and a picture stops the
            // timer. The flag is set in either case.
            if(movie != null)
            {
                movie.PauseContinueMovie();
            }
            else
            {
                StopTimer();
            }
            _bPaused = true;
        }

        /// <summary>
        /// Return the current playing item when it's a movie. Otherwise return null.
        /// </summary>
        /// <returns></returns>
        private ISlideShowItemMovie GetCurrentMoviePlaying()
        {
            if(CurrentItem == null)
            {
                return null;
            }

            // Compares the exact runtime type, so only these two video classes count as videos.
            // Anything else, including pictures, gives null.
            if(CurrentItem.GetType().Equals(typeof(ESlideShowItemVLC)))
            {
                return (ESlideShowItemVLC)CurrentItem;
            }
            if(CurrentItem.GetType().Equals(typeof(ESlideShowItemWindowsMedia)))
            {
                return (ESlideShowItemWindowsMedia)CurrentItem;
            }
            return null;
        }

        //****************** internal classes/enums ***********************

        /// <summary>
        /// Status for what is happening while loading the slideshowitems.
        /// </summary>
        public enum ReturnStatus
        {
            OK,
            COULDNOTADDMOVIES
        };

        /// <summary>
        /// The item types for items in the slideshhows.
        /// </summary>
        public enum ItemType
        {
            /// <summary>
            /// NONE is only the starting value. ShowNext always replaces it with IMAGE or MOVIE
            /// before OnEndReached is raised.
            /// </summary>
            NONE,
            IMAGE,
            MOVIE
        }
    }
}
