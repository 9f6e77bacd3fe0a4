/*
 * System-wide hot keys: Regist asks Windows (user32 RegisterHotKey) for a key on a window and keeps
 * its callback under a new id; ProcessHotKey, fed every message of that window, calls the callback
 * whose id a WM_HOTKEY carries; UnRegist finds the id by the callback and gives the key back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI
{
    [Flags]
    public enum HotkeyModifiers
    {
        MOD_ALT = 0x1,
        MOD_CONTROL = 0x2,
        MOD_SHIFT = 0x4,
        MOD_WIN = 0x8
    }

    public static class Hotkey
    {
        public delegate void HotKeyCallBackHandler();

        const int WM_HOTKEY = 0x312;
        static int _keyId = 10;
        static readonly Dictionary<int, HotKeyCallBackHandler> _keymap = new Dictionary<int, HotKeyCallBackHandler>();

        [DllImport("user32.dll")]
        static extern bool RegisterHotKey(IntPtr hWnd, int id, int modifiers, Keys vk);

        [DllImport("user32.dll")]
        static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public static void Regist(IntPtr hWnd, HotkeyModifiers modifiers, Keys vk, HotKeyCallBackHandler callBack)
        {
            int id = _keyId++;
            if (!RegisterHotKey(hWnd, id, (int)modifiers, vk))
                throw new Exception("注册热键失败");
            _keymap[id] = callBack;
        }

        public static void UnRegist(IntPtr hWnd, HotKeyCallBackHandler callBack)
        {
            foreach (KeyValuePair<int, HotKeyCallBackHandler> pair in _keymap)
            {
                if (pair.Value == callBack)
                {
                    UnregisterHotKey(hWnd, pair.Key);
                    _keymap.Remove(pair.Key);
                    return;
                }
            }
        }

        public static void ProcessHotKey(Message m)
        {
            HotKeyCallBackHandler callback;
            if (m.Msg == WM_HOTKEY && _keymap.TryGetValue(m.WParam.ToInt32(), out callback))
                callback();
        }
    }
}
