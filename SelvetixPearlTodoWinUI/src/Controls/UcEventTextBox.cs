/*
 * The quick one-line entry box. With EnterAdd on, Enter parses the typed line with EventTextParse
 * (DefTag and DefDTStart fill what the line leaves out), adds it through EventSys and clears the
 * box; lists refresh through EventSys.EventDoAfter. F5 shows the input help and F6 opens the add
 * form with the line. Typing a marker (# & ^ ! * or a /t. /d. /l. /a. /r. form) opens the
 * matching suggestion popup under the caret, filtered by what follows the marker; arrow keys move
 * its highlight, Enter or a click puts the choice in place of the typed fragment, Esc or a space
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Events;
using MarkType = Selvetix.PearlTodo.Sys.EventTextParse.emEventMarkType;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class UcEventTextBox : BtnTextbox
    {
        private AutoPopupControlHost _host;
        private IAutoPopup _popup;
        /// <summary>
        /// The marker the open popup serves; text typed after it only filters the popup.
        /// </summary>
        private MarkType _markType = MarkType.none;
        /// <summary>
        /// Popups are built on first use, one for each marker kind.
        /// </summary>
        private readonly Dictionary<MarkType, IAutoPopup> _popups = new Dictionary<MarkType, IAutoPopup>();
        /// <summary>
        /// True while SetSelect writes the text, so that TextChanged does not reopen the popup.
        /// </summary>
        private bool _isSet = false;

        public UcEventTextBox()
        {
            txtMain.TextChanged += txtMain_TextChanged;
            txtMain.KeyDown += txtMain_KeyDown;
            txtMain.Leave += delegate { CloseDropDown(); };
        }

        /// <summary>
        /// 回车时是否直接添加事务
        /// </summary>
        public bool EnterAdd { get; set; } = true;

        /// <summary>
        /// 默认开始时间
        /// </summary>
        public DateTime? DefDTStart { get; set; }

        /// <summary>
        /// 默认标签
        /// </summary>
        public Tag DefTag { get; set; }

        public override string Text { get { return txtMain.Text; } set { txtMain.Text = value; } }

        public new bool Focus()
        {
            return txtMain.Focus();
        }

        /// <summary>
        /// 打开添加窗口，带上输入的文字
        /// </summary>
        public void OpenAddFrm()
        {
            new FrmAdd(Text, DefTag, DefDTStart).Show();
            Text = "";
        }

        /// <summary>
        /// 添加输入的事务；空白或只有标记的文字不添加
        /// </summary>
        private void AddEvent()
        {
            Event ev = new EventTextParse().Parse(Text, DefTag, DefDTStart);
            if (ev == null)
                return;
            if (new EventSys().Add(null, ev, null))
                Text = "";
            else
                Common.DisFrmMsg("添加失败！请重新添加", FindForm());
        }

        /// <summary>
        /// 显示快捷输入说明，放在输入框下方，下方放不下时放在上方
        /// </summary>
        private void ShowInputNote()
        {
            FrmInputNote frm = new FrmInputNote();
            Point loc = PointToScreen(new Point(0, Height));
            if (loc.Y + frm.Height > Screen.FromControl(this).WorkingArea.Bottom)
                loc.Y -= Height + frm.Height;
            frm.Location = loc;
            frm.Show(FindForm());
        }

        private void txtMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (_host != null && _host.Visible && PopupKey(e.KeyCode))
            {
                e.Handled = e.SuppressKeyPress = true;
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (EnterAdd)
                        AddEvent();
                    break;
                case Keys.F5:
                    ShowInputNote();
                    break;
                case Keys.F6:
                    // In the add form's own title box (EnterAdd off) the add form is already open.
                    if (EnterAdd)
                        OpenAddFrm();
                    break;
                default:
                    return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>
        /// 下拉打开时的按键：移动、选择、关闭；其他键返回false
        /// </summary>
        private bool PopupKey(Keys key)
        {
            switch (key)
            {
                case Keys.Return:
                    SetSelect();
                    break;
                case Keys.Escape:
                    CloseDropDown();
                    break;
                case Keys.Down:
                    _popup.Next(1);
                    break;
                case Keys.Up:
                    _popup.Next(-1);
                    break;
                case Keys.Next:
                    _popup.Next(5);
                    break;
                case Keys.Prior:
                    _popup.Next(-5);
                    break;
                case Keys.Home:
                    _popup.ToHomeEnd(true);
                    break;
                case Keys.End:
                    _popup.ToHomeEnd(false);
                    break;
                default:
                    return false;
            }
            return true;
        }

        private void txtMain_TextChanged(object sender, EventArgs e)
        {
            if (_isSet)
                return;
            MarkType t = EventTextParse.ParseMarkType(txtMain.Text, txtMain.SelectionStart);
            switch (t)
            {
                case MarkType.end:
                    CloseDropDown();
                    break;
                case MarkType.none:
                    // Text typed after a marker refilters the popup that marker opened.
                    if (_host != null && _host.Visible)
                        ShowDropDown();
                    break;
                default:
                    _markType = t;
                    ShowDropDown();
                    break;
            }
        }

        private void _popup_Selected(object sender, EventArgs e)
        {
            SetSelect();
        }

        private IAutoPopup GetPopup(MarkType t)
        {
            IAutoPopup p;
            if (_popups.TryGetValue(t, out p))
                return p;
            switch (t)
            {
                case MarkType.tag:
                    p = new UcTagSimplePopup();
                    break;
                case MarkType.priority:
                    p = new UcPriorSimplePopup();
                    break;
                case MarkType.time:
                    p = new UcTimeSimplePopup();
                    break;
                case MarkType.alarm:
                    p = new UcTimeSimplePopup(AlarmHelper.AlarmDescEncoding) { Width = 130 };
                    break;
                default:
                    p = new UcTimeSimplePopup(EventHelper.RepeatDescEncoding) { Width = 130 };
                    break;
            }
            p.Selected += _popup_Selected;
            _popups.Add(t, p);
            return p;
        }

        /// <summary>
        /// 显示当前标记的下拉提示，以光标前标记后输入的文字过滤，没有匹配项时关闭
        /// </summary>
        private void ShowDropDown()
        {
            if (DesignMode)
                return;
            if (_host == null)
            {
                _host = new AutoPopupControlHost(this);
                _host.AutoClose = false;
                _host.BorderColor = BorderColorHover;
            }
            _popup = GetPopup(_markType);
            _host.SetPopupControl((Control)_popup);

            int si = txtMain.SelectionStart;
            _popup.BindData(EventTextParse.GetKeyStr(txtMain.Text.Substring(0, si), _markType));
            if (_popup.SelectStr == string.Empty)
            {
                CloseDropDown();
                return;
            }
            // The popup opens under the caret rather than at the left edge of a long line.
            Point caret = PointToClient(txtMain.PointToScreen(txtMain.GetPositionFromCharIndex(Math.Max(si - 1, 0))));
            _host.Show(new Rectangle(Math.Max(caret.X, 0), 0, 0, Height));
            txtMain.Focus();
            txtMain.SelectionLength = 0;
            txtMain.SelectionStart = si;
        }

        /// <summary>
        /// 用选中的提示替换光标前标记后输入的文字
        /// </summary>
        private void SetSelect()
        {
            int si = txtMain.SelectionStart;
            string before = txtMain.Text.Substring(0, si);
            string key = EventTextParse.GetKeyStr(before, _markType);
            before = before.Substring(0, before.Length - key.Length) + _popup.SelectStr;
            CloseDropDown();

            _isSet = true;
            txtMain.Text = before + txtMain.Text.Substring(si);
            _isSet = false;
            txtMain.Focus();
            txtMain.SelectionLength = 0;
            txtMain.SelectionStart = before.Length;
        }

        /// <summary>
        /// 关闭下拉
        /// </summary>
        private void CloseDropDown()
        {
            if (_host != null && _host.Visible)
                _host.Close();
        }
    }
}
