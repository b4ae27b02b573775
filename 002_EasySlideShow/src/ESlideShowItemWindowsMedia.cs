/*
 * Plays one video file through a Windows Media Player control hosted on a panel, and lets the
 * player stop, hide, pause or resume it. Hide stops the video before hiding the panel, so the
 * video does not keep playing behind the next item.
 */
using System.Windows.Forms;
using WMPLib;
using AxWMPLib;

namespace EasySlideShow
{
    class ESlideShowItemWindowsMedia : EMovie, ISlideShowItemMovie
    {
        public delegate void MovieStopped();
        public event MovieStopped OnMovieStopped;

        private Panel _panel;
        private AxWindowsMediaPlayer _mediaPlayer;

        public ESlideShowItemWindowsMedia(string sPath, Panel panel, AxWindowsMediaPlayer mediaPlayer)
            : base(sPath)
        {
            _panel = panel;
            _mediaPlayer = mediaPlayer;
        }

        ~ESlideShowItemWindowsMedia()
        {            
        }        

        public void Show()
        {           
            // An item with an empty path does nothing, and the panel keeps its previous
            // visibility.
            if (!string.IsNullOrEmpty(PathSource))
            {
                _panel.Visible = true;
                _mediaPlayer.Visible = true;
                // Setting URL loads this file into the player and replaces whatever it held; play
                // then starts it.
                _mediaPlayer.URL = PathSource;
                _mediaPlayer.Ctlcontrols.play();
            }
        }

        public void Hide()
        {
            if (_mediaPlayer.playState != WMPPlayState.wmppsStopped)   // also while opening or buffering
                Stop();
            
            if (_panel.Visible)
                _panel.Visible = false;
        }

        public void Stop()
        {
            _mediaPlayer.Ctlcontrols.stop();
        }

        /// <summary>
        /// Any state other than playing, such as paused, stopped or buffering, leads to play.
        /// </summary>
        public void PauseContinueMovie()
        {
            if (IsPlaying())
                _mediaPlayer.Ctlcontrols.pause();
            else
                _mediaPlayer.Ctlcontrols.play();
        }

        public bool IsPlaying()
        {
            return _mediaPlayer.playState == WMPPlayState.wmppsPlaying;
        }
    }
}
