/*
 * Defines the contracts for slideshow items: every item can show, hide and stop, and movie items
 * can also report playback and toggle pause.
 */
namespace EasySlideShow
{
    public interface ISlideShowItem
    {
        string PathSource { get; }
        void Show();
        void Hide();
        void Stop();         
    }

    public interface ISlideShowItemMovie : ISlideShowItem
    {
        bool IsPlaying();
        void PauseContinueMovie();
    }
}
