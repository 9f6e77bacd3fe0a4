/*
 * The entry point sets up global rendering and an exception handler, then initializes
 * configuration and creates the main form. It then runs the message loop, either showing that form
 * or not.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.Sys;

namespace Selvetix.PearlTodo.WinUI
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            ToolStripManager.Renderer = new Office2007Renderer();
            // This must run before any window is created, which is why it comes before
            // WinUIConfig.MainForm is built.
            Application.SetCompatibleTextRenderingDefault(false);
            // Unhandled exceptions on the UI thread are logged and shown to the user instead of
            // ending the process.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            new WinUIConfig().Init();

            //至少需要一个窗口
            WinUIConfig.MainForm = new FrmMain();


            bool bRun = false;
            foreach (string str in args)
            {
                // The exact, case-sensitive argument "autorun" starts the message loop without
                // showing the main form; the form is still created.
                if (str == "autorun")//开机启动
                {
                    bRun = true;
                    break;
                }
            }
            if (bRun)
            {
                Application.Run();
            }
            else
            {
                Application.Run(WinUIConfig.MainForm);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogSys.WriteLog(LogSys.FormatException(e.Exception));
            MessageBox.Show("系统发生异常：" + e.Exception.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
