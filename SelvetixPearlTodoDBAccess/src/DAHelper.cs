/*
 * Static front for database calls. Each call makes a new SQLiteAccess on the shared ConnStr, which
 * must be set before any query runs. Most calls wrap that object in using, so its connection is
 * closed when the call returns. GetDataReader does not: its connection stays open until the caller
 * closes the reader. Helpers also build SQL text by escaping and quoting strings and turning a
 * NameValueCollection into an insert or update statement.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Data;
using Selvetix.PearlTodo.Entity;
using System.Data.SQLite;

namespace Selvetix.PearlTodo.DBAccess
{
    public static class DAHelper
    {
        /// <summary>
        /// Empty until assigned. It is static, so every caller and thread shares one value.
        /// </summary>
        static string _connStr = "";
        public static string ConnStr
        {
            get { return DAHelper._connStr; }
            set { DAHelper._connStr = value; }
        }

        #region 工具函数
        public static string FilterStr(string s)
        {
            // Doubles single quotes. A null or empty string is returned unchanged.
            return SQLiteAccess.FilterStr(s);
        }

        public static string Q(this string s)
        {
            // Adds quotes without escaping, so callers run FilterStr first. A null input gives two
            // quotes.
            return "'" + s + "'";
        }

        public static DateTime? SetSQLiteDateTimeNULL(DateTime d)
        {
            // Maps DateTime.MinValue to null. NullDateStr is parsed again on every call.
            return d == DateTime.Parse(DateTimeSys.NullDateStr) ? null : (DateTime?)d;
        }

        public static string GetInsertSql(string tbName, NameValueCollection list)
        {
            // Values are inserted verbatim, so text must already be quoted. For example, keys A,B
            // with values '1' and 2 give "Insert Into t(A,B) Values('1',2);". An empty collection
            // makes Remove throw ArgumentOutOfRangeException. Keys must be distinct, because
            // NameValueCollection joins repeated values with commas.
            StringBuilder kList = new StringBuilder();
            StringBuilder valList = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                kList.Append(list.GetKey(i) + ",");
                valList.Append(list.Get(i) + ",");
            }
            return "Insert Into " + tbName + "(" + kList.Remove(kList.Length - 1, 1).ToString() + ") Values("
                + valList.Remove(valList.Length - 1, 1).ToString() + ");";
        }

        public static string GetUpdateSql(string tbName, NameValueCollection list, string whereStr)
        {
            // whereStr is appended as given and must carry its own "where". An empty whereStr
            // updates every row.
            StringBuilder sb = new StringBuilder();
            sb.Append("Update " + tbName + " set ");
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append(list.GetKey(i) + "=" + list.Get(i) + ",");
            }
            return sb.Remove(sb.Length - 1, 1).ToString() + " " + whereStr + ";";
        }
        #endregion

        #region SELECT

        /// <summary>
        /// 每条Sql返回一个表
        /// </summary>
        public static DataSet GetDsBySql(IList<string> sqlstr)
        {
            // Disposing closes the connection once the results are filled. The returned DataSet,
            // DataView and DataTable are disconnected and stay usable.
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.GetDsBySql(sqlstr);
            }
        }

        public static DataView GetDvBySql(string sqlStr)
        {
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.GetDvBySql(sqlStr);
            }
        }

        public static DataTable GetDtBySql(string sqlStr)
        {
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.GetDtBySql(sqlStr);
            }
        }

        public static DataRowView GetRowBySql(string sqlStr)
        {
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.GetRowBySql(sqlStr);
            }
        }

        // open connection get SqlDataReader
        public static SQLiteDataReader GetDataReader(string sqlStr)
        {
            // Not disposed here, since that would close the connection before the caller reads.
            // Closing the reader closes the connection through CloseConnection.
            SQLiteAccess access = new SQLiteAccess(DAHelper._connStr);
            return access.GetDataReader(sqlStr);
        }

        #endregion

        #region NONQUERY

        public static object ExecScalar(string sqlStr)
        {
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.ExecScalar(sqlStr);
            }
        }

        public static int ExecNonQuery(string sqlStr)
        {
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.ExecNonQuery(sqlStr);
            }
        }

        public static int ExecNonQuery(string sqlStr, string myPramVale1, string myPramVale2)
        {
            // sqlStr must refer to the parameters @myPram1 and @myPram2.
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.ExecNonQuery(sqlStr, myPramVale1, myPramVale2);
            }
        }


        public static int ExecTranBySql(IList<string> sqlList, out string msg)
        {
            // Returns 1 with "Ok" after commit, or -1 with the SQLite error message after
            // rollback.
            using (SQLiteAccess access = new SQLiteAccess(DAHelper._connStr))
            {
                return access.ExecTranBySql(sqlList, out msg);
            }
        }

        #endregion

    }

}
