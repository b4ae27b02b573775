/*
 * Shows one image file in a PictureBox that other items can also use, so each Show frees the
 * previous picture before loading the next.
 */
using System.Windows.Forms;
using System.Drawing;

namespace EasySlideShow
{
    public class ESlideShowItemImage : EImage, ISlideShowItem
    {
        private PictureBox _pictureBox;

        public ESlideShowItemImage(string sPath, PictureBox pictureBox)
            : base(sPath)
        {            
            _pictureBox = pictureBox;
        }
        
        public void Show()
        {
            _pictureBox.Visible = true;
            // Image.FromFile keeps the file locked until the bitmap is disposed, so the old bitmap
            // is released before the next one is loaded, and the loaded one once its 32-bit copy,
            // which Mono draws also for a 24-bit file, is made.
            if (_pictureBox.Image != null)
                _pictureBox.Image.Dispose();
            _pictureBox.Image = null;   // a file that fails to load leaves no disposed bitmap behind
            try
            {
                using (Image image = Image.FromFile(PathSource))
                    _pictureBox.Image = new Bitmap(image);
            }
            catch (System.Exception)
            {
                // a missing or unreadable picture leaves the box empty for its turn, and the show goes on
            }
            _pictureBox.Refresh();
        }

        public void Hide()
        {
            if (_pictureBox.Visible)
                _pictureBox.Visible = false;
        }

        public void Stop()
        {
            //* Parar las imagenes no tienen ningún sentido
        }

        public void PauseContinueMovie()
        {
        }
    }
}
