/*
 * Swallows one window message outside design mode by answering 1 itself; every other message goes
 * to the base tab control.
 */
using System;
using System.Windows.Forms;

namespace EasySlideShow
{
    class TablessControl : TabControl
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x1328 && !DesignMode)
                m.Result = new IntPtr(1);
            else
                base.WndProc(ref m);
        }
    }
}
