// Stand-in for the Windows Media Player ActiveX control (namespaces AxWMPLib and WMPLib), outside
// code that is not to be had here. Only the members that FormPlayer, ESlideShowItemWindowsMedia and
// ESlideShowItemPlayer use: a control on the form that plays the file set as URL into its own window,
// handed on to the VLC engine's stand-in (stubs/VLC) and so to LibVLCSharp, and reports its play state.
using System.ComponentModel;
using System.Windows.Forms;
using Declarations;
using Declarations.Media;
using Declarations.Players;
using Implementation;
using WMPLib;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined,
        wmppsStopped,
        wmppsPaused,
        wmppsPlaying,
        wmppsBuffering,
        wmppsMediaEnded,
        wmppsTransitioning
    }

    public interface IWMPControls
    {
        void play();
        void pause();
        void stop();
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize, IWMPControls
    {
        private IMediaPlayerFactory m_factory;
        private IDiskPlayer m_player;
        private IMediaFromFile m_media;
        private string m_sURL = string.Empty;

        public AxHost.State OcxState { get; set; }

        public IWMPControls Ctlcontrols
        {
            get { return this; }
        }

        public string URL
        {
            get { return m_sURL; }
            set
            {
                if (m_player == null)
                {
                    m_factory = new MediaPlayerFactory(true, false);
                    m_player = m_factory.CreatePlayer<IDiskPlayer>();
                    m_player.WindowHandle = Handle;
                }
                m_sURL = value;
                m_media = m_factory.CreateMedia<IMediaFromFile>(value);
                m_player.Open(m_media);
            }
        }

        public WMPPlayState playState
        {
            get
            {
                switch (m_media == null ? MediaState.NothingSpecial : m_media.State)
                {
                    case MediaState.Opening: return WMPPlayState.wmppsTransitioning;
                    case MediaState.Buffering: return WMPPlayState.wmppsBuffering;
                    case MediaState.Playing: return WMPPlayState.wmppsPlaying;
                    case MediaState.Paused: return WMPPlayState.wmppsPaused;
                    case MediaState.Stopped: return WMPPlayState.wmppsStopped;
                    case MediaState.Ended: return WMPPlayState.wmppsMediaEnded;
                    default: return WMPPlayState.wmppsUndefined;
                }
            }
        }

        void IWMPControls.play()
        {
            if (m_player != null)
                m_player.Play();
        }

        void IWMPControls.pause()
        {
            if (m_player != null)
                m_player.Pause();
        }

        void IWMPControls.stop()
        {
            if (m_player != null)
                m_player.Stop();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
