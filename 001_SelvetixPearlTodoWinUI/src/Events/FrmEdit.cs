/*
 * The edit twin of FrmAdd.
 */
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public class FrmEdit : Form
    {
        public FrmEdit(Event ev, emEventDoRange range, Form owner)
        {
        }
    }
}
