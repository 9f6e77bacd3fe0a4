/*
 * A ToolStrip whose first click acts even when its window is not active.
 */
using System;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class ToolStripEx : ToolStrip
    {
        const int WM_MOUSEACTIVATE = 0x21;
        const int MA_ACTIVATE = 1;
        const int MA_ACTIVATEANDEAT = 2;

        public bool ClickThrough { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The window would otherwise eat the click that activates it.
            if (ClickThrough && m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
                m.Result = (IntPtr)MA_ACTIVATE;
        }
    }
}
