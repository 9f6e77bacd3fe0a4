/*
 * The reminder field of the add and edit form.
 */
using System;
using System.Collections.Generic;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public class UcAlarmSelect : BtnTextbox
    {
        public event EventHandler SelectedChange;

        public IList<Alarm> Alarms { get; set; }
    }
}
