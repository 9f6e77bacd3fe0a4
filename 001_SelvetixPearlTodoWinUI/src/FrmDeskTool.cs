/*
 * FrmDeskTool.
 */
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI
{
    public class FrmDeskTool : Form
    {
    }
}
