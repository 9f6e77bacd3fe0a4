/*
 * The program's tool strip and menu look: light blue strips and orange highlights.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    /// <summary>
    /// Hands its own color table to the base renderer, so the base class paints strips, buttons and
    /// menus with the colors below; any color not overridden keeps the standard table's value.
    /// </summary>
    public class Office2007Renderer : ToolStripProfessionalRenderer
    {
        public Office2007Renderer() : base(new Office2007ColorTable())
        {
            // Square corners instead of the base renderer's rounded strip edges.
            RoundedEdges = false;
        }

        private class Office2007ColorTable : ProfessionalColorTable
        {
            /// <summary>
            /// The three gradient stops darken from top to end, so a strip shades from pale to
            /// deeper blue.
            /// </summary>
            public override Color ToolStripGradientBegin { get { return Color.FromArgb(227, 239, 255); } }
            public override Color ToolStripGradientMiddle { get { return Color.FromArgb(215, 232, 255); } }
            public override Color ToolStripGradientEnd { get { return Color.FromArgb(196, 218, 250); } }
            public override Color ButtonSelectedHighlight { get { return Color.FromArgb(255, 231, 162); } }
            public override Color ButtonSelectedGradientBegin { get { return Color.FromArgb(255, 244, 204); } }
            public override Color ButtonSelectedGradientEnd { get { return Color.FromArgb(255, 214, 154); } }
            /// <summary>
            /// Pressed buttons start at a deeper orange than hovered ones, so a press reads darker
            /// than a hover.
            /// </summary>
            public override Color ButtonPressedGradientBegin { get { return Color.FromArgb(252, 151, 61); } }
            public override Color ButtonPressedGradientEnd { get { return Color.FromArgb(255, 184, 94); } }
            public override Color ButtonCheckedGradientBegin { get { return Color.FromArgb(255, 217, 170); } }
            public override Color ButtonCheckedGradientEnd { get { return Color.FromArgb(255, 188, 111); } }
            /// <summary>
            /// Same color as ButtonSelectedHighlight, so hovered menu items and buttons match.
            /// </summary>
            public override Color MenuItemSelected { get { return Color.FromArgb(255, 231, 162); } }
            public override Color MenuItemBorder { get { return Color.FromArgb(255, 189, 105); } }
        }
    }
}
