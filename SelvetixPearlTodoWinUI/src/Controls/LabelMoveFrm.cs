/*
 * Lets the user drag the whole form by pressing the mouse on this label.
 */
namespace Selvetix.PearlTodo.WinUI.Controls
{
	using System.Security.Permissions;
	using System.Windows.Forms;
	using Selvetix.PearlTodo.WinUI.Comm;

	/// <summary>
	/// 用于移动Frm的标签
	/// </summary>
	public sealed class LabelMoveFrm : Label
	{
		/// <summary>
		/// 处理消息
		/// </summary>
		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (this.DesignMode)
			{
				return;
			}
			switch (m.Msg)
			{
				case WinAPI.WM_LBUTTONDOWN:    //   当该窗口收到WM_LBUTTONDOWN事件时
					// Capture is released, and the form then receives a caption-area button-down,
					// so Windows runs its normal window-move loop.
					WinAPI.ReleaseCapture();
					WinAPI.SendMessage(this.FindForm().Handle, WinAPI.WM_NCLBUTTONDOWN, WinAPI.HTCAPTION, 0); //   发出WM_NCLBUTTONDOWN事件   
					break;
			}
		}
	}
}
