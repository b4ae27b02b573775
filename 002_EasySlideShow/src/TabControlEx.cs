/*
 * Tab control that rebuilds its window handle when adding or removing pages moves it between one
 * tab and several. While a single tab is shown, it also answers one window message itself.
 */
using System;
using System.Windows.Forms;

namespace EasySlideShow
{
    class TabControlEx : TabControl
    {
        /// <summary>
        /// Handle tabcontrol bug where tab headers don't draw if only one tab.
        /// </summary>
        private int mPages;
        private void checkOnePage()
        {
            if(IsHandleCreated)
            {
                // The count is also recorded while there is no handle. Going from 1 to 2 tabs or
                // from 2 to 1 recreates the handle, while going from 2 to 3 does not.
                int pg = mPages;
                mPages = this.TabCount;
                if(pg == 1 && mPages > 1 || pg > 1 && mPages == 1)
                {
                    RecreateHandle();
                }
            }
            else
            {
                mPages = this.TabCount;
            }
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            checkOnePage();
        }
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            checkOnePage();
        }
        protected override void WndProc(ref Message m)
        {
            // Outside the designer and with exactly one tab, message 0x1328 gets a result of 1 and
            // skips the default handling.
            if(m.Msg == 0x1328 && !this.DesignMode && TabCount == 1)
            {
                m.Result = (IntPtr)1;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
