/*
 * Writes timestamped entries to the log file at ConfigSys.LogPath, clears that file, and formats
 * exceptions into text for it.
 */
using System;
using System.Text;
using System.IO;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public sealed class LogSys
    {
        /// <summary>
        /// 清除日志
        /// </summary>
        public void ClearLog()
        {
            // Creates the file if it is missing, or empties it if it exists.
            File.WriteAllText(ConfigSys.LogPath,"");
        }

        /// <summary>
        /// 写入日志内容
        /// </summary>
        /// <param name="msg"></param>
        public static void WriteLog(string msg)
        {
            try
            {
                FileInfo f = new FileInfo(ConfigSys.LogPath);
                // AppendText creates the file when it is missing but not the log folder; any
                // failure here is swallowed, so logging never throws to the caller.
                using (StreamWriter log = f.AppendText())
                {
                    log.WriteLine( DateTime.Now.ToString()+" "+msg);
                    // The blank line separates one entry from the next.
                    log.WriteLine();
                }
            }
            catch{}
        }

        /// <summary>
        /// 格式化异常
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="catchInfo">catch中需要记录的信息</param>
        /// <returns></returns>
        public static string FormatException(Exception ex, string catchInfo = "")
        {
            StringBuilder s = new StringBuilder(300);
            // The time and catchInfo header is added only when catchInfo is not empty; the message
            // and stack trace always follow, each ending with CRLF.
            if (catchInfo != string.Empty)
            {
                s.Append(DateTime.Now.ToString()).Append("\r\n").Append(catchInfo).Append("\r\n");
            }
            s.Append(ex.Message).Append("\r\n").Append(ex.StackTrace ).Append("\r\n");
            return s.ToString();
        }
    }
}
