/*
 * The quick one-line entry box.
 */
using System;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class UcEventTextBox : BtnTextbox
    {
        public bool EnterAdd { get; set; } = true;

        public DateTime? DefDTStart { get; set; }

        public Tag DefTag { get; set; }

        public override string Text { get { return txtMain.Text; } set { txtMain.Text = value; } }

        public void OpenAddFrm()
        {
        }
    }
}
