/*
 * Review of a past period.
 */
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.EventList
{
    public class FrmReview : Form
    {
    }
}
