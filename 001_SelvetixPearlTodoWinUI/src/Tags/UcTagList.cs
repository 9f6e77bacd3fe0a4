/*
 * The titled tag tree of the events screen.
 */
using System;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.Tags
{
    public class UcTagList : UserControl
    {
        public event EventHandler AfterSelect;

        public emTagStatus DisRange { get; set; }

        public Tag SelectedTag { get; set; }

        public string Title { get; set; }

        public string TagId { get; set; }

        public void BindTag()
        {
        }
    }
}
