/*
 * Reads and writes rows of the SOLLAZO_AttendanceType table through SQLServerHelper, and also runs
 * paged and dynamic queries and reads the highest at_sort value. Every write method takes an
 * optional SqlTransaction. With a transaction the command joins the caller's unit of work; without
 * one it runs on its own connection from WebConnection.ConnectionString. DeleteList relies on this
 * to put all its per-key DeleteItem calls under one commit. The static column names and ...Param
 * factories supply the typed parameters that isExist and the GetWhere methods fill with a value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using JW_Model;

using JW_DBUtility;
using JW_Common;

namespace JW_DAL
{
    /// <summary>
    /// Inherits PageInfo from SqlPagingHandler for PageingQuery; every other method calls
    /// SQLServerHelper directly.
    /// </summary>
    public class SOLLAZO_AttendanceType_DAL:SqlPagingHandler
    {    
        /// <summary>
        /// Every statement in this class is built from this name.
        /// </summary>
        public static string TableName="SOLLAZO_AttendanceType";
        #region 表字段名称
        /// <summary>
        /// Column-name constants; at_index is the one column that neither Add nor Update ever
        /// writes.
        /// </summary>
        public static string at_id="at_id"; 
        public static string at_index="at_index"; 
        public static string at_sort="at_sort"; 
        public static string at_name="at_name"; 
        public static string at_cdate="at_cdate"; 
        #endregion

        #region 字段SqlParameter声明
        /// <summary>
        /// 考勤类型id SqlParameter
        /// </summary>
        public static SqlParameter at_idParam()
        {
            // Each call returns a new parameter object, so a caller setting its Value does not
            // affect any other call; SourceColumn ties it to the matching column.
            SqlParameter param = new SqlParameter("@at_id", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "at_id";
            return param;
        }

        /// <summary>
        /// 自增编号 SqlParameter
        /// </summary>
        public static SqlParameter at_indexParam()
        {
            SqlParameter param = new SqlParameter("@at_index", SqlDbType.Int,4);
            param.SourceColumn = "at_index";
            return param;
        }

        /// <summary>
        /// 排序 SqlParameter
        /// </summary>
        public static SqlParameter at_sortParam()
        {
            SqlParameter param = new SqlParameter("@at_sort", SqlDbType.Int,4);
            param.SourceColumn = "at_sort";
            return param;
        }

        /// <summary>
        /// 考勤类型名称 SqlParameter
        /// </summary>
        public static SqlParameter at_nameParam()
        {
            SqlParameter param = new SqlParameter("@at_name", SqlDbType.NVarChar,50);
            param.SourceColumn = "at_name";
            return param;
        }

        /// <summary>
        /// 创建时间 SqlParameter
        /// </summary>
        public static SqlParameter at_cdateParam()
        {
            SqlParameter param = new SqlParameter("@at_cdate", SqlDbType.DateTime);
            param.SourceColumn = "at_cdate";
            return param;
        }

        #endregion
   
        /// <summary>
        ///增加记录
        /// </summary>
        public bool Add(SOLLAZO_AttendanceType_Model model, SqlTransaction tran)
        {
            StringBuilder strSql=new StringBuilder();
			// at_index is absent from the column list, so the insert never supplies it.
			strSql.Append(string.Format("insert into {0}(",TableName));
			strSql.Append("at_id,at_sort,at_name,at_cdate");
			strSql.Append(") values (");
            strSql.Append("@at_id,@at_sort,@at_name,@at_cdate");
			strSql.Append(") ");
			
			SqlParameter[] parameters = {
    			              new SqlParameter("@at_id", SqlDbType.UniqueIdentifier,16),
                              new SqlParameter("@at_sort", SqlDbType.Int,4),
                              new SqlParameter("@at_name", SqlDbType.NVarChar,50),
                               new SqlParameter("@at_cdate", SqlDbType.DateTime)};
						    // Guid.Empty and DateTime.MinValue serve as "not set" markers and are
						    // sent as DBNull, so an unset id or date goes to the database as NULL
						    // rather than as a zero GUID or a year-1 date, which SQL Server
						    // datetime (starting at 1753) cannot hold.
						    parameters[0].Value = (model.at_id==Guid.Empty)?Convert.DBNull:model.at_id;
                         parameters[1].Value = model.at_sort;
                         parameters[2].Value = model.at_name;
                         parameters[3].Value = (model.at_cdate==DateTime.MinValue)?Convert.DBNull:model.at_cdate;
            int result=0;
            // A given transaction is used and left open for the caller to commit or roll back;
            // with none, the insert stands alone.
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            if (result > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Paging, column list, order, reverse order, filter and parameters all come from query and
        /// are passed to the inherited PageInfo, which fills count.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
           
            DataTable dt = this.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // Only DefaultView is sorted, so dt.Rows keep the order PageInfo produced; an empty
            // page gets no view sort.
            if (dt.Rows.Count > 0)
                dt.DefaultView.Sort = query.ToOrder();
            
            return dt;
        }

        /// <summary>
        /// 返回动态Sql的列表
        /// </summary>
        /// <param name="query">查询</param>
        /// <returns>列表</returns>
        public DataTable QueryData(MyQuery query)
        {
            // The whole statement comes from query.ToSql(), and query.ToParameter() supplies its
            // values.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public bool Update(SOLLAZO_AttendanceType_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
           
   				 // at_id only selects the row and is never changed; at_index is not touched.
   				 strSql.Append(" at_sort = @at_sort , ");
   				 strSql.Append(" at_name = @at_name , ");
   				 strSql.Append(" at_cdate = @at_cdate  ");
   			    strSql.Append(" where at_id=@at_id  ");
						
			SqlParameter[] parameters = {
                        new SqlParameter("@at_id", SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@at_sort", SqlDbType.Int,4),
                        new SqlParameter("@at_name", SqlDbType.NVarChar,50),
                        new SqlParameter("@at_cdate", SqlDbType.DateTime)};
						// An empty at_id becomes NULL, and at_id=NULL matches no row under SQL
						// Server's default null comparison, so nothing is updated and false is
						// returned.
						parameters[0].Value = (model.at_id==Guid.Empty)?Convert.DBNull:model.at_id;
                        parameters[1].Value = model.at_sort;
                        parameters[2].Value = model.at_name;
                        parameters[3].Value = (model.at_cdate==DateTime.MinValue)?Convert.DBNull:model.at_cdate;
			int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            if (result > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Reads one record by at_id, naming all five columns, at_index included.
        /// </summary>
        public DataRow GetDataItem(Guid at_id)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select at_id, at_index, at_sort, at_name, at_cdate  ");
            strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where at_id=@at_id ");
			SqlParameter[] parms = new SqlParameter[]{				
						new SqlParameter("@at_id", SqlDbType.UniqueIdentifier,16)
			};
			parms[0].Value = at_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parms);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only keys whose delete removed a row. For example, keys A, B and C where B no
            // longer exists give 2, and the batch still commits. An empty array commits nothing
            // and returns 0.
            int result = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // All deletes share this transaction, so either every row goes or, on any
                // exception, none does.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {

                        // new Guid throws on a key that is not a GUID string, which sends control
                        // to the rollback below.
                        if (DeleteItem(new Guid(key), tran))
                            result++;
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback is guarded so that a failure while rolling back does not replace
                    // the exception that caused it; that exception is rethrown.
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    throw ex;
                }
            }
            return result;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Removes the rows whose at_id equals key and returns true if the helper reports any
            // affected row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
            strSql.Append(" where at_id=@at_id ");
            SqlParameter[] parameters = {
											new SqlParameter("@at_id", SqlDbType.UniqueIdentifier,16)};
            parameters[0].Value = key;
            int rows = 0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            if (rows > 0)
                return true;
            return false;

        }

        /// <summary>
        ///  删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Runs outside any transaction, on its own connection.
            return DeleteItem(key, null);
        }
        /// <summary>
        /// 是否存在记录
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name serves as both the column and the parameter name, so param must be named
            // @ plus that column, for example "at_name" with at_nameParam(). Its Value is
            // overwritten with value.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (result > 0)
                return true;
            else
                return false;
        }

        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // MyQuery.Where builds the condition text from the parameter, value and operator, and
            // the same parameter object goes with the command; all columns are selected.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            // Uses the same condition as GetWhereDataTable but returns a single row through
            // SQLServerHelper.DataRow.
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            // Uses the same condition again and returns the count(*) scalar as an int.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }

        /// <summary>
        /// 返回最大排序值
        /// </summary>
        /// <returns></returns>
        public int GetMaxSort()
        {
            // max over an empty table, or over at_sort values that are all NULL, yields NULL,
            // which comes back as DBNull and becomes 0. For example, sorts 3 and 7 give 7.
            string sql = string.Format("Select max(at_sort) From {0}",TableName);
            object sort = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql);
            if (sort != null && sort != Convert.DBNull)
                return Convert.ToInt32(sort);
            return 0;
        }
    }
}
