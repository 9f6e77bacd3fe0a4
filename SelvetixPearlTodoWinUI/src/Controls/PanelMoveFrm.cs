/*
 * Panel that hands a left mouse press to the window it sits on. It releases the panel's mouse
 * capture and sends the form a message, so a press on the panel acts on the whole window.
 */
using System.Windows.Forms;
using System.Security.Permissions;

using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls {
    /// <summary>
    /// Panel控件,可移动其所在窗口.
    /// </summary> 
    public sealed class PanelMoveFrm : Panel {     
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")] //勿删
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);

            if (base.DesignMode) { return; }
            if (m.Msg == WinAPI.WM_LBUTTONDOWN) { //当鼠标左键按下的时 
                // Capture is released first so the following mouse input is not held by the panel.
                WinAPI.ReleaseCapture();
                WinAPI.SendMessage(this.FindForm().Handle, WinAPI.WM_NCLBUTTONDOWN, WinAPI.HTCAPTION, 0);
            }
        }  
    }
}
