/*
 * Reads and writes rows of the SOLLAZO_Class table with parameterized SQL text run through
 * SQLServerHelper: insert, update, fetch and delete keyed on c_id, plus filtered and paged reads
 * driven by MyQuery or by a factory parameter with a value and OperType. Add, Update and
 * DeleteItem accept an optional SqlTransaction so callers can group them, and DeleteList groups
 * its own deletes in one transaction that it opens and commits. isExistClass tests whether any
 * class refers to a given c_tid, and GetMaxSort reports the highest c_sort in use, or 0 for an
 * empty table.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using JW_Model;
using System.Web;
using JW_DBUtility;
using JW_Common;
namespace JW_DAL
{
    /// <summary>
    /// 班级表
    /// </summary>
    public class SOLLAZO_Class_DAL : JW_DBUtility.SqlPagingHandler
    {
        /// <summary>
        /// Name of the table that all the SQL in this class is built against, by concatenation or
        /// string formatting.
        /// </summary>
        public static string TableName = "SOLLAZO_Class";
        #region 建立对象
        
        /// <summary>
        /// Factories hand out a new SqlParameter per call, named @ plus the column with
        /// SourceColumn set to it, for isExist, the GetWhere methods and isExistClass; c_tid and
        /// c_grade are Guid-typed, and c_name holds at most 50 characters.
        /// </summary>
        public static SqlParameter c_idParam()
        { 
            SqlParameter param = new SqlParameter("@c_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "c_id";
            return param;
        }
        public static SqlParameter c_tidParam()
        { 
            SqlParameter param = new SqlParameter("@c_tid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "c_tid";
            return param;
        }
        public static SqlParameter c_gradeParam()
        {
            SqlParameter param = new SqlParameter("@c_grade", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "c_grade";
            return param;
        }
        public static SqlParameter c_indexParam()
        { 
            SqlParameter param = new SqlParameter("@c_index", SqlDbType.Int, 4);
            param.SourceColumn = "c_index";
            return param;
        }
        public static SqlParameter c_nameParam()
        { 
            SqlParameter param = new SqlParameter("@c_name", SqlDbType.NVarChar, 50);
            param.SourceColumn = "c_name";
            return param;
        }
        public static SqlParameter c_sortParam()
        { 
            SqlParameter param = new SqlParameter("@c_sort", SqlDbType.Int, 4);
            param.SourceColumn = "c_sort";
            return param;
        }
        public static SqlParameter c_cdateParam()
        { 
            SqlParameter param = new SqlParameter("@c_cdate", SqlDbType.DateTime);
            param.SourceColumn = "c_cdate";
            return param;
        }
        #endregion
        #region 获取字段
        /// <summary>
		/// 班级表
		/// </summary>
        public static string c_id = "c_id";
		/// <summary>
		/// Column-name strings for this table, c_id included; they match the parameter factories'
		/// SourceColumn values.
		/// </summary>
		public static string c_tid = "c_tid";
        public static string c_grade = "c_grade";
		public static string c_index = "c_index";
		public static string c_name = "c_name";
		public static string c_sort = "c_sort";
		public static string c_cdate = "c_cdate";
        #endregion

        #region 方法

        #region 添加函数
        /// <summary>
        /// 添加函数
        /// </summary>
        /// <returns></returns>
        public bool Add(SOLLAZO_Class_Model model, SqlTransaction tran)
        {
            // c_index is never inserted or updated here; it is only read back in GetDataItem.
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into "+TableName+"(");
            sql.Append("c_id,c_tid,c_name,c_sort,c_cdate,c_grade");
            sql.Append(") values (");
            sql.Append("@c_id,@c_tid,@c_name,@c_sort,@c_cdate,@c_grade");
            sql.Append(") ");
            // Positions 0 to 5 follow the insert's column order, with c_grade last, and the Value
            // assignments below rely on those positions.
            SqlParameter[] paras = new SqlParameter[]{
				 new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@c_tid", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@c_name", SqlDbType.NVarChar,50), 
				 new SqlParameter("@c_sort", SqlDbType.Int,4),
				 new SqlParameter("@c_cdate", SqlDbType.DateTime),
                 new SqlParameter("@c_grade", SqlDbType.UniqueIdentifier,16)};
            // Guid.Empty ids and DateTime.MinValue dates are sent as NULL: a model with only c_id
            // and c_name set stores NULL for c_tid, c_cdate and c_grade, while c_sort goes as its
            // int value, 0 if unset.
            paras[0].Value = model.c_id==Guid.Empty?Convert.DBNull:model.c_id;
            paras[1].Value = model.c_tid==Guid.Empty?Convert.DBNull:model.c_tid;
            paras[2].Value = model.c_name; 
            paras[3].Value = model.c_sort; 
            paras[4].Value = model.c_cdate==DateTime.MinValue?Convert.DBNull:model.c_cdate;
            paras[5].Value = model.c_grade==Guid.Empty?Convert.DBNull:model.c_grade;
            int result = 0;
            // A given transaction carries the insert on the caller's connection; null runs it
            // alone on a new connection.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
            }
            // True when ExecuteNonQuery reports at least one affected row.
            if (result > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 聚合查询
        /// <summary>
        /// 聚合查询
        /// </summary>
        /// <param name="pageindex"></param>
        /// <param name="pagesize"></param>
        /// <param name="query"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // PageInfo from the base class gets the query's from, columns, order, reverse order,
            // where and parameters, returns the requested page, and sets count through the out
            // parameter.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // DefaultView.Sort is set only for a non-empty result; it sorts views of the table,
            // while dt.Rows keeps the order the query returned.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        #endregion

        #region 不带分页的聚合查询
        /// <summary>
        /// 不带分页的聚合查询
        /// </summary> 
        /// <param name="query"></param>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // No paging: the whole result of query.ToSql() is loaded into one DataTable with the
            // query's parameters.
            string strsql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strsql, query.ToParameter().ToArray());
        }
        #endregion

        #region 修改函数
        /// <summary>
        /// 修改函数
        /// </summary>
        /// <returns></returns>
        public bool Update(SOLLAZO_Class_Model model, SqlTransaction tran)
        {
            // Overwrites c_tid, c_name, c_sort, c_cdate and c_grade on the row matching c_id, so a
            // model missing one of them writes NULL or its default over the stored value.
            StringBuilder sql = new StringBuilder();
            sql.Append("update "+TableName+" set ");
            sql.Append(" c_tid = @c_tid , ");
            sql.Append(" c_name = @c_name , ");
            sql.Append(" c_sort = @c_sort , ");
            sql.Append(" c_cdate = @c_cdate,  ");
            sql.Append(" c_grade = @c_grade  ");
            sql.Append(" where c_id=@c_id  ");

            SqlParameter[] paras = new SqlParameter[]{
				 new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@c_tid", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@c_name", SqlDbType.NVarChar,50), 
				 new SqlParameter("@c_sort", SqlDbType.Int,4),
				 new SqlParameter("@c_cdate", SqlDbType.DateTime),
                 new SqlParameter("@c_grade", SqlDbType.UniqueIdentifier,16)
			};
            // Same null mapping as Add, so an unset c_grade clears the stored grade to NULL.
            paras[0].Value = model.c_id==Guid.Empty?Convert.DBNull:model.c_id;
            paras[1].Value = model.c_tid==Guid.Empty?Convert.DBNull:model.c_tid;
            paras[2].Value = model.c_name; 
            paras[3].Value = model.c_sort; 
            paras[4].Value = model.c_cdate==DateTime.MinValue?Convert.DBNull:model.c_cdate;
            paras[5].Value = model.c_grade==Guid.Empty?Convert.DBNull:model.c_grade;
            int result = 0;
            // The caller's transaction is used when given; otherwise the update runs on its own
            // connection.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
            }

            // false means no row matched c_id.
            if (result > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 得到一行数据
        /// <summary>
        /// 得到一行数据
        /// </summary>
        /// <returns></returns>
        public DataRow GetDataItem(Guid c_id)
        {
            StringBuilder sql = new StringBuilder();
            // Explicit column list including c_index and c_grade; below, c_id is sent as given, so
            // Guid.Empty is compared as a value here, unlike in Add and Update.
            sql.Append("select c_id, c_tid, c_index, c_name, c_sort, c_cdate,c_grade  ");
            sql.Append("  from " + TableName + " ");
            sql.Append(" where c_id=@c_id ");
            SqlParameter[] paras = new SqlParameter[]{
					new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16)			};
            paras[0].Value = c_id; 
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
        }
        #endregion

        #region 按，批量删除
        /// <summary>
        /// 按，批量删除
        /// </summary>
        /// <param name="keys">ID集合</param>
        /// <returns></returns>
        public int DeleteList(string[] keys)
        {
            int result = 0;
            // Opens one connection and one transaction for the whole batch; each DeleteItem call
            // joins it, so the batch is committed as a whole or rolled back.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // new Guid throws on a malformed key string; the catch then rolls back any
                    // rows already deleted in this batch and rethrows.
                    foreach (string key in keys)
                    {
                        // The return value counts keys that removed a row, so a missing or
                        // repeated id adds nothing: {X, Y} with only X present returns 1.
                        if (DeleteItem(new Guid(key), tran))
                        {
                            result++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failed rollback is swallowed so that the original exception is the one
                    // rethrown.
                    try
                    {//RollBack也可能会失败,需要捕获
                        tran.Rollback();
                    }
                    catch
                    { }
                    throw ex;//再将异常抛给外部
                }
            }
            return result;
        }
        #endregion 

        #region 删除对象
        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="key">ID</param>
        /// <returns></returns>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Single delete by c_id, returning whether a row was removed.
            StringBuilder sql = new StringBuilder();
            sql.Append("delete from " + TableName + " ");
            sql.Append(" where c_id=@c_id ");
            SqlParameter[] paras = new SqlParameter[]{
					new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16)		  		};
            paras[0].Value = key;
            int result = 0;
            // Joins the caller's transaction when one is given; otherwise the delete runs on its
            // own connection.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
            }
            if (result > 0)
            {
                return true;
            }
            return false;

        }
        public bool DeleteItem(Guid key)
        {
            // Null transaction, so the delete is carried out on its own.
            return DeleteItem(key,null);
        }
        #endregion

        #region 获得数据列表

        /// <summary>
        /// 是否存在满足条件的一行
        /// </summary>
        /// <param name="column_Name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The format puts column_Name into placeholder {0} twice, as the column and as the
            // parameter name, so param must be named @ plus column_Name, for example c_nameParam()
            // for c_name.
            string strsql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // Sets the value on the object passed in, which the caller still holds afterwards.
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strsql, param));
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 列=值 表内容 DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {

            // MyQuery.Where builds the where text from the parameter, value and operator type, and
            // the same parameter object travels with the command; every column of the matching
            // rows is returned.
            string strsql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strsql, sqlParameter);
        }
        /// <summary>
        /// 列=值 一行内容 DataRow
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter as GetWhereDataTable, returned as one DataRow through
            // SQLServerHelper.DataRow.
            string strsql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strsql, sqlParameter);
        }
        /// <summary>
        /// 列=值 返回记录条数
        /// </summary>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {

            // Counts rows under the same filter and converts the scalar to int.
            string strsql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strsql, sqlParameter));
        }

        #endregion
        #endregion

        #region 扩展方法

        #region 判断班级表的学期ID是否存在
        /// <summary>
        /// 判断班级表的学期ID是否存在
        /// </summary>
        /// <param name="term">学期ID</param>
        /// <returns>存在true，不存在false</returns>
        public bool isExistClass(Guid term)
        {
            // Select 1 where Exists yields one row holding 1 when some class has that c_tid and no
            // row otherwise, so no count is needed.
            string strsql = string.Format(@"Select 1 where Exists(Select * From {0} where c_tid=@c_tid)", TableName);
            // Uses the c_tid factory so that the parameter name matches @c_tid in the SQL.
            SqlParameter param = c_tidParam();
            param.Value = term;
            object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strsql, param);
            // The check relies on the scalar being null when the select returns no row; any
            // returned value means true.
            if (result!=null)
            {
                return true;
            }
            return false;
        }
        #endregion


        /// <summary>
        /// 获取最大班级序号
        /// </summary>
        /// <returns></returns>
        public int GetMaxSort()
        {
            // max over an empty table still returns one row, whose value is NULL.
            string sql = string.Format("Select max(c_sort) From {0}", TableName);
            object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql);
            // Both null and DBNull map to 0: with c_sort values 2, 5 and 9 the result is 9, and
            // with no rows it is 0.
            if (result != null && result != Convert.DBNull)
            {
                return Convert.ToInt32(result);
            }
            else
            {
                return 0;
            }
        }
        #endregion
    }
}
