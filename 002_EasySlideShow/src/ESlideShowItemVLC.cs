/*
 * Wraps one video file as a show item played by the VLC engine into the panel that all video items
 * share. The constructor builds the engine objects and binds the player to the panel's window.
 * Show opens, parses and plays the file, Hide stops playback and hides the panel, and
 * PauseContinueMovie switches between pause and play. _bIsPlayingMovie records that Show ran, so
 * Hide only stops a player that was started.
 */
using Declarations;
using Declarations.Media;
using Declarations.Players;
using Implementation;
using System.Windows.Forms;

namespace EasySlideShow
{
    public class ESlideShowItemVLC : EMovie, ISlideShowItemMovie
    {
        /// <summary>
        /// VideoLan objects.
        /// </summary>
        private IMediaPlayerFactory m_factory;
        private IDiskPlayer m_player;
        private IMediaFromFile m_media;

        /// <summary>
        /// The panel to play the videos on.
        /// </summary>
        private Panel _panel;

        /// <summary>
        /// Is the movie playing?
        /// </summary>
        private bool _bIsPlayingMovie;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="panel"></param>
        public ESlideShowItemVLC(string sPath, Panel panel)
            : base(sPath)
        {
            // Each video item builds its own factory and player when the show is loaded. An
            // exception here is caught in AddItem, which then drops videos.
            m_factory = new MediaPlayerFactory(true, false);
            m_player = m_factory.CreatePlayer<IDiskPlayer>();
            m_player.WindowHandle = panel.Handle;
            _panel = panel;
        }

        /// <summary>
        /// Show the movie.
        /// </summary>
        public void Show()
        {
            _bIsPlayingMovie = true;
            if(!string.IsNullOrEmpty(PathSource))
            {
                _panel.Visible = true;
                m_media = m_factory.CreateMedia<IMediaFromFile>(PathSource);
                m_player.Open(m_media);
                m_media.Parse(true);
                m_player.Play();
            }
        }

        /// <summary>
        /// Hide the movie.
        /// </summary>
        public void Hide()
        {
            // stop the movie first
            if(_bIsPlayingMovie)
            {
                Stop();
            }
            _bIsPlayingMovie = false;
            if(_panel.Visible)
            {
                // The panel is shared by all video items, so hiding it here hides it for them too
                // until the next video's Show makes it visible.
                _panel.Visible = false;
            }
        }

        /// <summary>
        /// Is the movie still playing?
        /// </summary>
        public bool IsPlaying()
        {
            // Reads the state of the media opened by the last Show.
            return (m_media.State == MediaState.Playing);
        }

        /// <summary>
        /// Events for when a movie has stopped.
        /// </summary>
        public event MovieStopped OnMovieStopped;
        public delegate void MovieStopped();

        /// <summary>
        /// Stop the movie.
        /// </summary>
        public void Stop()
        {
            if(m_player != null)
            {
                m_player.Stop();
            }
        }

        /// <summary>
        /// Pause/continue the movie.
        /// </summary>
        public void PauseContinueMovie()
        {
            if(m_player != null)
            {
                // The toggle follows the player's own state, so the item player's Pause and
                // Continue both call this same method.
                if(m_player.IsPlaying)
                {
                    m_player.Pause();
                }
                else
                {
                    m_player.Play();
                }
            }
        }
    }
}
