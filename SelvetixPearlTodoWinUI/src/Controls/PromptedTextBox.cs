/*
 * A text box that draws a grey prompt over itself while it is empty and has no focus, so Text
 * always holds only what the user typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class PromptedTextBox : TextBox
    {
        const int WM_PAINT = 0xF;

        private string _promptText = "";
        private Font _promptFont = SystemFonts.DefaultFont;
        private Color _promptForeColor = SystemColors.GrayText;

        public string PromptText { get { return _promptText; } set { _promptText = value; Invalidate(); } }

        public Font PromptFont { get { return _promptFont; } set { _promptFont = value; Invalidate(); } }

        public Color PromptForeColor { get { return _promptForeColor; } set { _promptForeColor = value; Invalidate(); } }

        /// <summary>
        /// Selects all the text when the box gets the focus.
        /// </summary>
        public bool FocusSelect { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The box paints itself, so the prompt goes on top once it has.
            if (m.Msg == WM_PAINT && !Focused && TextLength == 0 && _promptText.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, _promptText, _promptFont, ClientRectangle, _promptForeColor, BackColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
            if (FocusSelect)
                SelectAll();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
