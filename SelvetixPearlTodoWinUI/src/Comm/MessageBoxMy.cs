/*
 * WinMsg shows the standard MessageBox with an OK button only. Every MsgBoxMy overload builds a
 * FrmMessage, shows it modally over the given owner, disposes it and returns its DialogResult. The
 * overloads differ only in which FrmMessage arguments the caller supplies, and any left out fall
 * back to the title 提醒, the captions 确 定 and 取 消, the Info icon and true for the default-OK
 * flag.
 */
using Selvetix.PearlTodo.WinUI.Controls;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Comm
{
    public static class MessageBoxMy
    {
        /// <summary>
        /// 提示消息框(确定按钮)
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        public static void WinMsg(IWin32Window frm, string msg, MessageBoxIcon icon)
        {
            // The title is fixed as 提醒消息, and the icon is a standard MessageBoxIcon rather than
            // emMsgIcon.
            MessageBox.Show(frm, msg, "提醒消息", MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// 消息框(确定，取消)
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg)
        {
            // Shortest form: only the message varies and every other argument takes its default.
            FrmMessage frmMsg = new FrmMessage(msg, "提醒", "确 定", "取 消", emMsgIcon.Info, true);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }

        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        /// <param name="isOkDef">是否默认确定</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg, bool isOkDef)
        {
            // Same as the message-only overload, except that the caller chooses the default-OK
            // flag, which is passed through unchanged.
            FrmMessage frmMsg = new FrmMessage(msg, "提醒", "确 定", "取 消", emMsgIcon.Info, isOkDef);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }

        /// <summary>
        /// 消息框(确定，取消)
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        /// <param name="title">标题</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg, string title)
        {
            // The caller supplies the title, while the icon and the default-OK flag stay at Info
            // and true.
            FrmMessage frmMsg = new FrmMessage(msg, title, "确 定", "取 消", emMsgIcon.Info, true);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }

        /// <summary>
        /// 消息框(确定，取消)
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        /// <param name="title">标题</param>
        /// <param name="icon">消息图标</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg, string title, MessageBoxMy.emMsgIcon icon)
        {
            FrmMessage frmMsg = new FrmMessage(msg, title, "确 定", "取 消", icon, true);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }

        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        /// <param name="title">标题</param>
        /// <param name="icon">消息图标</param>
        /// <param name="isOkDef">是否默认OK</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg, string title, MessageBoxMy.emMsgIcon icon, bool isOkDef)
        {
            // The caller chooses the title, icon and default-OK flag, and only the button captions
            // stay fixed.
            FrmMessage frmMsg = new FrmMessage(msg, title, "确 定", "取 消", icon, isOkDef);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }
        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        /// <param name="title">标题</param>
        /// <param name="icon">消息图标</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg, string title, string okBtnTxt, string noBtnTxt, MessageBoxMy.emMsgIcon icon)
        {
            // Custom button captions, for example 是 and 否 in place of 确 定 and 取 消, with the
            // default-OK flag left true.
            FrmMessage frmMsg = new FrmMessage(msg, title, okBtnTxt, noBtnTxt, icon, true);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }

        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="frm">父窗体</param>
        /// <param name="msg">消息</param>
        /// <param name="title">标题</param>
        /// <param name="icon">消息图标</param>
        /// <param name="isOkDef">是否默认OK</param>
        public static DialogResult MsgBoxMy(IWin32Window frm, string msg, string title, string okBtnTxt, string noBtnTxt, MessageBoxMy.emMsgIcon icon, bool isOkDef)
        {
            // The most general overload: every FrmMessage argument comes from the caller.
            FrmMessage frmMsg = new FrmMessage(msg, title, okBtnTxt, noBtnTxt, icon, isOkDef);
            using (frmMsg) return frmMsg.ShowDialog(frm);
        }

        /// <summary>
        /// 消息图标
        /// </summary>
        public enum emMsgIcon
        {
            /// <summary>
            /// Declared inside MessageBoxMy, so callers name it MessageBoxMy.emMsgIcon; its values
            /// go straight to FrmMessage and are never mapped to MessageBoxIcon here.
            /// </summary>
            Info, Warning, Error, Question
        }

    }
}
