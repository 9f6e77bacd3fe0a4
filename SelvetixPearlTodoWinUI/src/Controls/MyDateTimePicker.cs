/*
 * Wraps a TextDateTime box and a calendar button into one date field whose Value can be null when
 * AllowNull is set. The button, or F4 in the box, opens a UcDateTimePopup inside an
 * AutoPopupControlHost. Every date change in the pop-up is written straight into the box, and the
 * box's ValueChanged is re-raised as this control's ValueChanged. Picking a date hides the host,
 * and closing the host returns focus to the box. The button shows only while the box has focus,
 * the pop-up is open or the pointer is over the control, and WndProc paints a one-pixel border by
 * hand.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    [DefaultEvent("ValueChanged")] 
    public sealed class MyDateTimePicker : UserControl
    {
        private IContainer components;
        private Button btnSelect;
        public TextDateTime txtDate;
        /// <summary>
        /// Created together with _popup on the first ShowDropDown and reused after that; both stay
        /// null until then.
        /// </summary>
        private AutoPopupControlHost _host;
        private UcDateTimePopup _popup;

        public MyDateTimePicker()
        {
            InitializeComponent();
            Padding = new Padding(1);
            // F4 in the box takes the same path as a click on the button.
            txtDate.F4KeyDown += new EventHandler(btnSelect_Click);
            btnSelect.MouseLeave += new EventHandler(txtDate_MouseLeave);
            txtDate.MouseLeave += new EventHandler(txtDate_MouseLeave);
            txtDate.ValueChanged += txtDate_ValueChanged;
            // Hidden until the box gets focus or the pointer reaches the control; see SetBtnVis
            // and txtDate_Enter.
            btnSelect.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnSelect = new Button();
            txtDate = new TextDateTime();
            SuspendLayout();
            btnSelect.FlatAppearance.BorderColor = Color.White;
            btnSelect.FlatAppearance.BorderSize = 0;
            btnSelect.FlatStyle = FlatStyle.Flat;
            btnSelect.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.cale;
            btnSelect.Location = new Point(101, 1);
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new Size(18, 18);
            btnSelect.TabIndex = 0;
            btnSelect.TabStop = false;
            btnSelect.UseVisualStyleBackColor = true;
            btnSelect.Click += new EventHandler(btnSelect_Click);
            txtDate.AllowNull = true;
            txtDate.BorderStyle = BorderStyle.None;
            txtDate.Cursor = Cursors.Default;
            txtDate.Location = new Point(3, 4);
            txtDate.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 999);
            txtDate.MinDate = new DateTime(0L);
            txtDate.Name = "txtDate";
            txtDate.Size = new Size(98, 14);
            txtDate.TabIndex = 1;
            txtDate.Value = null;
            txtDate.Enter += new EventHandler(txtDate_Enter);
            txtDate.Leave += new EventHandler(txtDate_Leave);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(txtDate);
            Controls.Add(btnSelect);
            Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            Name = "MyDateTimePicker";
            Padding = new Padding(1);
            Size = new Size(118, 22);
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            SetBtnVis();
        }

        protected override void OnMouseLeave(EventArgs e)
        { 
            base.OnMouseLeave(e);
            SetBtnVis(); 
        }

        void txtDate_ValueChanged(object sender, EventArgs e)
        {
            // Passes the inner box as the sender, not this control.
            if (ValueChanged != null)
                ValueChanged(sender, e); 
        }
        void txtDate_MouseLeave(object sender, EventArgs e)
        {
            SetBtnVis();
        }

        private void SetBtnVis()
        {
            // With no date the method returns without touching the button, so the button keeps
            // whatever visibility Enter or Leave last set.
            if (!txtDate.Value.HasValue)
                return;
            if (txtDate.Focused || (_host != null && _host.Visible))
            {
                btnSelect.Visible = true;
                return;
            }
            // Otherwise the button follows the pointer: a screen position inside the control's
            // client area shows it, and one outside hides it.
            btnSelect.Visible = RectangleToScreen(ClientRectangle).Contains(Cursor.Position);
        }

        public event EventHandler ValueChanged;

        private void ShowDropDown()
        {
            if (DesignMode)
                return;

            if (_popup == null )
            {
                var popup = new UcDateTimePopup();
                popup.DateChanged += popup_DateChanged;
                popup.DateSelected += new EventHandler(popup_DateSelected);
                _popup = popup;
                _host = new AutoPopupControlHost(this);
                _host.SetPopupControl(popup);
                _host.Closed += new ToolStripDropDownClosedEventHandler(_host_Closed);
                _host.AutoClose = true;
                // The hover colour is copied only once, here, so later changes to BorderColorHover
                // do not reach an existing host.
                _host.BorderColor = BorderColorHover;
            }
            // Limits and AllowDel are refreshed every time the pop-up opens, but a null Value
            // leaves the pop-up on the last date it showed.
            // Clamped to the calendar's own range (1753-01-01 .. 9998-12-31), which refuses more.
            _popup.MaxDate = txtDate.MaxDate < DateTimePicker.MaximumDateTime ? txtDate.MaxDate : DateTimePicker.MaximumDateTime;
            _popup.MinDate = txtDate.MinDate > DateTimePicker.MinimumDateTime ? txtDate.MinDate : DateTimePicker.MinimumDateTime;
            if (txtDate.Value != null)
                _popup.Value = txtDate.Value.Value;
            _popup.AllowDel = AllowNull;
            _host.Show();
            _popup.Focus();
        }

        void popup_DateSelected(object sender, EventArgs e)
        {
            _host.Hide();
        }

        void popup_DateChanged(object sender, EventArgs e)
        {
            // Runs on every change in the pop-up, so the box follows the calendar live before any
            // final pick.
            txtDate.Value = _popup.Value;
        }

        void _host_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            txtDate.Focus();
        }

        void btnSelect_Click(object sender, EventArgs e)
        {
            ShowDropDown();
        }

        [Description("边框颜色，在BorderStyle=None时生效")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }
        [Description("具有焦点时边框颜色，在BorderStyle=None时生效")]
        public Color BorderColorHover
        {
            get { return _borderColorHover; }
            set { _borderColorHover = value; }
        }

        private Color _borderColor = Color.Transparent;
        private Color _borderColorHover = Color.FromArgb(164, 200, 239);
        private static int WM_NCPAINT = 0x85;
        private static int WM_ERASEBKGND = 20;
        private static int WM_PAINT = 0xF;
        public DateTime MaxDate
        {
            get { return txtDate.MaxDate; }
            set { txtDate.MaxDate = value; }
        }

        public DateTime MinDate
        {
            get { return txtDate.MinDate; }
            set { txtDate.MinDate = value; }
        }

        public DateTime? Value
        {
            get { return txtDate.Value; }
            set { txtDate.Value = value; }
        }

        public bool AllowNull
        {
            get { return txtDate.AllowNull; }
            set { txtDate.AllowNull = value; }
        }

        public string Text
        {
            get { return txtDate.Text; }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The custom border applies only while BorderStyle stays None, the UserControl
            // default.
            if (BorderStyle != BorderStyle.None)
                return;
            if (m.Msg == WM_NCPAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_PAINT)
            {
                // Drawn after the base handler so it lands on top of the normal painting; the
                // colour switches to BorderColorHover while the inner box has focus.
                using (Graphics g = this.CreateGraphics())
                    ControlPaint.DrawBorder(g, this.ClientRectangle, (this.txtDate.Focused ? _borderColorHover : _borderColor), ButtonBorderStyle.Solid);
            }
        }

        private void txtDate_Enter(object sender, EventArgs e)   
        {
            this.btnSelect.Visible = true;
            // Invalidate forces the repaint that swaps the border colour.
            Invalidate();
        }

        private void txtDate_Leave(object sender, EventArgs e)
        {
            this.btnSelect.Visible = false;   
            Invalidate();
        }
    }
}
