/*
 * Lets the user pick a priority from 1 to 5 in a one-character text box beside a button that shows
 * the level's image. Keyboard, mouse wheel and button all change the value through the Level
 * setter. The setter wraps out-of-range numbers around, then updates the text and the image. Key
 * handling has two stages: KeyDown suppresses any key outside the allowed ranges and handles
 * arrows and operators itself, while KeyPress turns a digit into a level.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{ 
    /// <summary>
    /// 级别选择框
    /// </summary>
    [DefaultEvent("ValueChanged")] 
    public sealed class UcLevelTextBox : UserControl
    {
        private IContainer components;
        private TextBox txtMain;
        private Button btnColor;
        private ToolTip toolTip1;
        /// <summary>
        /// Kept in the range 1..5 by the Level setter.
        /// </summary>
        private int level = 1;

        public UcLevelTextBox()
        {
            InitializeComponent();
            Padding = new Padding(1);
            // Replaces the FixedSingle set in InitializeComponent, so the border drawn in WndProc
            // is used instead.
            BorderStyle = BorderStyle.None;
            txtMain.MouseWheel += txtMain_MouseWheel;
        }

        [Description("级别"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Level
        {
            get { return level; }
            set
            {
                // Wraps rather than clamps: 5 + 1 = 6 becomes 1, and 1 - 1 = 0 becomes 5.
                if (value > 5)
                    value = 1;
                if (value < 1)
                    value = 5;

                level = value;
                // In the designer only the number is stored; the text and the image are left
                // alone.
                if (DesignMode)
                    return;
                txtMain.Text = level.ToString();
                txtMain.SelectAll();
                // Levels 1..5 map to image indexes 0..4, so EventHelper.LevelImgLs must hold at
                // least five images.
                btnColor.Image = EventHelper.LevelImgLs.Images[level - 1];
            }
        }

        private Color _borderColor = Color.Transparent;
        private Color _borderColorHover = Color.FromArgb(164, 200, 239);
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
        void txtMain_Enter(object sender, EventArgs e)
        {
            Invalidate();
            txtMain.SelectAll();
        }

        void txtMain_Leave(object sender, EventArgs e)
        {
            Invalidate();
        }

        void txtMain_Click(object sender, EventArgs e)
        {

            txtMain.SelectAll();
        }

        private static int WM_NCPAINT = 0x85;
        private static int WM_ERASEBKGND = 20;
        private static int WM_PAINT = 0xF;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (BorderStyle != BorderStyle.None)
                return;
            if (m.Msg == WM_NCPAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_PAINT)
            {
                using (Graphics g = this.CreateGraphics())
                    ControlPaint.DrawBorder(g, this.ClientRectangle, (this.txtMain.Focused ? _borderColorHover : _borderColor), ButtonBorderStyle.Solid);
            }
        }

        void txtMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations pass through untouched, while Shift combinations are swallowed.
            if (e.Modifiers == Keys.Alt)
                return;
            if (e.Modifiers == Keys.Shift)
            {
                e.SuppressKeyPress = true;
                return;
            }
            // Only these keys get past the nested range checks: number-row 1–5, numpad 1–5, End,
            // Home and the arrow keys, the numpad operator keys and Enter.
            if (e.KeyCode < Keys.D1 || e.KeyCode > Keys.D5)
            {
                if (e.KeyCode < Keys.NumPad1 || e.KeyCode > Keys.NumPad5)
                {
                    if (e.KeyCode < Keys.End || e.KeyCode > Keys.Down)
                    {
                        if (e.KeyCode < Keys.Add || e.KeyCode > Keys.Divide)
                        {
                            if (e.KeyCode != Keys.Enter)
                            {
                                e.SuppressKeyPress = true;
                                return;
                            }

                        }
                    }

                }
            }

            // fl marks keys this switch does not handle, and only those reach KeyPress; for
            // example, digit 3 passes through and KeyPress sets Level to 3.
            var fl = false;
            switch (e.KeyCode)
            {
                case Keys.Right:
                case Keys.Down:
                case Keys.Add:
                case Keys.Decimal:
                case Keys.Divide:
                    // Right and Down raise the level and Left and Up lower it, all wrapping
                    // through the setter.
                    Level += 1;
                    break;
                case Keys.Left:
                case Keys.Up:
                case Keys.Subtract:
                    Level -= 1;
                    break;
                case Keys.Home:
                    Level = 1;
                    break;
                case Keys.End:
                    Level = 5;
                    break;
                case Keys.Enter:
                    // Enter hands focus handling to Common.ToNextControl.
                    Common.ToNextControl(this, true);
                    break;
                default:
                    fl = true;
                    break;
            }
            e.SuppressKeyPress = !fl;
        }

        void txtMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar))
            {
                // Handled stops the TextBox from inserting the character itself; the setter writes
                // the text instead.
                e.Handled = true;
                Level = int.Parse(e.KeyChar.ToString());
            }
        }

        void btnColor_Click(object sender, EventArgs e)
        {
            Level += 1;
        }

        void txtMain_MouseWheel(object sender, MouseEventArgs e)
        {
            // A positive wheel delta raises the level, and any other delta lowers it.
            if (e.Delta > 0)
                Level += 1;
            else
                Level -= 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            txtMain = new TextBox();
            btnColor = new Button();
            toolTip1 = new ToolTip(components);
            SuspendLayout();
            txtMain.BorderStyle = BorderStyle.None;
            txtMain.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            txtMain.Location = new Point(3, 5);
            txtMain.MaxLength = 1;
            txtMain.Name = "txtMain";
            txtMain.Size = new Size(12, 14);
            txtMain.TabIndex = 1;
            txtMain.Text = "1";
            txtMain.TextAlign = HorizontalAlignment.Center;
            toolTip1.SetToolTip(txtMain, "1-5级，数字输入或 按箭头+-键");
            txtMain.Click += new EventHandler(txtMain_Click);
            txtMain.Enter += new EventHandler(txtMain_Enter);
            txtMain.KeyDown += new KeyEventHandler(txtMain_KeyDown);
            txtMain.KeyPress += new KeyPressEventHandler(txtMain_KeyPress);
            txtMain.Leave += new EventHandler(txtMain_Leave);
            btnColor.Dock = DockStyle.Right;
            btnColor.FlatAppearance.BorderSize = 0;
            btnColor.FlatStyle = FlatStyle.Flat;
            btnColor.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.lev1;
            btnColor.Location = new Point(19, 0);
            btnColor.Name = "btnColor";
            btnColor.Size = new Size(16, 20);
            btnColor.TabIndex = 2;
            btnColor.TabStop = false;
            toolTip1.SetToolTip(btnColor, "1-5级，数字输入或 按箭头+-键");
            btnColor.UseVisualStyleBackColor = true;
            btnColor.Click += new EventHandler(btnColor_Click);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(btnColor);
            Controls.Add(txtMain);
            Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            Name = "UcLevelTextBox";
            Size = new Size(35, 20);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
