/*
 * Reads and writes rows of the SOLLAZO_Award table through SQLServerHelper, building parameterized
 * SQL text for insert, update, single-row fetch and delete by a_id. Add, Update and DeleteItem
 * take an optional SqlTransaction: with one they run on the caller's transaction, and with null
 * they run alone on a connection made from WebConnection.ConnectionString. DeleteList ties many
 * DeleteItem calls into one transaction that it opens and commits. Filtered reads either take a
 * MyQuery object, paged through the inherited PageInfo or unpaged through its own SQL, or take a
 * factory parameter together with a value and an OperType. StudentAllAward returns one student's
 * awards shaped for display.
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
    /// 奖励表
    /// </summary>
    public class SOLLAZO_Award_DAL : JW_DBUtility.SqlPagingHandler
    {
        /// <summary>
        /// Table name spliced by concatenation or formatting into all the SQL statements in this
        /// class.
        /// </summary>
        public static string TableName = "SOLLAZO_Award";
        #region 建立对象
        
        /// <summary>
        /// Each factory returns a new SqlParameter named @ plus the column, with SourceColumn set
        /// to that column, ready for isExist and the GetWhere methods; a fresh object per call
        /// keeps one parameter from being attached to two commands.
        /// </summary>
        public static SqlParameter a_idParam()
        { 
            SqlParameter param = new SqlParameter("@a_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "a_id";
            return param;
        }
        public static SqlParameter a_indexParam()
        { 
            SqlParameter param = new SqlParameter("@a_index", SqlDbType.Int, 4);
            param.SourceColumn = "a_index";
            return param;
        }
        public static SqlParameter a_sortParam()
        { 
            SqlParameter param = new SqlParameter("@a_sort", SqlDbType.Int, 4);
            param.SourceColumn = "a_sort";
            return param;
        }
        public static SqlParameter a_cidParam()
        { 
            SqlParameter param = new SqlParameter("@a_cid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "a_cid";
            return param;
        }
        public static SqlParameter a_titleParam()
        { 
            SqlParameter param = new SqlParameter("@a_title", SqlDbType.NVarChar, 150);
            param.SourceColumn = "a_title";
            return param;
        }
        public static SqlParameter a_contentParam()
        { 
            // a_content uses the Text type with no size, while a_title below is limited to 150
            // characters.
            SqlParameter param = new SqlParameter("@a_content", SqlDbType.Text);
            param.SourceColumn = "a_content";
            return param;
        }
        public static SqlParameter a_sbidParam()
        { 
            SqlParameter param = new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "a_sbid";
            return param;
        }
        public static SqlParameter a_cdateParam()
        { 
            SqlParameter param = new SqlParameter("@a_cdate", SqlDbType.DateTime);
            param.SourceColumn = "a_cdate";
            return param;
        }
        #endregion
        #region 获取字段
        /// <summary>
		/// 奖励表
		/// </summary>
        public static string a_id = "a_id";
		/// <summary>
		/// Column-name strings, a_id included, matching the names used by the parameter factories
		/// above and by the SQL text below.
		/// </summary>
		public static string a_index = "a_index";
		public static string a_sort = "a_sort";
		public static string a_cid = "a_cid";
		public static string a_title = "a_title";
		public static string a_content = "a_content";
		public static string a_sbid = "a_sbid";
		public static string a_cdate = "a_cdate";

        #endregion

        #region 方法

        #region 添加函数
        /// <summary>
        /// 添加函数
        /// </summary>
        /// <returns></returns>
        public bool Add(SOLLAZO_Award_Model model, SqlTransaction tran)
        {
            // a_index is left out of the column list, so the insert never supplies it; it is read
            // back by GetDataItem and used for ordering by StudentAllAward.
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into " + TableName + "(");
            sql.Append("a_id,a_sort,a_cid,a_title,a_content,a_sbid,a_cdate");
            sql.Append(") values (");
            sql.Append("@a_id,@a_sort,@a_cid,@a_title,@a_content,@a_sbid,@a_cdate");
            sql.Append(") ");
            // The SQL binds by name, but the Value assignments below go by position, so the array
            // must stay in this order, from paras[0] for @a_id to paras[6] for @a_cdate.
            SqlParameter[] paras = new SqlParameter[]{
				 new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@a_sort", SqlDbType.Int,4), 
				 new SqlParameter("@a_cid", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@a_title", SqlDbType.NVarChar,150), 
				 new SqlParameter("@a_content", SqlDbType.Text), 
				 new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@a_cdate", SqlDbType.DateTime)
							};
            // Guid.Empty and DateTime.MinValue count as not set and are sent as DBNull, so a model
            // whose a_cid is Guid.Empty stores NULL in a_cid; a_sort, a_title and a_content are
            // sent as they are.
            paras[0].Value = model.a_id==Guid.Empty?Convert.DBNull:model.a_id;
            paras[1].Value = model.a_sort; 
            paras[2].Value = model.a_cid==Guid.Empty?Convert.DBNull:model.a_cid;
            paras[3].Value = model.a_title; 
            paras[4].Value = model.a_content; 
            paras[5].Value = model.a_sbid==Guid.Empty?Convert.DBNull:model.a_sbid;
            paras[6].Value = model.a_cdate==DateTime.MinValue?Convert.DBNull:model.a_cdate;
            int result = 0;
            // A non-null tran runs the command on the caller's transaction and connection and
            // leaves commit or rollback to the caller; null runs it alone on a new connection from
            // the connection string.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
            }
            // The affected-row count decides the result: one inserted row gives 1 and true, and
            // zero gives false.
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
            // PageInfo, inherited from SqlPagingHandler, receives the query's from clause,
            // columns, order and its reverse, where clause and parameters, returns the page for
            // pageindex and pagesize, and sets count through the out parameter.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // The sort is set only when rows came back, and it goes on DefaultView, which orders
            // views of the table without reordering dt.Rows; the order string must name columns
            // present in the returned table.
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
            // Runs the MyQuery's full SQL with its parameters in one call and no paging, so every
            // matching row is loaded.
            string strsql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strsql, query.ToParameter().ToArray());
        }
        #endregion

        #region 修改函数
        /// <summary>
        /// 修改函数
        /// </summary>
        /// <returns></returns>
        public bool Update(SOLLAZO_Award_Model model, SqlTransaction tran)
        {
            // Every column except a_id and a_index is overwritten from the model, so fields left
            // at their defaults replace stored values: a Guid.Empty a_sbid writes NULL over an
            // existing student id.
            StringBuilder sql = new StringBuilder();
            sql.Append("update " + TableName + " set ");
            sql.Append(" a_sort = @a_sort , ");
            sql.Append(" a_cid = @a_cid , ");
            sql.Append(" a_title = @a_title , ");
            sql.Append(" a_content = @a_content , ");
            sql.Append(" a_sbid = @a_sbid , ");
            sql.Append(" a_cdate = @a_cdate  ");
            // The row is chosen by a_id, and the method returns true only when at least one row
            // matched.
            sql.Append(" where a_id=@a_id  ");
            SqlParameter[] paras = new SqlParameter[]{
				 new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@a_sort", SqlDbType.Int,4), 
				 new SqlParameter("@a_cid", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@a_title", SqlDbType.NVarChar,150), 
				 new SqlParameter("@a_content", SqlDbType.Text), 
				 new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier,16), 
				 new SqlParameter("@a_cdate", SqlDbType.DateTime)
							};
            // Same mapping as Add: Guid.Empty and DateTime.MinValue are sent as DBNull.
            paras[0].Value = model.a_id==Guid.Empty?Convert.DBNull:model.a_id;
            paras[1].Value = model.a_sort; 
            paras[2].Value = model.a_cid==Guid.Empty?Convert.DBNull:model.a_cid;
            paras[3].Value = model.a_title; 
            paras[4].Value = model.a_content; 
            paras[5].Value = model.a_sbid==Guid.Empty?Convert.DBNull:model.a_sbid;
            paras[6].Value = model.a_cdate==DateTime.MinValue?Convert.DBNull:model.a_cdate;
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
        public DataRow GetDataItem(Guid a_id)
        {
            StringBuilder sql = new StringBuilder();
            // a_index is returned here even though Add and Update never write it.
            sql.Append("select a_id, a_index, a_sort, a_cid, a_title, a_content, a_sbid, a_cdate  ");
            sql.Append("  from " + TableName + " ");
            sql.Append(" where a_id=@a_id ");
            SqlParameter[] paras = new SqlParameter[]{
					new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16)			};
            // The id is sent as given, even Guid.Empty, unlike Add and Update, which turn
            // Guid.Empty into NULL.
            paras[0].Value = a_id; 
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
            // All deletes share one connection and one transaction, so either every key's delete
            // is committed together or, on any exception, none of them is.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // A key that is not a valid Guid string makes new Guid throw, and a null keys
                    // array throws on enumeration; both land in the catch and roll back deletes
                    // already done. An empty array commits nothing and returns 0.
                    foreach (string key in keys)
                    {
                        // Only deletes that removed a row are counted: keys {A, A, B} with A and B
                        // present give 2, because the second A finds no row.
                        if (DeleteItem(new Guid(key), tran))
                        {
                            result++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback is wrapped so that a failing rollback does not replace the original
                    // exception, which is then rethrown to the caller.
                    try
                    {//RollBack也可能会失败,需要捕获
                        tran.Rollback();
                    }
                    catch
                    { }
                    throw ex;//再将异常抛给外部
                }
            }
            // Reached only after a successful commit, so the count reflects committed deletes.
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
            // Deletes by a_id and reports true when at least one row was removed; a missing id
            // returns false rather than throwing.
            StringBuilder sql = new StringBuilder();
            sql.Append("delete from " + TableName + " ");
            sql.Append(" where a_id=@a_id ");
            SqlParameter[] paras = new SqlParameter[]{
					new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16)		  		};
            paras[0].Value = key;
            int result = 0;
            // With tran the delete joins the caller's transaction, which is how DeleteList groups
            // its deletes; with null it runs on its own connection.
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
        /// <summary>
        ///  删除对象
        /// </summary>
        /// <param name="key">ID</param>
        /// <returns></returns>
        public bool DeleteItem(Guid key)
        {
            // Passes a null transaction, so the delete runs by itself on a new connection.
            return DeleteItem(key, null);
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
            // column_Name fills both the column and the parameter name, so param must be named @
            // plus that column: isExist(a_title, a_titleParam(), x) builds Select count(*) From
            // SOLLAZO_Award where a_title=@a_title.
            string strsql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value is written onto the caller's parameter object, which keeps it after the
            // call.
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strsql, param));
            // Any count above zero, including several matching rows, gives true.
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

            // MyQuery.Where turns the parameter, value and operator type into the where text, and
            // the same parameter object goes with the command; all columns of every matching row
            // are returned.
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
            // Same where-building as GetWhereDataTable, but SQLServerHelper.DataRow hands back a
            // single row.
            string strsql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strsql, sqlParameter);
        }
        /// <summary>
        /// 列=值 返回记录条数
        /// </summary>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {

            // Counts matching rows under the same where-building and converts the scalar with
            // Convert.ToInt32.
            string strsql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strsql, sqlParameter));
        }

        #endregion
        #endregion

        #region 扩展方法

        #region 查询当前学生的所有奖励情况
        /// <summary>
        /// 查询当前学生的所有奖励情况
        /// </summary>
        /// <param name="sb_id">学生ID</param>
        /// <returns></returns>
        public DataTable StudentAllAward( Guid sb_id)
        {
            // The two output columns carry display aliases in place of a_content and a_cdate, so
            // callers must read them by those aliases; style 111 renders the date as yyyy/mm/dd
            // text, cut to 10 characters.
            string sql = @"select  a_content as 获奖介绍,  Convert(varchar(10),a_cdate,111) as 获奖日期  ";
            sql += "  from " + TableName + " ";
            // Rows come ordered by a_index, the column this class never writes, not by a_sort or
            // the date.
            sql += " where a_sbid=@a_sbid  Order by a_index";
            SqlParameter[] param = new SqlParameter[]{
                   new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier,16)
            };
            // The student id is sent unchanged, so Guid.Empty matches rows whose a_sbid equals the
            // empty Guid, not rows stored as NULL.
            param[0].Value = sb_id;

            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
        }
        #endregion



        #endregion
    }
}
