/*
 * Counts the matching rows, then fetches one page with two nested TOP clauses.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace JW_DBUtility
{
    /// <summary>
    /// 分页基类：双 TOP 分页，返回的当页数据为倒序
    /// </summary>
    public class SqlPagingHandler
    {
        public DataTable PageInfo(string connStr, string from, int pageindex, int pagesize, string columns, string order, string reverseOrder, string where, SqlParameter[] parms, out int count)
        {
            string whereSql = string.IsNullOrEmpty(where) ? "" : " WHERE " + where;
            count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(connStr, CommandType.Text,
                string.Format("SELECT COUNT(*) FROM {0}{1}", from, whereSql), Clone(parms)));
            // pageindex counts from 1: with count 23 and pagesize 10, page 3 gives min(10, 23 -
            // 20) = 3 rows and page 4 gives -7, so an empty table comes back.
            int rows = Math.Min(pagesize, count - (pageindex - 1) * pagesize);
            if (rows <= 0)
            {
                return new DataTable();
            }
            // The inner query takes the first pageindex * pagesize rows by order and the outer
            // keeps the last rows of those by reverseOrder, which must be its exact reverse; all
            // these fragments are pasted into the SQL as they are.
            string sql = string.Format("SELECT TOP {0} * FROM (SELECT TOP {1} {2} FROM {3}{4} ORDER BY {5}) AS t ORDER BY {6}",
                rows, pageindex * pagesize, columns, from, whereSql, order, reverseOrder);
            return SQLServerHelper.DataTable(connStr, CommandType.Text, sql, Clone(parms));
        }

        private static SqlParameter[] Clone(SqlParameter[] parms)
        {
            // Each query gets fresh copies, so the caller's parameters are never attached to a
            // command and one array can serve both queries.
            return (parms ?? new SqlParameter[0]).Select(p => (SqlParameter)((ICloneable)p).Clone()).ToArray();
        }
    }
}
