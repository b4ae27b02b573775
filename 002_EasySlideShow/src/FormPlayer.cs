/*
 * A borderless, maximized form that runs one saved show. On load it sizes the picture box and
 * video panel to the form, shows a hint, and builds an ESlideShowItemPlayer over those controls
 * and the Windows Media Player control. It then fills that player from the show's paths and starts
 * it. Keys are caught in ProcessCmdKey and passed to the item player, whose end event brings the
 * hint back over the last surface shown. Closing stops the player and restores the mouse cursor.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using IO;
using System.Xml.Serialization;

namespace EasySlideShow
{
    /// <summary>
    /// Form for showing the images.
    /// </summary>
    public partial class FormPlayer : Form
    {
        /// <summary>
        /// Variables.
        /// </summary>
        private ESlideShowItemPlayer _slideShowItemPlayer;
        private SlideShow _show;
        private bool _bUseMediaPlayer;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="show"></param>
        public FormPlayer(SlideShow show, bool bUseMediaPlayer)
        {
            _bUseMediaPlayer = bUseMediaPlayer;
            _show = show;
            InitializeComponent();
        }

        /// <summary>
        /// Form Loaded event.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Both surfaces are sized to the whole form once, on load, and start hidden.
            pictureBox.Size = this.Size;
            panelVideo.Size = this.Size;
            pictureBox.Hide();
            panelVideo.Hide();
            Cursor.Hide();
            
            // give the user the chance to actually read this hint
            if(_show.AbsoluteFilePathList.Count == 0)
            {
                // With no items there is no pause; the hint stays on screen and tells how to add
                // items.
                lbInfo.Text = "There are no items in the slideshow yet, press <Esc> to finish and use the [Edit] button to Add items to your slideshow";
            }
            else
            {
                lbInfo.Text = "press <Esc> to finish";
                // Sleep blocks the UI thread for two seconds. The label is repainted first, or the
                // new text would not be drawn during the wait.
                lbInfo.Refresh();
                System.Threading.Thread.Sleep(2000);
            }

            if(!_bUseMediaPlayer)
            {
                // With VLC, the ActiveX control is hidden. It is still handed to the item player,
                // which only uses it when Windows Media Player is chosen.
                mediaPlayer.Visible = false;
            }
            _slideShowItemPlayer = new ESlideShowItemPlayer(pictureBox, panelVideo, _bUseMediaPlayer, mediaPlayer);
            // add the slideshowitems and start the slideshow
            switch(_slideShowItemPlayer.SetSlideShowItems(_show.AbsoluteFilePathList))
            {
                case ESlideShowItemPlayer.ReturnStatus.OK:
                    break;
                case ESlideShowItemPlayer.ReturnStatus.COULDNOTADDMOVIES:
                    // The cursor hidden above is shown again so the dialog can be answered. It is
                    // not hidden again afterwards.
                    Cursor.Show();
                    if(_bUseMediaPlayer)
                    {
                        MessageBox.Show("Cannot use Windows Media player at the moment.", "Windows Media player error", MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Yes opens the download page and closes the form before the show starts.
                        // No goes on with the items that were added.
                        if(MessageBox.Show("For playing video you'll need the free VLC player. Go to the download site?", "VLC Player missing", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            Process.Start("http://www.videolan.org/index.html");
                            Close();
                            return;
                        }
                    }
                    break;
            }
            
            // The handler is attached before Start because Start can raise OnEndReached at once,
            // as it does for an empty or one-item show.
            _slideShowItemPlayer.OnEndReached += new ESlideShowItemPlayer.EndReached(OnSlideShowItemPlayer_OnEndReached);
            _slideShowItemPlayer.Start(_show.IntervalTime);
        }

        /// <summary>
        /// The End of the slideshow has been reached.
        /// </summary>
        void OnSlideShowItemPlayer_OnEndReached()
        {
            // set the parent of the hint
            if(_slideShowItemPlayer.LastPlayedItemType == ESlideShowItemPlayer.ItemType.IMAGE)
            {
                // The label is moved onto the surface of the last item kind shown, so its
                // transparent background is drawn against that surface.
                lbInfo.Parent = pictureBox;
            }
            if(_slideShowItemPlayer.LastPlayedItemType == ESlideShowItemPlayer.ItemType.MOVIE)
            {
                lbInfo.Parent = panelVideo;
            }

            lbInfo.Text = "Slide show ended. Press <Esc> to return";
            lbInfo.Visible = true;
            lbInfo.BringToFront();
        }

        /// <summary>
        /// The Form is closing...
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including Escape and the download path, so the current item and
            // the timer are stopped and the cursor comes back.
            _slideShowItemPlayer.Stop();
            Cursor.Show();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch(keyData)
            {
                // pause and show the next image
                case Keys.Right:
                    // Pause is called before stepping, so after an arrow key the Paused flag is
                    // set and the next Space calls Continue.
                    _slideShowItemPlayer.Pause();
                    _slideShowItemPlayer.ShowNext();
                    return true;
                // pause and show previous image
                case Keys.Left:
                    _slideShowItemPlayer.Pause();
                    _slideShowItemPlayer.ShowPrevious();
                    return true;
                // pause/continue the show
                case Keys.Space:
                    if(_slideShowItemPlayer.Paused)
                    {
                        _slideShowItemPlayer.Continue();
                    }
                    else
                    {
                        _slideShowItemPlayer.Pause();
                    }
                    this.Focus();
                    return true;
                // stop the show
                case Keys.Escape:
                    _slideShowItemPlayer.Stop();
                    Close();
                    return true;
                default:
                    break;
            }
            // Keys not handled above go through normal processing. Returning true above stops them
            // from reaching any child control.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
