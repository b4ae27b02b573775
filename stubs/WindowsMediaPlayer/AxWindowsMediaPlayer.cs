// Stand-in for the Windows Media Player ActiveX control (namespaces AxWMPLib and WMPLib), outside
// code that is not to be had here. Only the members that FormPlayer, ESlideShowItemWindowsMedia and
// ESlideShowItemPlayer use: a control on the form that plays the file set as URL into its own window,
// handed on to LibVLCSharp over the system's libVLC, and reports its play state.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LibVLCSharp.Shared;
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
        private LibVLC m_libVLC;
        private MediaPlayer m_player;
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
                    Core.Initialize();
                    m_libVLC = new LibVLC();
                    m_player = new MediaPlayer(m_libVLC);
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        m_player.XWindow = (uint)Handle.ToInt64();
                    else
                        m_player.Hwnd = Handle;
                }
                m_sURL = value;
                m_player.Media = new Media(m_libVLC, value, FromType.FromPath);
            }
        }

        public WMPPlayState playState
        {
            get
            {
                switch (m_player == null ? VLCState.NothingSpecial : m_player.State)
                {
                    case VLCState.Opening: return WMPPlayState.wmppsTransitioning;
                    case VLCState.Buffering: return WMPPlayState.wmppsBuffering;
                    case VLCState.Playing: return WMPPlayState.wmppsPlaying;
                    case VLCState.Paused: return WMPPlayState.wmppsPaused;
                    case VLCState.Stopped: return WMPPlayState.wmppsStopped;
                    case VLCState.Ended: return WMPPlayState.wmppsMediaEnded;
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
                m_player.SetPause(true);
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
