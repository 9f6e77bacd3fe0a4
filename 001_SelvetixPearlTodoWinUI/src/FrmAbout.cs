/*
 * FrmAbout.
 */
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI
{
    public class FrmAbout : Form
    {
    }
}
