/*
 * Runs parameterized SQL Server commands and returns a row count, a scalar, a DataTable or its
 * first row. Each public call either opens a connection of its own, closed when the call returns,
 * or runs on a transaction's connection, which the caller keeps open and later commits or rolls
 * back. Both routes meet in one private method per result kind, and each of these builds its
 * command through PrepareCommand.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace JW_DBUtility
{
    /// <summary>
    /// SQL Server 数据访问帮助类
    /// </summary>
    public class SQLServerHelper
    {
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return ExecuteNonQuery(conn, null, cmdType, cmdText, parms);
            }
        }
        public static int ExecuteNonQuery(SqlTransaction tran, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            // The transaction's connection must still be open; commit or rollback is left to the
            // caller.
            return ExecuteNonQuery(tran.Connection, tran, cmdType, cmdText, parms);
        }
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return ExecuteScalar(conn, null, cmdType, cmdText, parms);
            }
        }
        public static object ExecuteScalar(SqlTransaction tran, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            return ExecuteScalar(tran.Connection, tran, cmdType, cmdText, parms);
        }
        public static System.Data.DataTable DataTable(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return DataTable(conn, null, cmdType, cmdText, parms);
            }
        }
        public static System.Data.DataTable DataTable(SqlTransaction tran, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            return DataTable(tran.Connection, tran, cmdType, cmdText, parms);
        }
        public static System.Data.DataRow DataRow(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            return FirstRow(DataTable(connectionString, cmdType, cmdText, parms));
        }
        public static System.Data.DataRow DataRow(SqlTransaction tran, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            return FirstRow(DataTable(tran, cmdType, cmdText, parms));
        }

        private static System.Data.DataRow FirstRow(System.Data.DataTable dt)
        {
            // A query with no rows gives null rather than an exception, so callers test for null.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
        private static int ExecuteNonQuery(SqlConnection conn, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] parms)
        {
            using (SqlCommand cmd = PrepareCommand(conn, tran, cmdType, cmdText, parms))
            {
                int rows = cmd.ExecuteNonQuery();
                // Clearing detaches the caller's SqlParameter objects, since ADO.NET refuses to
                // add a parameter that still belongs to another command's collection.
                cmd.Parameters.Clear();
                return rows;
            }
        }
        private static object ExecuteScalar(SqlConnection conn, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] parms)
        {
            using (SqlCommand cmd = PrepareCommand(conn, tran, cmdType, cmdText, parms))
            {
                // The value is null when the query returns no rows and DBNull.Value when the first
                // column of the first row is NULL.
                object value = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return value;
            }
        }
        private static System.Data.DataTable DataTable(SqlConnection conn, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] parms)
        {
            using (SqlCommand cmd = PrepareCommand(conn, tran, cmdType, cmdText, parms))
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                // Fill on an already open connection leaves it open, so the caller's using block
                // or transaction still owns it.
                new SqlDataAdapter(cmd).Fill(dt);
                cmd.Parameters.Clear();
                return dt;
            }
        }
        private static SqlCommand PrepareCommand(SqlConnection conn, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] parms)
        {
            SqlCommand cmd = new SqlCommand(cmdText, conn, tran);
            cmd.CommandType = cmdType;
            if (parms != null)
            {
                foreach (SqlParameter parm in parms)
                {
                    // SqlClient does not send a parameter whose Value is null, so it becomes
                    // DBNull.Value to pass SQL NULL; this changes the caller's own object.
                    if (parm.Value == null)
                    {
                        parm.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parm);
                }
            }
            return cmd;
        }
    }
}
