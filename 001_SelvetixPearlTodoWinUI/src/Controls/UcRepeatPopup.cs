/*
 * The repeat-rule editor that UcRepeatSelect drops down.
 */
using System;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class UcRepeatPopup : UserControl
    {
        public event EventHandler SetComplete;

        public RRule RecuRule { get; set; }
    }
}
