/*
 * Wraps one SQLite connection, one command bound to it, and an adapter created on demand. Every
 * call reuses the same command by replacing CommandText. Fill-based queries start with the
 * connection closed and let the adapter open and close it. Execute calls open the connection and
 * leave it open until Dispose, or until the reader closes. DAHelper creates one instance per
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Selvetix.PearlTodo.DBAccess
{
    /// <summary>
    /// 数据库SQLite访问类
    /// </summary>
    internal class SQLiteAccess : IDisposable
    {
        SQLiteConnection myConn;
        SQLiteCommand myComm;
        SQLiteDataAdapter myDataAdapter;

        public SQLiteAccess(string dbConnStr)
        {
            // The command is bound to the connection at construction. Every later call relies on
            // that binding.
            this.myComm = new SQLiteCommand();
            this.myComm.CommandType = CommandType.Text;
            myConn = new SQLiteConnection(dbConnStr);
            this.myComm.Connection = myConn;
        }

        #region 基本操作 Open Close

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (this.myComm != null)
            {
                // The connection is closed before the command and its connection are disposed.
                if (this.myConn.State != ConnectionState.Closed)
                    this.myConn.Close();
                if (this.myComm.Connection != null)
                    this.myComm.Connection.Dispose();
                this.myComm.Dispose();
                this.myComm = null;
            }
            if (this.myDataAdapter != null)
            {
                this.myDataAdapter.Dispose();
                this.myDataAdapter = null;
            }
        }


        public static string FilterStr(string s)
        {
            // For example, it's becomes it''s, which SQLite reads back as a single quote inside a
            // quoted literal.
            return string.IsNullOrEmpty(s) ? s : s.Replace("'", "''");
        }

        /// <summary>
        /// true opens the connection unless it is already open. false closes it unless it is
        /// already closed. Repeated calls are harmless.
        /// </summary>
        void OpenConn(bool isOpen)
        {
            //记得DB访问用完Close，高并发情况会崩溃，牢记在心！！
            if (isOpen)
            {
                if (this.myConn.State != ConnectionState.Open)
                    this.myConn.Open();
            }
            else
            {
                if (this.myConn.State != ConnectionState.Closed)
                    myConn.Close();
            }
        }

        void InitDataAdapter(string sqlStr)
        {
            // Any adapter made earlier on this instance is replaced without being disposed.
            this.myDataAdapter = new SQLiteDataAdapter();
            this.myDataAdapter.SelectCommand = this.myComm;
            this.myComm.CommandText = sqlStr;
        }

        #endregion


        #region 查询

        /// <summary>
        /// 每条Sql返回一个表
        /// </summary>
        public DataSet GetDsBySql(IList<string> sqlstr)
        {
            // SQL i fills table i, in list order. An empty list returns an empty DataSet.
            myDataAdapter = new SQLiteDataAdapter();
            myDataAdapter.SelectCommand = myComm;
            DataSet ds = new DataSet();
            // The connection is left closed, and Fill then opens and closes it itself around each
            // statement.
            this.OpenConn(false);
            for (int i = 0; i < sqlstr.Count; i++)
            {
                this.myComm.CommandText = sqlstr[i];
                ds.Tables.Add();
                myDataAdapter.Fill(ds.Tables[i]);
            }
            return ds;
        }

        public DataView GetDvBySql(string sqlStr)
        {
            InitDataAdapter(sqlStr);
            DataTable tb = new DataTable();
            this.OpenConn(false);
            myDataAdapter.Fill(tb);
            return tb.DefaultView;
        }

        public DataRowView GetRowBySql(string sqlStr)
        {
            InitDataAdapter(sqlStr);
            DataTable tb = new DataTable();
            this.OpenConn(false);
            myDataAdapter.Fill(tb);
            // Returns the first row, or null when the query returns none.
            return tb.DefaultView.Count > 0 ? tb.DefaultView[0] : null;
        }

        public DataTable GetDtBySql(string sqlStr)
        {
            InitDataAdapter(sqlStr);
            DataTable tb = new DataTable();
            this.OpenConn(false);
            myDataAdapter.Fill(tb);
            return tb;
        }

        public object ExecScalar(string sqlStr)
        {
            this.OpenConn(true);
            this.myComm.CommandText = sqlStr;
            return this.myComm.ExecuteScalar();
        }

        #endregion

        #region 执行

        public int ExecNonQuery(string sqlStr)
        {
            this.OpenConn(true);
            this.myComm.CommandText = sqlStr;
            return this.myComm.ExecuteNonQuery();
        }

        public int ExecNonQuery(string sqlStr, string myPramVale1, string myPramVale2)
        {
            this.OpenConn(true);
            this.myComm.CommandText = sqlStr;

            // Parameters are added on each call and pile up on myComm if one instance is reused.
            SQLiteParameter p1 = new SQLiteParameter("@myPram1", DbType.String);
            p1.Value = myPramVale1;
            this.myComm.Parameters.Add(p1);
            SQLiteParameter p2 = new SQLiteParameter("@myPram2", DbType.String);
            p2.Value = myPramVale2;
            this.myComm.Parameters.Add(p2);

            return this.myComm.ExecuteNonQuery();
        }

        public SQLiteDataReader GetDataReader(string sqlStr)
        {
            this.OpenConn(true);
            this.myComm.CommandText = sqlStr;
            // CloseConnection ties the connection's lifetime to the reader. Closing the reader is
            // what releases it.
            return this.myComm.ExecuteReader(CommandBehavior.CloseConnection);
        }


        public int ExecTranBySql(IList<string> sqlList, out string msg)
        {
            // Closing first ensures Open starts from a closed state, since opening an already open
            // connection throws.
            this.OpenConn(false);
            this.myConn.Open();
            SQLiteTransaction trans = this.myConn.BeginTransaction();
            this.myComm.Transaction = trans;
            try
            {
                foreach (string sql in sqlList)
                {
                    this.myComm.CommandText = sql;
                    // Affected row counts are ignored. A failing statement throws and rolls back
                    // every statement before it.
                    this.myComm.ExecuteNonQuery();
                }
                trans.Commit();
                msg = "Ok";
                return 1;
            }
            catch (SQLiteException ex)
            {
                // Only SQLiteException is caught. Any other exception leaves through finally once
                // the connection is closed.
                trans.Rollback();
                msg = ex.Message;
                return -1;
            }
            finally
            {
                this.myConn.Close();
            }
        }

        #endregion



    }
}
