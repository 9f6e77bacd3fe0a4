/*
 * Replaces blank or whitespace-only text with the current Value before TextChanged fires; that
 * assignment re-enters this override once, now with non-blank text, and stops there.
 */
using System;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class MyNumericUpDown : NumericUpDown
    {
        protected override void OnTextChanged(EventArgs e)
        {
            if (this.Text.Trim().Length == 0)
            {
                this.Text = this.Value.ToString();
            }
            base.OnTextChanged(e);
        }
    }
}
