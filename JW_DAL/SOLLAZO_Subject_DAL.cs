/*
 * Reads and writes rows of the SOLLAZO_Subject table using SQL text built here and run through
 * SQLServerHelper. Static fields hold the column names, and the parameter factories turn them into
 * typed SqlParameters whose SourceColumn points back to those names. Add, Update and DeleteItem
 * run inside a caller's transaction when one is given, or else on their own connection from
 * WebConnection.ConnectionString. DeleteList opens one transaction for a whole batch and hands it
 * to DeleteItem. Paging goes through the inherited PageInfo, and the filter methods check a column
 * name before it is placed into SQL text.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using JW_DBUtility;
using JW_Model;

namespace JW_DAL
{
    /// <summary>
    /// 科目表
    /// </summary>
    public class SOLLAZO_Subject_DAL : SqlPagingHandler
    {
        #region 设置实体属性

        //SOLLAZO_Subject
        public static string TableName = "SOLLAZO_Subject";
        //s_id
        public static string s_id = "s_id";
        //s_index
        public static string s_index = "s_index";
        //s_name
        public static string s_name = "s_name";
        //s_sort
        public static string s_sort = "s_sort";
        //s_cdate
        public static string s_cdate = "s_cdate";
        //s_note
        public static string s_note = "s_note";

        #endregion

        #region 初始化参数

        /// <summary>
        /// 编号初始化
        /// </summary>
        public static SqlParameter s_idParam()
        {
            // Each call builds a new parameter, so every command gets its own instances.
            // SourceColumn is set to the column name because the filter methods below read it,
            // check it and use it to build their WHERE text.
            SqlParameter param = new SqlParameter("@s_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = s_id;
            return param;
        }

        /// <summary>
        /// 序号初始化
        /// </summary>
        public static SqlParameter s_indexParam()
        {
            SqlParameter param = new SqlParameter("@s_index", SqlDbType.Int, 4);
            param.SourceColumn = s_index;
            return param;
        }

        /// <summary>
        /// 科目名称初始化
        /// </summary>
        public static SqlParameter s_nameParam()
        {
            SqlParameter param = new SqlParameter("@s_name", SqlDbType.NVarChar, 50);
            param.SourceColumn = s_name;
            return param;
        }

        /// <summary>
        /// 排序初始化
        /// </summary>
        public static SqlParameter s_sortParam()
        {
            SqlParameter param = new SqlParameter("@s_sort", SqlDbType.Int, 4);
            param.SourceColumn = s_sort;
            return param;
        }

        /// <summary>
        /// 添加时间初始化
        /// </summary>
        public static SqlParameter s_cdateParam()
        {
            // No size is given here, unlike the other factories.
            SqlParameter param = new SqlParameter("@s_cdate", SqlDbType.DateTime);
            param.SourceColumn = s_cdate;
            return param;
        }

        /// <summary>
        /// 备注初始化
        /// </summary>
        public static SqlParameter s_noteParam()
        {
            SqlParameter param = new SqlParameter("@s_note", SqlDbType.NVarChar, 50);
            param.SourceColumn = s_note;
            return param;
        }


        #endregion

        #region 查询添加修改删除

        /// <summary>
        /// 添加
        /// </summary>
        public bool Add(SOLLAZO_Subject_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // s_index is not in the column list, so its value on insert comes from the table
            // definition and not from the model.
            strSql.Append("insert into " + TableName + "(");
            strSql.Append("s_id,s_name,s_sort,s_cdate,s_note");
            strSql.Append(") values (");
            strSql.Append("@s_id,@s_name,@s_sort,@s_cdate,@s_note");
            strSql.Append(") ");

            SqlParameter[] parameters ={
					s_idParam(),
					s_nameParam(),
					s_sortParam(),
					s_cdateParam(),
					s_noteParam(),
					};
            // Guid.Empty and DateTime.MinValue are sent as DBNull, so a model with an empty id or
            // an unset date stores NULL in that column.
            parameters[0].Value = model.s_id.Equals(Guid.Empty) ? Convert.DBNull : model.s_id;
            parameters[1].Value = model.s_name;
            parameters[2].Value = model.s_sort;
            parameters[3].Value = model.s_cdate == DateTime.MinValue ? Convert.DBNull : model.s_cdate;
            parameters[4].Value = model.s_note;
            // Returns true only when at least one row was affected.
            int result = 0;
            // With a transaction the command runs on that transaction's connection, and committing
            // is left to the caller. With null it runs on its own connection and is not part of
            // any wider unit of work.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageindex">页码</param>
        /// <param name="pagesize">每页条数</param>
        /// <param name="query">myquery，查询条件</param>
        /// <param name="count">总数</param>
        /// <returns>datatable</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {

            // MyQuery supplies the FROM, column list, order, reverse order, WHERE text and
            // parameters. The total match count comes back through the out parameter.
            DataTable dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // The sort is set only when rows came back. It affects dt.DefaultView and not the
            // order of dt.Rows.
            if (dt.Rows.Count > 0)
                dt.DefaultView.Sort = query.ToOrder();
            return dt;
        }

        /// <summary>
        /// 普通查询
        /// </summary>
        /// <param name="query">myquery，查询条件</param>
        /// <returns>datatable</returns>
        public DataTable QueryData(MyQuery query)
        {
            // MyQuery produces the whole statement and its parameters, so no paging is applied
            // here.
            string commandText = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, commandText, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 修改
        /// </summary>
        public bool Update(SOLLAZO_Subject_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + TableName + " set ");

            // All four editable columns are overwritten, so a caller must fill every field in the
            // model. s_index is left unchanged.
            strSql.Append(" s_name = @s_name , ");
            strSql.Append(" s_sort = @s_sort , ");
            strSql.Append(" s_cdate = @s_cdate , ");
            strSql.Append(" s_note = @s_note  ");

            strSql.Append(" where s_id=@s_id  ");

            SqlParameter[] parameters ={
					s_idParam(),
					s_nameParam(),
					s_sortParam(),
					s_cdateParam(),
					s_noteParam(),
					};
            // An empty id becomes DBNull, and "s_id = NULL" matches no row under standard
            // comparison, so Update then returns false. A DateTime.MinValue date writes NULL into
            // s_cdate.
            parameters[0].Value = model.s_id.Equals(Guid.Empty) ? Convert.DBNull : model.s_id;
            parameters[1].Value = model.s_name;
            parameters[2].Value = model.s_sort;
            parameters[3].Value = model.s_cdate == DateTime.MinValue ? Convert.DBNull : model.s_cdate;
            parameters[4].Value = model.s_note;
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        public DataRow GetDataItem(Guid s_id)
        {
            // Fetches a single row by primary key, reading s_index as well, which Add and Update
            // never write.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select s_id, s_index, s_name, s_sort, s_cdate, s_note  ");
            strSql.Append("  from " + TableName + " ");
            strSql.Append(" where s_id=@s_id ");
            SqlParameter[] parameters ={
					s_idParam(),
					};
            parameters[0].Value = s_id;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only rows that were actually deleted, so a key with no matching row adds
            // nothing but does not fail the batch. An empty array commits an empty transaction and
            // returns 0.
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string s in keys)
                    {
                        // new Guid throws on a string that is not a valid GUID. The catch below
                        // then rolls back, so deletions made earlier in the same call are undone
                        // too.
                        if (DeleteItem(new Guid(s), tran))
                        {
                            count++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The rollback has its own guard so that a failure while rolling back does not
                    // replace the exception that caused it.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw ex;
                }
            }
            return count;
        }

        /// <summary>
        /// 删除单条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();

            // Deletes by primary key, so at most one row is expected to match.
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where s_id=@s_id ");

            SqlParameter[] parameters ={
					s_idParam(),
					};
            parameters[0].Value = key;

            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除单条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // With null the delete runs on its own connection and takes effect alone.
            return DeleteItem(key, null);

        }

        /// <summary>
        /// 检查字段名只含字母、数字和下划线
        /// </summary>
        private static void CheckColumnName(string column_Name)
        {
            // The name must start with a letter or underscore and contain only letters, digits and
            // underscores. For example "s_name" passes, while "1a", "s name" or null throws
            // ArgumentException. This matters because the name is written straight into SQL text,
            // not sent as a parameter.
            if (column_Name == null || !Regex.IsMatch(column_Name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("Invalid column name.", "column_Name");
            }
        }

        /// <summary>
        /// 判断数据是否存在
        /// </summary>
        /// <param name="column_Name">数据库字段名</param>
        /// <param name="param">参数</param>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            CheckColumnName(column_Name);
            // For column "s_name" this gives "Select count(*) From SOLLAZO_Subject where
            // s_name=@s_name". The parameter passed in must therefore be named "@" plus the column
            // name, which matches the factories above. Its Value is overwritten with value.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  数据集				
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The WHERE text comes from MyQuery.Where, built from the parameter, the value and
            // operType. The same parameter object is then bound to the command.
            CheckColumnName(sqlParameter.SourceColumn);
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// Same filter as GetWhereDataTable, but the helper returns a single DataRow.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            CheckColumnName(sqlParameter.SourceColumn);
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);

        }


        /// <summary>
        /// Same filter again, returning the count of matching rows.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            CheckColumnName(sqlParameter.SourceColumn);
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }


        /// <summary>
        /// Returns the highest s_sort value, for example 7 when the rows hold 1, 3 and 7.
        /// </summary>
        public int GetMaxSort()
        {
            string sql = string.Format("Select Max(s_sort) From {0}", TableName);
            object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql);
            // Max over an empty table yields NULL, which arrives as DBNull, so the method returns
            // 0 in that case.
            return (result != null && result != Convert.DBNull) ? Convert.ToInt32(result) : 0;
        }

        #endregion
    }
}
