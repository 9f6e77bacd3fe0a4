/*
 * A text box that shows a grey prompt while it is empty and has no focus. The prompt is a label
 * laid over the box, so Text always holds only what the user typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class PromptedTextBox : TextBox
    {
        private readonly Label _prompt = new Label();

        public PromptedTextBox()
        {
            _prompt.AutoSize = false;
            _prompt.Dock = DockStyle.Fill;
            _prompt.BackColor = Color.Transparent;
            _prompt.ForeColor = SystemColors.GrayText;
            _prompt.Click += delegate { Focus(); };
            Controls.Add(_prompt);
        }

        public string PromptText { get { return _prompt.Text; } set { _prompt.Text = value; } }

        public Font PromptFont { get { return _prompt.Font; } set { _prompt.Font = value; } }

        public Color PromptForeColor { get { return _prompt.ForeColor; } set { _prompt.ForeColor = value; } }

        /// <summary>
        /// Selects all the text when the box gets the focus.
        /// </summary>
        public bool FocusSelect { get; set; }

        private void SetPrompt()
        {
            _prompt.Visible = !Focused && TextLength == 0;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            SetPrompt();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SetPrompt();
            if (FocusSelect)
                SelectAll();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            SetPrompt();
        }
    }
}
