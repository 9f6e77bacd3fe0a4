/*
 * Checks, on a fresh test database, that the desk tool window keeps its place and its
 * shown-or-hidden flag in the config row "DeskTool", stored as "x,y,flag". The first test saves
 * and reloads the row, including one written directly as hidden. The second registers one desk
 * window in the static WinUIConfig.DeskFrmLs and drives the tool's button with mouse events. A
 * press, move and release only moves the tool, while a press and release with no move hides the
 * desk windows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.EventList;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    public class DeskToolTests
    {
        /// <summary>
        /// Reads the stored value straight from tbConfig, so the asserts see what was written
        /// rather than any in-memory config.
        /// </summary>
        static string DeskToolRow()
        {
            return (string)TestDb.Scalar("select Value from tbConfig where Key=@p0", "DeskTool");
        }

        [Fact]
        public void PlaceAndHiddenFlagRoundTripThroughDeskTool()
        {
            string dir = TestDb.Fresh();
            using (var tool = new FrmDeskTool())
            {
                tool.Show();
                Assert.True(tool.Visible);
                // On a fresh database the tool opens at (500,100).
                Assert.Equal(new Point(500, 100), tool.Location);
                tool.Location = new Point(321, 123);
                new WinUIConfig().SaveDeskConfig();
            }
            // The third field is 1 because the tool was shown when it was saved.
            Assert.Equal("321,123,1", DeskToolRow());

            // Init reloads the config from the database in dir, so the new tool takes the place
            // saved above.
            Assert.True(new ConfigSys().Init(dir));
            using (var tool = new FrmDeskTool())
                Assert.Equal(new Point(321, 123), tool.Location);

            // Saved as hidden: the start's Show leaves the tool hidden, and saving keeps it so.
            Assert.True(new Selvetix.PearlTodo.DBAccess.ConfigDAL().SaveConfig("DeskTool", "40,50,0"));
            Assert.True(new ConfigSys().Init(dir));
            using (var tool = new FrmDeskTool())
            {
                tool.Show();
                // A stored flag of 0 keeps the tool hidden even after Show.
                Assert.False(tool.Visible);
                new WinUIConfig().SaveDeskConfig();
            }
            Assert.Equal("40,50,0", DeskToolRow());
        }

        [Fact]
        public void ClickHidesDeskWindowsButDragOnlyMovesTheTool()
        {
            TestDb.Fresh();
            // DeskFrmLs is static and outlives the test, so it is emptied before and after.
            WinUIConfig.DeskFrmLs.Clear();
            using (var desk = new FrmDesk(null))
            using (var tool = new FrmDeskTool())
            {
                WinUIConfig.DeskFrmLs.Add(desk);
                desk.Show();
                tool.Show();
                Control button = tool.Controls[0];
                var press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

                Call(button, "OnMouseDown", press);
                // The pointer moves by (35,25) from the press point, so the release and click that
                // follow count as a drag.
                Call(button, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 30, 0));
                Call(button, "OnMouseUp", press);
                Call(button, "OnClick", EventArgs.Empty);
                Assert.NotEqual(new Point(500, 100), tool.Location);
                // The drag also stores the new place in ConfigSys.DeskTool.
                Assert.Equal(tool.Location, new Point(ConfigSys.DeskTool.DeskWinProp.x, ConfigSys.DeskTool.DeskWinProp.y));
                Assert.True(desk.Visible);

                // Press and release at one point with no move is a plain click, which hides the
                // registered desk window.
                Call(button, "OnMouseDown", press);
                Call(button, "OnMouseUp", press);
                Call(button, "OnClick", EventArgs.Empty);
                Assert.False(desk.Visible);
            }
            WinUIConfig.DeskFrmLs.Clear();
        }
    }
}
