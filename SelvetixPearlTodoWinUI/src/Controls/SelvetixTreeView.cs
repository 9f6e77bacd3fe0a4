/*
 * A TreeView that highlights the row under the mouse. On each mouse move it finds the node under
 * the cursor, and NoteHover moves the highlight from the last hovered node, kept in _enNode, to
 * that node. The control paints itself: it asks the default window procedure to draw the client
 * area into the double-buffered Graphics. Right-clicking a node also selects it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System;
namespace Selvetix.PearlTodo.WinUI.Controls
{
    /// <summary>
    /// Name:重写 TreeView ，实现鼠标指向时背景变化
    /// </summary>
    [System.ComponentModel.Description("重写 TreeView ，实现鼠标指向时背景变化")]
    public sealed class SelvetixTreeView : TreeView
    {
        private TreeNode _enNode;
        private Color _enterColor;
        public SelvetixTreeView()
            : base()
        {
            _enNode = null;
            _enterColor = Color.Gainsboro;
            this.FullRowSelect = true;
            this.ItemHeight = 20;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        /// <summary>
        /// 鼠标指向时背景颜色
        /// </summary>
        [System.ComponentModel.Description("鼠标指向时背景颜色")]
        public Color EnterColor
        {
            get { return _enterColor; }
            set { _enterColor = value; }
        }

        public void NoteHover(TreeNode n)
        {
            // Pointing at the same node or at empty space keeps the current highlight, so moving
            // within one row does not recolor it.
            if (n == null || n == this._enNode) return;
            if (_enNode != null)
                _enNode.BackColor = Color.Transparent;

            _enNode = n;
            n.BackColor = _enterColor;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Cursor.Position is in screen coordinates, so it is converted to client coordinates
            // before GetNodeAt.
            TreeNode n = this.GetNodeAt(this.PointToClient(Cursor.Position));

            NoteHover(n);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // The color is reset and the node forgotten when the mouse leaves, so coming back onto
            // the same node highlights it again.
            if (_enNode != null)
                _enNode.BackColor = Color.Transparent;
            _enNode = null;
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (this.DesignMode) return;
            // Selecting on right-click lets a context menu act on the clicked node rather than on
            // the earlier selection.
            if (e.Button == MouseButtons.Right)
                this.SelectedNode = e.Node;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // With UserPaint set, the native control does not draw itself. Sending 0x318
            // (WM_PRINTCLIENT) with PRF_CLIENT makes the default procedure render the tree into
            // this Graphics' HDC. The HDC must be released before base.OnPaint uses the Graphics
            // again.
            if (this.GetStyle(ControlStyles.UserPaint))
            {
                Message m = new Message();
                m.HWnd = this.Handle;
                m.Msg = 0x318;
                m.WParam = e.Graphics.GetHdc();
                m.LParam = (IntPtr)(4); //PRF_CLIENT
                DefWndProc(ref m);
                e.Graphics.ReleaseHdc(m.WParam);
            }
            base.OnPaint(e);
        }
    }
}
