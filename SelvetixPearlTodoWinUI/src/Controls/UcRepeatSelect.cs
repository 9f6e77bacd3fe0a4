/*
 * A read-only recurrence picker built on BtnTextbox. The text box shows a description of the
 * current rule. Clicking it, focusing it or pressing Enter opens a popup, which is created on
 * first use and reused afterwards. When the popup reports completion, its rule is copied back, the
 * popup closes and focus moves on. Unless the control is read-only, the button and the Delete key
 * clear the rule.
 */
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public sealed class UcRepeatSelect : BtnTextbox
    {
        #region --- 视图控制 ---
        private UcRepeatPopup _ucPopup;

        private AutoPopupControlHost _host;
        #endregion

        #region --- 数据控制 ---
        /// <summary>
        /// The add and remove accessors wrap a private delegate, so only the RecuRule setter raises
        /// this event.
        /// </summary>
        private EventHandler SetCompleteEvent;
        public event EventHandler SetComplete
        {
            add
            {
                this.SetCompleteEvent += value;
            }
            remove
            {
                this.SetCompleteEvent -= value;
            }
        }

        private RRule _recuRule;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RRule RecuRule
        {
            get { return _recuRule; }
            set
            {
                // Every assignment refreshes the text and raises SetComplete, including setting
                // null or the same rule again.
                _recuRule = value;
                this.txtMain.Text = EventHelper.GetRRuleDescription(_recuRule);

                if (this.SetCompleteEvent != null)
                    SetCompleteEvent(this, EventArgs.Empty);
            }
        }

        private bool _readOnly;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                // ReadOnly is copied to the popup's Enabled here and when the popup is created.
                if (_ucPopup != null)
                    _ucPopup.Enabled = !_readOnly;
                BtnVisible = !_readOnly;
            }
        }

        #endregion

        public UcRepeatSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtMain.BackColor = Color.White;
            this.txtMain.PromptFont = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtMain.ReadOnly = true;
            this.txtMain.Size = new Size(106, 14);
            this.txtMain.Click += new EventHandler(txtEnter_Click);
            this.txtMain.Enter += new EventHandler(txtEnter_Click);
            this.txtMain.KeyDown += new KeyEventHandler(txtMain_KeyDown);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BtnHoverImg = Properties.Resources.close;
            this.BtnImg = Properties.Resources.close;
            this.BtnText = "";
            this.Name = "UcRepeatSelect";
            this.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Size = new System.Drawing.Size(132, 22);
            this.BtnClick += new System.EventHandler(this.btn_Click);
            this.Leave += new EventHandler(UcRepeatSelect_Leave);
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
                    // Like the clear button, Delete is hidden from a read-only control.
                    if (_readOnly)
                        break;
                    RecuRule = null;
                    // After the rule is cleared, focus moves to the next control, as it does after
                    // a popup choice.
                    Common.ToNextControl(this, true);
                    break;
                case Keys.Return:
                    this.txtEnter_Click(this, EventArgs.Empty);
                    break;
            }
        }

        private void txtEnter_Click(object sender, EventArgs e)
        {
            // If the popup is already open, repeated clicks or focus do not show it again.
            if (_host != null && _host.Visible)
                return;
            ShowDropDown();
        }

        private void UcRepeatSelect_Leave(object sender, EventArgs e)
        {
            // When the focused control has the same Name as this control's parent, focus goes back
            // here and then to the popup instead of closing it.
            if (Comm.Common.GetFocusedControl()?.Name == this.Parent.Name)
            {
                this.Focus();
                _ucPopup.Focus();
            }
            else
                Close();
        }

        private void Close()
        {
            if (_host != null && _host.Visible)
                _host.Close();
        }

        private void ShowDropDown()
        {
            // No popup is created in the designer.
            if (this.DesignMode)
                return;

            if (_ucPopup == null)
            {
                _ucPopup = new UcRepeatPopup();
                _ucPopup.SetComplete += Popup_SetComplete;
                _ucPopup.Enabled = !ReadOnly;
                _host = new AutoPopupControlHost(this);
                _host.SetPopupControl(_ucPopup);
                _host.OpenFocused = true;
                _host.AutoClose = false;
                _host.BorderColor = BorderColorHover;
            }
            // The popup gets the current rule on every open, so it reflects clears made through
            // Delete or the button.
            _ucPopup.RecuRule = this.RecuRule;
            _host.Show();
        }

        private void Popup_SetComplete(object sender, EventArgs e)
        {
            // The assignment goes through the setter, so the text updates and SetComplete fires
            // before the popup closes.
            RecuRule = _ucPopup.RecuRule;

            Close();
            Common.ToNextControl(this, true);
        }

        private void btn_Click(object sender, EventArgs e)
        {
            RecuRule = null;
            Common.ToNextControl(this, true);
        }
    }
}
