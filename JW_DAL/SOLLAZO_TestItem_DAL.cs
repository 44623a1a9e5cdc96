/*
 * Reads and writes rows of the SOLLAZO_TestItem table in SQL Server, keyed by the uniqueidentifier
 * column ti_id. Every statement is built from the static TableName, so reassigning it points every
 * method at another table. Add, Update and DeleteItem run inside a caller's SqlTransaction when
 * one is given, or otherwise on a connection of their own from WebConnection.ConnectionString.
 * DeleteList opens one connection and transaction and feeds it to DeleteItem for each key. The
 * paging and filtered reads hand their SQL pieces to JW_DBUtility.MyQuery and the inherited
 * PageInfo, while the static *Param factories supply parameters whose names match the column-name
 * fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace JW_DAL
{
    /// <summary>
    /// SOLLAZO_TestItem_DAL:数据访问层
    /// </summary>
    public class SOLLAZO_TestItem_DAL : JW_DBUtility.SqlPagingHandler
    {
        /// <summary>
        /// 数据表名称
        /// </summary>
        public static string TableName = "SOLLAZO_TestItem";

        #region 表字段定义 ..
        /// <summary>
        /// ti_id
        /// </summary>
        public static string ti_id = "ti_id";
        /// <summary>
        /// ti_index
        /// </summary>
        public static string ti_index = "ti_index";
        /// <summary>
        /// ti_sort
        /// </summary>
        public static string ti_sort = "ti_sort";
        /// <summary>
        /// ti_name
        /// </summary>
        public static string ti_name = "ti_name";
        /// <summary>
        /// ti_udate
        /// </summary>
        public static string ti_udate = "ti_udate";
        /// <summary>
        /// ti_note
        /// </summary>
        public static string ti_note = "ti_note";
        #endregion

        /// <summary>
        /// SOLLAZO_TestItem@ti_id参数定义
        /// </summary>
        public static SqlParameter ti_idParam()
        {
            // Each call returns a new parameter, so callers can set its Value without affecting
            // other callers; SourceColumn maps it to ti_id when used with a DataAdapter, and 16 is
            // the byte size of a uniqueidentifier.
            SqlParameter parameter = new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier, 16);
            parameter.SourceColumn = "ti_id";
            return parameter;
        }

        /// <summary>
        /// SOLLAZO_TestItem@ti_index参数定义
        /// </summary>
        public static SqlParameter ti_indexParam()
        {
            // Int is declared with size 4, the byte width of a SQL int.
            SqlParameter parameter = new SqlParameter("@ti_index", SqlDbType.Int, 4);
            parameter.SourceColumn = "ti_index";
            return parameter;
        }

        /// <summary>
        /// SOLLAZO_TestItem@ti_sort参数定义
        /// </summary>
        public static SqlParameter ti_sortParam()
        {
            SqlParameter parameter = new SqlParameter("@ti_sort", SqlDbType.Int, 4);
            parameter.SourceColumn = "ti_sort";
            return parameter;
        }

        /// <summary>
        /// SOLLAZO_TestItem@ti_name参数定义
        /// </summary>
        public static SqlParameter ti_nameParam()
        {
            // The declared length is 50 characters, the same length used for @ti_name in Add and
            // Update.
            SqlParameter parameter = new SqlParameter("@ti_name", SqlDbType.NVarChar, 50);
            parameter.SourceColumn = "ti_name";
            return parameter;
        }

        /// <summary>
        /// SOLLAZO_TestItem@ti_udate参数定义
        /// </summary>
        public static SqlParameter ti_udateParam()
        {
            // No size is given because DateTime has a fixed width.
            SqlParameter parameter = new SqlParameter("@ti_udate", SqlDbType.DateTime);
            parameter.SourceColumn = "ti_udate";
            return parameter;
        }

        /// <summary>
        /// SOLLAZO_TestItem@ti_note参数定义
        /// </summary>
        public static SqlParameter ti_noteParam()
        {
            // Mirrors ti_nameParam with its own name and source column.
            SqlParameter parameter = new SqlParameter("@ti_note", SqlDbType.NVarChar, 50);
            parameter.SourceColumn = "ti_note";
            return parameter;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_TestItem_Model model, SqlTransaction tran)
        {
            // Builds "insert into SOLLAZO_TestItem(ti_id,ti_sort,ti_name,ti_udate,ti_note) values
            // (...)", leaving ti_index out of the column list, so this insert never sets it.
            StringBuilder strSql = new StringBuilder();
            //主键：ti_id 不是自动增长
            strSql.Append(string.Format("insert into {0}(",TableName));
            strSql.Append("ti_id,ti_sort,ti_name,ti_udate,ti_note");
			strSql.Append(") values (");
            strSql.Append("@ti_id,@ti_sort,@ti_name,@ti_udate,@ti_note");
            strSql.Append(") ");
            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ti_sort", SqlDbType.Int,4),
					new SqlParameter("@ti_name", SqlDbType.NVarChar,50),
					new SqlParameter("@ti_udate", SqlDbType.DateTime),
					new SqlParameter("@ti_note", SqlDbType.NVarChar,50)};
            // Guid.Empty becomes NULL and DateTime.MinValue on the next date line becomes NULL;
            // all other fields are sent as they stand, with no such mapping.
            parameters[0].Value = model.ti_id == Guid.Empty ? Convert.DBNull : model.ti_id;
            parameters[1].Value = model.ti_sort;
            parameters[2].Value = model.ti_name;
            parameters[3].Value = model.ti_udate == DateTime.MinValue ? Convert.DBNull : model.ti_udate;
            parameters[4].Value = model.ti_note;

            int rows = 0;
            // With a transaction the insert joins the caller's unit of work and is committed or
            // rolled back by the caller; without one it runs on its own connection.
            if (tran != null)
            {
                rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // Success means the statement reported at least one affected row.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public System.Data.DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
        {
            // Table source, column list, both sort orders, filter and parameters all come from the
            // query object; PageInfo fills count through the out parameter.
            DataTable dt = base.PageInfo(JW_DBUtility.WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // Setting DefaultView.Sort orders only the DataView; the order of dt.Rows itself
                // is unchanged, so readers must go through DefaultView to see this order.
                dt.DefaultView.Sort = query.ToOrder(); //保证顺序
            }
            return dt;
        }

        public System.Data.DataTable QueryData(JW_DBUtility.MyQuery query)
        {
            // Both the full SQL text and its parameters come from the query, so this method adds
            // no filtering of its own.
            string sql = query.ToSql();
            return JW_DBUtility.SQLServerHelper.DataTable(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(JW_Model.SOLLAZO_TestItem_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // Overwrites all four non-key columns of the row matched by ti_id; ti_index is never
            // changed here.
            strSql.Append(string.Format("update {0} set ",TableName));
            strSql.Append(" ti_sort = @ti_sort , ");
            strSql.Append(" ti_name = @ti_name , ");
            strSql.Append(" ti_udate = @ti_udate , ");
            strSql.Append(" ti_note = @ti_note  ");
            strSql.Append(" where ti_id=@ti_id  ");
            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ti_sort", SqlDbType.Int,4),
					new SqlParameter("@ti_name", SqlDbType.NVarChar,50),
					new SqlParameter("@ti_udate", SqlDbType.DateTime),
					new SqlParameter("@ti_note", SqlDbType.NVarChar,50)};
            // An empty Guid is sent as NULL, and with standard SQL Server NULL comparison "where
            // ti_id=NULL" matches no row, so Update then returns false.
            parameters[0].Value = model.ti_id == Guid.Empty ? Convert.DBNull : model.ti_id;
            parameters[1].Value = model.ti_sort;
            parameters[2].Value = model.ti_name;
            parameters[3].Value = model.ti_udate == DateTime.MinValue ? Convert.DBNull : model.ti_udate;
            parameters[4].Value = model.ti_note;

            int rows = 0;
            // Same transaction choice and row-count rule as Add.
            if (tran != null)
            {
                rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public System.Data.DataRow GetDataItem(Guid ti_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike the insert and update, this select does include ti_index.
            strSql.Append("select ti_id, ti_index, ti_sort, ti_name, ti_udate, ti_note  ");
            strSql.Append(string.Format("  from {0} ",TableName));
            strSql.Append(" where ti_id=@ti_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = ti_id;

            return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int rows = 0;
            // The using block disposes the connection even when a delete throws.
            using (SqlConnection conn = new SqlConnection(JW_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction covers every key, so either all deletions are committed or none
                // are.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid(key) throws on a malformed string, which sends control to the
                        // catch and rolls back all earlier deletes; a key matching no row, or a
                        // repeated key already deleted, just returns false and is not counted.
                        // Example: keys {A, A, B} with rows A and B present gives 2.
                        if (this.DeleteItem(new Guid(key), tran))
                        {
                            rows++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception e)
                {
                    // Any failure from Rollback is swallowed, so the exception that caused the
                    // rollback is the one rethrown.
                    try { tran.Rollback(); }
                    catch { }
                    throw e;
                }
            }
            return rows;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where ti_id=@ti_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            // Same transaction choice and row-count rule as Add.
            int rows = 0;
            if (tran != null)
            {
                rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DeleteItem(Guid key)
        {
            // Runs the delete on its own connection, without a transaction.
            return DeleteItem(key, null);
        }

        //=== 通用的查询
        //--------------------------扩展语句（查询是否存在记录 
        /// <summary>
        /// 检测指定的键值在数据库中是否存在
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool isExist(string column_Name,SqlParameter param, object value)
        {
            // The column name is stripped to word characters and reused as the placeholder, so
            // "ti_name" yields "where ti_name=@ti_name"; param must carry that same ParameterName,
            // as the ti_nameParam factory does.
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",SafeColumn(column_Name),TableName);
            // This assigns the value onto the caller's parameter object, so the value is still set
            // on it after the call.
            param.Value = value;
            int rows = Convert.ToInt32(JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, param));
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 通用的方法
        /// </summary>
        /// <param name="operType"></param>
        /// <returns></returns>
        public System.Data.DataTable GetWhereDataTable(System.Data.SqlClient.SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            // Only the condition text comes from MyQuery.Where, and the one sqlParameter passed in
            // is the only parameter sent with the command; value is used only in that Where call.
            string strSql = string.Format("Select * From {1} where {0}", JW_DBUtility.MyQuery.Where(sqlParameter, value, operType), TableName);
            return JW_DBUtility.SQLServerHelper.DataTable(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }

        public System.Data.DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            // Same condition building as GetWhereDataTable, but the result is a single row.
            string strSql = string.Format("Select * From {1} where {0}", JW_DBUtility.MyQuery.Where(sqlParameter, value, operType), TableName);
            return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }

        /// <summary>
        /// //删除与修改时检测在WHERE 条件下的是否存在记录
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            // Same condition building as GetWhereDataTable, with the count converted to int.
            string strSql = string.Format("Select count(*) From {1} where {0}", JW_DBUtility.MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
        }

        /// <summary>
        /// 得到最大的排序
        /// </summary>
        /// <returns></returns>
        public int GetMaxSort()
        {
            String strSql = string.Format("Select max(ti_sort) From {0}",TableName);
            object maxSort = JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql);

            // max() over an empty table returns SQL NULL, read back as DBNull, so an empty table
            // gives 0; with ti_sort values 3 and 7 the result is 7.
            if (maxSort != null && maxSort != DBNull.Value)
            {
                return Convert.ToInt32(maxSort);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 列名只保留字母、数字和下划线
        /// </summary>
        private static string SafeColumn(string column_Name)
        {
            // Regex removes every character that is not a word character, so "ti-name;" becomes
            // "tiname"; a null name is passed through as null.
            return column_Name == null ? null : Regex.Replace(column_Name, @"[^\w]", "");
        }
    }
}
