/*
 * FrmRecy.
 */
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI
{
    public class FrmRecy : Form
    {
    }
}
