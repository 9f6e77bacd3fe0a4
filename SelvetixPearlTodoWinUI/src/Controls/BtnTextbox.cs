/*
 * Wraps a prompted text box in a padded panel with a flat button docked on the right, and draws
 * its own one-pixel border when BorderStyle is None. SetBtnVis decides whether the button shows.
 * It runs when the pointer enters or leaves this control, the panel or the button, and the button
 * is hidden again when the text box loses focus. Clicking the button raises BtnClick, and
 * releasing Enter in the text box raises EnterKeyUp. Focus changes invalidate the control so that
 * WndProc repaints the border in the focused or normal color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    /* 无边框Textbox.
     * 1. set BorderStyle = none
     * 2. init: 
     *      Padding = new Padding(1);
     *      txtMain.Font = this.Font;
     *      txtMain.ForeColor = this.ForeColor;
     * 3. set BtnImg
     * 4. size...
     */
    [DefaultEvent("BtnClick")]
    public partial class BtnTextbox : UserControl
    {
        /// <summary>
        /// These are the window messages after which WndProc redraws the border.
        /// </summary>
        const int WM_NCPAINT = 0x0085;
        const int WM_ERASEBKGND = 0x0014;
        const int WM_PAINT = 0x000F;

        /// <summary>
        /// Master switch that SetBtnVis checks first; while false, SetBtnVis leaves the button's
        /// current visibility untouched.
        /// </summary>
        private bool _btnVisible = true;
        [Description("labelBtn Click Event")]
        public event EventHandler BtnClick;
        [Description("Enter key up Event")]
        public event EventHandler EnterKeyUp;

        public bool BtnVisible { get => _btnVisible; set => _btnVisible = value; }

        /// <summary>
        /// When true the button stays shown whatever the focus or pointer position; the setter also
        /// shows or hides it at once.
        /// </summary>
        private bool isAllDisBtn = false;
        [Description("是否一直显示按钮")]
        public bool IsDisBtnAll
        {
            get
            {
                return isAllDisBtn;
            }
            set
            {
                isAllDisBtn = value;
                btnMain.Visible = value;
            }
        }
        [Description("labelBtn ToolTip")]
        public string BtnToolTip { get => toolTip1.GetToolTip(btnMain); set => toolTip1.SetToolTip(btnMain, value); }
        [Description("Btn Text")]
        public string BtnText { get => btnMain.Text; set => btnMain.Text = value; }
        [Description("Btn Font")]
        public Font BtnFont { get => btnMain.Font; set => btnMain.Font = value; }
        [Description("Btn ForeColor")]
        public Color BtnForeColor { get => btnMain.ForeColor; set => btnMain.ForeColor = value; }
        [Description("textBox promptText")]
        public string PromptText { get => txtMain.PromptText; set => txtMain.PromptText = value; }
        [Description("textBox promptText Font")]
        public Font PromptFont { get => txtMain.PromptFont; set => txtMain.PromptFont = value; }
        [Description("textBox promptText ForeColor")]
        public Color PromptForeColor { get => txtMain.PromptForeColor; set => txtMain.PromptForeColor = value; }

        /// <summary>
        /// The normal image, restored when the pointer leaves the button.
        /// </summary>
        private Image _btnImg;
        [Description("btn 图标")]
        public Image BtnImg { get => _btnImg; set { _btnImg = value; btnMain.BackgroundImage = _btnImg; } }

        /// <summary>
        /// Used on hover only when it is non-null; otherwise the normal image stays.
        /// </summary>
        private Image _btnHoverImg;
        [Description("btnHover 图标")]
        public Image BtnHoverImg { get => _btnHoverImg; set => _btnHoverImg = value; }

        #region ---边框设置---
        /// <summary>
        /// Read only by WndProc, and only while BorderStyle is None; setting it does not
        /// invalidate, so the new color appears on the next repaint.
        /// </summary>
        private Color _borderColor = Color.Silver;
        [Description("边框颜色，在BorderStyle=None时生效")]
        public Color BorderColor { get => _borderColor; set => _borderColor = value; }

        /// <summary>
        /// Chosen by WndProc when the text box has focus, not when the pointer hovers.
        /// </summary>
        private Color _borderColorHover = Color.FromArgb(164, 200, 239);
        [Description("具有焦点时边框颜色，在BorderStyle=None时生效")]
        public Color BorderColorHover { get => _borderColorHover; set => _borderColorHover = value; }
        #endregion

        public BtnTextbox()
        {
            InitializeComponent();
            // The one-pixel padding keeps the docked children off the outer ring, where WndProc
            // draws the border; BorderStyle None is what turns that drawing on.
            Padding = new Padding(1);
            BorderStyle = BorderStyle.None;

            btnMain.BackgroundImage = _btnImg;
            btnMain.Visible = isAllDisBtn;

            txtMain.Font = this.Font;
            txtMain.ForeColor = this.ForeColor;

            // MouseLeave on a child re-checks visibility when the pointer leaves from the panel or
            // the button rather than from this control itself.
            panMain.MouseLeave += Set_MouseLeave;
            btnMain.MouseLeave += Set_MouseLeave;

            txtMain.KeyUp += txtMain_KeyUp;
        }

        private void BtnTextbox_Load(object sender, EventArgs e)
        {
            // The top padding is Height minus 19, which pushes the text down; at the default
            // height of 22 this gives 3, matching the designer value. It runs once on Load, so a
            // later resize does not reapply it.
            panMain.Padding = new Padding(3, Height - 19, 0, 1);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            SetBtnVis();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            //鼠标移出组件时，当控件移入按钮区域时会进入，应该判断下如果是在当前组件空间内时不隐藏。
            base.OnMouseLeave(e);
            SetBtnVis();
        }

        /// <summary>
        /// The checks run in priority order: master switch, then always-show or focus, then blank
        /// text, then pointer position. Example, unfocused: text "x" with the pointer inside shows
        /// the button, while text "  " hides it because Trim leaves it empty.
        /// </summary>
        private void SetBtnVis()
        {
            if (!BtnVisible)
                return;

            if (isAllDisBtn || txtMain.Focused)
            {
                btnMain.Visible = true;
                return;
            }

            if (txtMain.Text.Trim() == string.Empty)
            {
                btnMain.Visible = isAllDisBtn;
                return;
            }

            // Cursor.Position is in screen coordinates, so the client rectangle is converted
            // before the comparison.
            var win = this.RectangleToScreen(this.ClientRectangle);
            if (win.Contains(Cursor.Position))
            {
                btnMain.Visible = true;
            }
            else
            {
                //鼠标在内容文字上方时，会隐藏。
                btnMain.Visible = false;
            }
        }


        private void Set_MouseLeave(object sender, System.EventArgs e)
        {
            SetBtnVis();
        }

        private void btnMain_MouseHover(object sender, System.EventArgs e)
        {
            if (_btnHoverImg != null)
                btnMain.BackgroundImage = _btnHoverImg;
        }

        private void btnMain_MouseLeave(object sender, System.EventArgs e)
        {
            btnMain.BackgroundImage = _btnImg;
        }

        private void btnMain_Click(object sender, System.EventArgs e)
        {
            // 当Click事件不为NULL时，触发Click事件
            if (BtnClick != null)
            {
                // The sender is the inner text box, not this control.
                BtnClick(txtMain, EventArgs.Empty);
            }
        }

        private void txtMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Fires on key release, so it comes after the text box has handled the key press.
            if (e.KeyCode == Keys.Return && EnterKeyUp != null)
            {
                EnterKeyUp(txtMain, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // The base call runs first so the border is drawn over whatever the base painting
            // produced.
            base.WndProc(ref m);

            if (BorderStyle != BorderStyle.None)
                return;

            if (m.Msg == WM_NCPAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_PAINT)
            {
                // Draws straight onto the window outside the normal paint pass; the using block
                // disposes the Graphics object.
                using (Graphics g = this.CreateGraphics())
                {
                    ControlPaint.DrawBorder(g, this.ClientRectangle, txtMain.Focused ? _borderColorHover : _borderColor, ButtonBorderStyle.Solid);
                }
            }
        }

        private void txtMain_Enter(object sender, EventArgs e)
        {
            // Invalidating makes WndProc redraw the border in the focus color.
            this.Invalidate();
        }

        private void txtMain_Leave(object sender, EventArgs e)
        {
            this.Invalidate();

            // Keeps the button only when both the master switch and always-show are on.
            btnMain.Visible = BtnVisible && isAllDisBtn;
        }

    }
}
