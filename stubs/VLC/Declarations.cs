// Stand-in for the VLC engine's .NET wrapper (namespaces Declarations, Declarations.Media,
// Declarations.Players), outside code that no package registry serves. Only the members that
// ESlideShowItemVLC calls; Implementation.cs hands them on to LibVLCSharp over the system's libVLC.
using System;

namespace Declarations
{
    public interface IMediaPlayerFactory
    {
        T CreatePlayer<T>();
        T CreateMedia<T>(string sPath);
    }

    public enum MediaState
    {
        NothingSpecial,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Ended,
        Error
    }
}

namespace Declarations.Media
{
    public interface IMedia
    {
        MediaState State { get; }
        void Parse(bool bSynchronous);
    }

    public interface IMediaFromFile : IMedia
    {
    }
}

namespace Declarations.Players
{
    public interface IDiskPlayer
    {
        IntPtr WindowHandle { set; }
        bool IsPlaying { get; }
        void Open(Declarations.Media.IMedia media);
        void Play();
        void Pause();
        void Stop();
    }
}
