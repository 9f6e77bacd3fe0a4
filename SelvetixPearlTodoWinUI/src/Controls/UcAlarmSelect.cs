/*
 * A read-only reminder picker built on BtnTextbox, the twin of UcRepeatSelect. The text box shows
 * the descriptions of the chosen reminders, or the prompt "无提醒" when there are none. Clicking
 * it, focusing it or pressing Enter opens a UcAlarmPopup, which is created on first use and reused
 * afterwards. When the popup completes, its reminders are copied back, SelectedChange fires, the
 * popup closes and focus moves on. The button and the Delete key clear the reminders.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.WinUI.Comm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public sealed class UcAlarmSelect : BtnTextbox
    {
        #region --- 视图控制 ---
        private UcAlarmPopup _ucPopup;

        private AutoPopupControlHost _host;
        #endregion

        #region --- 数据控制 ---
        public event EventHandler SelectedChange;

        private IList<Alarm> _alarms;
        /// <summary>
        /// 提醒列表(可为null)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<Alarm> Alarms
        {
            get { return _alarms; }
            set
            {
                _alarms = value;
                // For example, two reminders read "15分钟前窗口,1天前窗口"; null leaves the prompt.
                List<string> descs = new List<string>();
                if (_alarms != null)
                {
                    foreach (Alarm a in _alarms)
                        descs.Add(a.Description);
                }
                this.txtMain.Text = string.Join(",", descs);
            }
        }
        #endregion

        public UcAlarmSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtMain.BackColor = Color.White;
            this.txtMain.PromptFont = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtMain.ReadOnly = true;
            this.txtMain.Click += new EventHandler(txtEnter_Click);
            this.txtMain.Enter += new EventHandler(txtEnter_Click);
            this.txtMain.KeyDown += new KeyEventHandler(txtMain_KeyDown);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BtnHoverImg = Properties.Resources.close;
            this.BtnImg = Properties.Resources.close;
            this.BtnText = "";
            this.Name = "UcAlarmSelect";
            this.PromptText = "无提醒";
            this.Size = new System.Drawing.Size(132, 22);
            this.BtnClick += new System.EventHandler(this.btn_Click);
            this.Leave += new EventHandler(UcAlarmSelect_Leave);
            this.ResumeLayout(false);
        }

        private void txtMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Delete:
                    this.btn_Click(this, EventArgs.Empty);
                    break;
                case Keys.Return:
                    this.txtEnter_Click(this, EventArgs.Empty);
                    break;
            }
        }

        private void txtEnter_Click(object sender, EventArgs e)
        {
            if (_host != null && _host.Visible)
                return;
            ShowDropDown();
        }

        private void UcAlarmSelect_Leave(object sender, EventArgs e)
        {
            Close();
        }

        private void Close()
        {
            if (_host != null && _host.Visible)
                _host.Close();
        }

        private void ShowDropDown()
        {
            if (this.DesignMode)
                return;

            if (_ucPopup == null)
            {
                _ucPopup = new UcAlarmPopup();
                _ucPopup.SetComplete += Popup_SetComplete;
                _host = new AutoPopupControlHost(this);
                _host.SetPopupControl(_ucPopup);
                _host.OpenFocused = true;
                _host.AutoClose = false;
                _host.BorderColor = BorderColorHover;
            }
            _ucPopup.Alarms = this.Alarms;
            _host.Show();
        }

        private void Popup_SetComplete(object sender, EventArgs e)
        {
            Alarms = _ucPopup.Alarms;
            if (SelectedChange != null)
                SelectedChange(this, EventArgs.Empty);

            Close();
            Common.ToNextControl(this, true);
        }

        private void btn_Click(object sender, EventArgs e)
        {
            Alarms = null;
            Common.ToNextControl(this, true);
        }
    }
}
