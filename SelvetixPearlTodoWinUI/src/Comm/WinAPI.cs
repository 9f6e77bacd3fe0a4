/*
 * Declares the user32 functions and Win32 constants this client uses to focus, activate, show,
 * move and size windows. DisMainWin uses SetForegroundWindow, and GetFocusedControl uses GetFocus.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Selvetix.PearlTodo.WinUI.Comm
{
    public sealed class WinAPI
    {
        /// <summary>
        /// 取得窗体焦点
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetFocus();

        [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);//将窗口提到高层激活
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Reparents a window by handle; the return value is the previous parent handle, or zero on
        /// failure.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr child, IntPtr parent);
        /// <summary>
        /// WM_NCLBUTTONDOWN with HTCAPTION, sent after ReleaseCapture, makes a window move as if
        /// dragged by its title bar.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int WM_LBUTTONDOWN = 0x201;
        public const int SC_SIZE = 0xF000;

        /// <summary>
        /// 使窗体转移焦点
        /// </summary>
        public const int WM_SETFOCUS = 0x7;

        /// <summary>
        /// Passed as hWndInsertAfter to SetWindowPos, which takes an int here so this value can be
        /// given directly.
        /// </summary>
        public const int HWND_TOPMOST = -1;

        /// <summary>
        /// Edge and corner codes numbered 1 to 8, kept beside SC_SIZE.
        /// </summary>
        public const int SIZE_LEFT = 0x1;
        public const int SIZE_RIGHT = 0x2;
        public const int SIZE_TOP = 0x3;
        public const int SIZE_TOP_LEFT = 0x4;
        public const int SIZE_TOP_RIGHT = 0x5;
        public const int SIZE_BOTTOM = 0x6;
        public const int SIZE_BOTTOM_LEFT = 0x7;
        public const int SIZE_BOTTOM_RIGHT = 0x8;


        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        /// <summary>
        /// nCmdShow values for ShowWindow and ShowWindowAsync.
        /// </summary>
        public const int SW_HIDE = 0;
        public const int SW_SHOWNORMAL = 1;
        public const int SW_SHOWMINIMIZE = 2;
        public const int SW_SHOWMAXIMIZE = 3;
        public const int SW_SHOWNOACTIVATE = 4;
        public const int SW_RESTORE = 9;
        public const int SW_SHOWNA = 8;

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(IntPtr hWnd,
                int nCmdShow);
    }
}
