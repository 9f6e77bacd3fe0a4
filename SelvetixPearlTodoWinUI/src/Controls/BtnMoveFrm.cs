/*
 * A button that drags its form: a left press records the grab point inside the button, each mouse
 * move repositions the form so that point stays under the cursor, and releasing the button or
 * leaving it ends the drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public sealed class BtnMoveFrm : Button
    {
        private bool dragging = false;
        private Point sp = new Point();

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (mevent.Button == MouseButtons.Left)
            {
                dragging = true;
                sp = new Point(mevent.X, mevent.Y);
            }
            else
            {
                dragging = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging == false)
            {
                return;
            }

            // Moves of under 3 pixels on both axes from the grab point are ignored, so a plain
            // click does not shift the form.
            if (Math.Abs(sp.X - e.X) < 3 && Math.Abs(sp.Y - e.Y) < 3)
            {
                return;
            }

            Point myPoint = this.PointToScreen(new Point(e.X, e.Y));
            // With a grab at (5, 5) on a button placed at (10, 20) and the cursor at screen (500,
            // 300), the form moves to (485, 275).
            myPoint.Offset(-sp.X - this.Location.X, -sp.Y - this.Location.Y);
            this.FindForm().Location = myPoint;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            dragging = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            dragging = false;
        }
    }
}
