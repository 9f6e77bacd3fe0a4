using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.EventList;
using Xunit;

namespace Selvetix.PearlTodo.Tests
{
    public class DeskToolTests
    {
        static string DeskToolRow()
        {
            return (string)TestDb.Scalar("select Value from tbConfig where Key=@p0", "DeskTool");
        }

        /// <summary>Calls one of the tool button's protected mouse handlers, as a user's mouse does.</summary>
        static void Mouse(Control button, string handler, EventArgs e)
        {
            button.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { e });
        }

        [Fact]
        public void PlaceAndHiddenFlagRoundTripThroughDeskTool()
        {
            string dir = TestDb.Fresh();
            using (var tool = new FrmDeskTool())
            {
                tool.Show();
                Assert.True(tool.Visible);
                Assert.Equal(new Point(500, 100), tool.Location);
                tool.Location = new Point(321, 123);
                new WinUIConfig().SaveDeskConfig();
            }
            Assert.Equal("321,123,1", DeskToolRow());

            Assert.True(new ConfigSys().Init(dir));
            using (var tool = new FrmDeskTool())
                Assert.Equal(new Point(321, 123), tool.Location);

            // Saved as hidden: the start's Show leaves the tool hidden, and saving keeps it so.
            Assert.True(new Selvetix.PearlTodo.DBAccess.ConfigDAL().SaveConfig("DeskTool", "40,50,0"));
            Assert.True(new ConfigSys().Init(dir));
            using (var tool = new FrmDeskTool())
            {
                tool.Show();
                Assert.False(tool.Visible);
                new WinUIConfig().SaveDeskConfig();
            }
            Assert.Equal("40,50,0", DeskToolRow());
        }

        [Fact]
        public void ClickHidesDeskWindowsButDragOnlyMovesTheTool()
        {
            TestDb.Fresh();
            WinUIConfig.DeskFrmLs.Clear();
            using (var desk = new FrmDesk(null))
            using (var tool = new FrmDeskTool())
            {
                WinUIConfig.DeskFrmLs.Add(desk);
                desk.Show();
                tool.Show();
                Control button = tool.Controls[0];
                var press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

                Mouse(button, "OnMouseDown", press);
                Mouse(button, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 30, 0));
                Mouse(button, "OnMouseUp", press);
                Mouse(button, "OnClick", EventArgs.Empty);
                Assert.NotEqual(new Point(500, 100), tool.Location);
                Assert.Equal(tool.Location, new Point(ConfigSys.DeskTool.DeskWinProp.x, ConfigSys.DeskTool.DeskWinProp.y));
                Assert.True(desk.Visible);

                Mouse(button, "OnMouseDown", press);
                Mouse(button, "OnMouseUp", press);
                Mouse(button, "OnClick", EventArgs.Empty);
                Assert.False(desk.Visible);
            }
            WinUIConfig.DeskFrmLs.Clear();
        }
    }
}
