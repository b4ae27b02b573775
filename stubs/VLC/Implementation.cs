// Stand-in for the VLC engine's implementation (namespace Implementation), outside code that no
// package registry serves: the factory, player and media of Declarations.cs, handed on to
// LibVLCSharp, which plays through the system's libVLC into the window given as WindowHandle.
using System;
using Declarations;
using Declarations.Media;
using Declarations.Players;
using LibVLCSharp.Shared;

namespace Implementation
{
    /// <summary>
    /// Passes calls on to LibVLCSharp. The factory starts the libVLC core and builds players and
    /// file media on one LibVLC instance. Open accepts only media made by CreateMedia and unwraps
    /// its Media. The player draws into an X window on Unix and into an Hwnd elsewhere.
    /// </summary>
    public class MediaPlayerFactory : IMediaPlayerFactory
    {
        private LibVLC m_libVLC;

        public MediaPlayerFactory(bool bFirst, bool bSecond)
        {
            Core.Initialize();
            m_libVLC = new LibVLC();
        }

        public T CreatePlayer<T>()
        {
            return (T)(object)new DiskPlayer(new MediaPlayer(m_libVLC));
        }

        public T CreateMedia<T>(string sPath)
        {
            return (T)(object)new MediaFromFile(new Media(m_libVLC, sPath, FromType.FromPath));
        }
    }

    internal class MediaFromFile : IMediaFromFile
    {
        internal Media Media { get; private set; }

        public MediaFromFile(Media media)
        {
            Media = media;
        }

        public MediaState State
        {
            get { return (MediaState)Media.State; }
        }

        public void Parse(bool bSynchronous)
        {
            var task = Media.Parse(MediaParseOptions.ParseLocal);
            if (bSynchronous)
                task.Wait();
        }
    }

    internal class DiskPlayer : IDiskPlayer
    {
        private MediaPlayer m_player;

        public DiskPlayer(MediaPlayer player)
        {
            m_player = player;
        }

        public IntPtr WindowHandle
        {
            set
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    m_player.XWindow = (uint)value.ToInt64();
                else
                    m_player.Hwnd = value;
            }
        }

        public bool IsPlaying
        {
            get { return m_player.IsPlaying; }
        }

        public void Open(IMedia media)
        {
            m_player.Media = ((MediaFromFile)media).Media;
        }

        public void Play()
        {
            m_player.Play();
        }

        public void Pause()
        {
            m_player.SetPause(true);
        }

        public void Stop()
        {
            m_player.Stop();
        }
    }
}
