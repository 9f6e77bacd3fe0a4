/*
 * Shared helpers for the client: popup messages, moving focus through the tab order, exit-time
 * work, resource strings, and writing or exporting task lists. On exit DoAtExit copies the data
 * file into the backup folder and keeps only the three newest copies. On the first day of a month
 * it also clears the log and the temp folder that ToBrowser writes to. GetHtml wraps the grid's
 * HTML table in a page for output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;

namespace Selvetix.PearlTodo.WinUI.Comm
{
    public sealed class Common
    {
        #region 提示框 ========================================================
        internal const int POPUP_MAX_HEIGHT = 210;


        internal static Control GetFocusedControl()
        {
            Control focusedControl = null;
            // To get hold of the focused control: 
            IntPtr focusedHandle = WinAPI.GetFocus();
            if (focusedHandle != IntPtr.Zero)
                // Note that if the focused Control is not a .Net control, then this will return null. 
                focusedControl = Control.FromChildHandle(focusedHandle);

            return focusedControl;
        }

        internal static void DisFrmMsg(string msg, Form f)
        {
            // The LabelFormMsg constructor gets the form and the text; no reference is kept here.
            new LabelFormMsg(f, msg);
        }
        #endregion


        /// <summary>
        /// Clears the collection, which raises ControlRemoved for each control, and disposes what
        /// it held.
        /// </summary>
        internal static void ClearAndDispose(Control.ControlCollection cs)
        {
            Control[] old = new Control[cs.Count];
            cs.CopyTo(old, 0);
            cs.Clear();
            foreach (Control c in old) c.Dispose();
        }

        internal static void ToNextControl(Control c, bool isNoTabStopFocus)
        {
            Control currFrm = c.FindForm();
            if (currFrm == null)
                currFrm = c.Parent;

            // Moves forward in the form's tab order; when c is the last control, next is null and
            // nothing happens.
            Control next = currFrm.FindForm().GetNextControl(c, true);
            if (next != null)
            {
                if (!isNoTabStopFocus)
                {
                    next.Focus(); return;
                }
                // Controls with TabStop off are skipped by recursing from them, so focus lands on
                // the next tab stop.
                if (next.TabStop) next.Focus();
                else ToNextControl(next, isNoTabStopFocus);//进入下一格
            }
        }

        #region 退出时方法
        internal void DoAtExit()
        {
            // A backup is made on every exit; the log and temp cleanup below runs only when the
            // program exits on the first day of a month.
            AutoBak();

            //最多1个月清一次
            if (DateTime.Now.Day == 1)
            {
                new Sys.LogSys().ClearLog();
                DelTempFile();
            }
        }

        internal void ToYj()
        {
            System.Diagnostics.Process.Start("http://www.todo-vendor.example/finance/Contact.aspx");
        }

        private void AutoBak()
        {
            // BakPath writes a default folder into the config when none is set.
            string dPath = new WinUIConfig().BakPath;

            if (!Directory.Exists(dPath))
            {
                Directory.CreateDirectory(dPath);
            }

            string newPath = dPath + "\\PearlTodo" + DateTime.Now.ToString("yyyyMMdd-HHmm") + ".todoBak";

            try { System.IO.File.Copy(ConfigSys.AppPath + "\\data\\PearlTodo.db", newPath, true); }
            catch (Exception ex) { LogSys.WriteLog("自动备份数据失败." + ex.Message); }

            DataBakDel();//清除过期文件
        }

        private void DataBakDel()
        {
            DirectoryInfo dInfo = new DirectoryInfo(new WinUIConfig().BakPath);
            if (!dInfo.Exists) return;
            FileInfo[] fsInfo = dInfo.GetFiles("PearlTodo*.todoBak");
            // Three or fewer backups are all kept.
            if (fsInfo.Length <= 3) return;

            // After sorting newest first by creation time, indexes 3 and up are deleted: with five
            // files, the two oldest go. A failing delete ends the loop and is ignored.
            Array.Sort(fsInfo, new FileCompByTimeDesc());

            try
            {
                for (int i = 3; i < fsInfo.Length; i++)
                {
                    fsInfo[i].Delete();
                }
            }
            catch { }
        }

        private class FileCompByTimeDesc : IComparer<FileInfo>
        {
            #region IComparer 成员

            /// <summary>
            /// 比较时间
            /// </summary>
            public int Compare(FileInfo x, FileInfo y)
            {
                // Comparing y with x instead of x with y gives newest-first order.
                return y.CreationTime.CompareTo(x.CreationTime);
            }
            #endregion
        }

        private void DelTempFile()
        {
            // Only files are removed, not subfolders; the temp folder must exist or GetFiles
            // throws. Each failed delete is ignored on its own.
            string[] fs = Directory.GetFiles(Application.StartupPath + "\\temp");
            foreach (string f in fs)
            {
                try { System.IO.File.Delete(f); }
                catch { }
            }
        }
        #endregion




        private static ResourceManager rm = new ResourceManager("Selvetix.PearlTodo.WinUI.Res", Assembly.GetExecutingAssembly());
        /// <summary>
        /// The culture is read once when the class initialises, so later changes to the thread's
        /// culture don't affect GetResStr.
        /// </summary>
        private static CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// 得到资源字符串
        /// </summary>
        public static string GetResStr(string resId)
        {
            // Returns null when no resource has this id.
            return rm.GetString(resId, ci);
        }



        /// <summary>
        /// 输出文件
        /// </summary>
        public bool OutFile(string filePath, string content, out string msg)
        {
            msg = "";
            try
            {
                // Encoding.UTF8 writes a byte order mark. Only IOException is turned into false
                // with msg set; other exceptions propagate.
                System.IO.File.WriteAllText(filePath, content, Encoding.UTF8);
                return true;
            }
            catch (IOException ex) { msg = ex.Message; return false; }
        }

        /// <summary>
        /// 用浏览器打开
        /// </summary>
        public void ToBrowser(string fileName, string content)
        {
            // The page is written into the temp folder, replacing any file of the same name, and
            // opened with the program registered for .htm.
            string newFileP = Application.StartupPath + "\\temp\\" + fileName + ".htm";
            System.IO.File.WriteAllText(newFileP, content, Encoding.UTF8);
            System.Diagnostics.Process.Start(newFileP);
        }



        public string GetHtml(string leftTopStr, DataGridViewMy dv)
        {
            StringBuilder Html = new StringBuilder();
            Html.AppendLine("<div style='text-align:center;font-size:12px'><div style='width:950px'><div>事务列表</div><br/>");

            int colCount = 0;
            string htmlTable = dv.GetHtmlTable(out colCount);
            Html.Append("<table width='100%'  style='font-size:12px' border='0'>");
            // The date cell spans colCount - 1 columns so the two header cells cover the table's
            // width: six grid columns give colspan 5.
            Html.Append("<tr><td>" + leftTopStr + "</td><td colspan='" + (colCount - 1).ToString() + "' align='right'>制表日期：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "</td></tr></table>");
            Html.AppendLine(htmlTable);
            Html.AppendLine("<div  style='padding-top:5px;'>" + Application.ProductName + "</div>");
            Html.AppendLine("</div></div>");
            return Html.ToString();
        }

    }

}
