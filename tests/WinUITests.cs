/*
 * Covers the main window and the global hotkey helper. The first test opens FrmMain as the program
 * does, checks that the events screen sits in panMain, and compares a screen pixel under the main
 * tool strip with the window's back colour. The second registers a callback with Hotkey, finds the
 * id it was stored under in the private _keymap, and feeds messages to ProcessHotKey before and
 * after unregistering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.EventList;
using Xunit;

namespace Selvetix.PearlTodo.Tests
{
    public class WinUITests
    {
        [Fact]
        public void MainWindowOpensOnTheEventsScreen()
        {
            TestDb.Fresh();
            TestDb.ShowMain();
            try
            {
                Assert.IsType<FrmEventMain>(WinUIConfig.InnerForm);
                Assert.Same(WinUIConfig.MainForm.panMain, WinUIConfig.InnerForm.Parent);
                // The main strip (事务, 回顾 ...) lies on the window's grey, as on Windows.
                Control strip = WinUIConfig.MainForm.Controls.Find("tsMain", true).First(c => c.Parent.Parent == WinUIConfig.MainForm);
                // Painted now so the screen copy shows the strip as drawn.
                strip.Refresh();
                using (var shot = new Bitmap(strip.Width, strip.Height))
                {
                    Graphics.FromImage(shot).CopyFromScreen(strip.PointToScreen(Point.Empty), Point.Empty, strip.Size);
                    Assert.Equal(WinUIConfig.MainForm.BackColor.ToArgb(), shot.GetPixel(1, 1).ToArgb());
                }
            }
            finally
            {
                // Disposed even on failure so later tests start without a main window.
                WinUIConfig.MainForm.Dispose();
            }
        }

        /// <summary>
        /// xUnit makes a new class instance per test, so the count starts at zero.
        /// </summary>
        int calls;
        void OnHotkey() { calls++; }

        [Fact]
        public void HotkeyCallsItsCallbackUntilUnregistered()
        {
            // As FrmMain does: each call makes a new delegate of the same method.
            Hotkey.HotKeyCallBackHandler callback = new Hotkey.HotKeyCallBackHandler(this.OnHotkey);
            using (Form f = new Form())
            {
                Hotkey.Regist(f.Handle, HotkeyModifiers.MOD_ALT | HotkeyModifiers.MOD_CONTROL, Keys.N, callback);
                var keymap = TestDb.Field<Dictionary<int, Hotkey.HotKeyCallBackHandler>>(typeof(Hotkey), "_keymap");
                int id = 0;
                // Delegate equality (same target and method) finds the id the callback was
                // registered under.
                foreach (var pair in keymap)
                    if (pair.Value == callback) id = pair.Key;
                Message hotkey = Message.Create(f.Handle, 0x312, (IntPtr)id, IntPtr.Zero);

                // A message with another code and the same id does not call back.
                Hotkey.ProcessHotKey(Message.Create(f.Handle, 0x100, (IntPtr)id, IntPtr.Zero));
                Assert.Equal(0, calls);
                Hotkey.ProcessHotKey(hotkey);
                Assert.Equal(1, calls);

                // A new delegate of the same method still matches for removal, after which the
                // hotkey no longer calls.
                Hotkey.UnRegist(f.Handle, new Hotkey.HotKeyCallBackHandler(this.OnHotkey));
                Hotkey.ProcessHotKey(hotkey);
                Assert.Equal(1, calls);
            }
        }
    }
}
