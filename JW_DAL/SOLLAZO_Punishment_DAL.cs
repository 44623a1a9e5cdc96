/*
 * Data access for the SOLLAZO_Punishment table: inserts, updates, single-row lookups, deletes and
 * filtered or paged queries, all run against WebConnection.ConnectionString unless a caller passes
 * a transaction. Add, Update and DeleteItem share one pattern: they build parameterised SQL, map
 * default values (Guid.Empty, DateTime.MinValue) to database NULL, and either join the caller's
 * transaction or open their own connection through SQLServerHelper. DeleteList wraps many
 * DeleteItem calls in one transaction so a batch either commits together or rolls back together.
 * The generic isExist and GetWhere* methods accept caller-chosen column names or parameters, and
 * first check them against the table's eight known columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JW_DBUtility;
using System.Text;
using JW_Model;
namespace JW_DAL
{
    public class SOLLAZO_Punishment_DAL : SqlPagingHandler
    {
        #region 表字段、参数

        /// <summary>
        /// Column-name constants; IsColumn compares against these, and each parameter factory below
        /// copies one into SourceColumn.
        /// </summary>
        public static string TableName = "SOLLAZO_Punishment";
        public static string p_id = "p_id";
        public static string p_index = "p_index";
        public static string p_sort = "p_sort";
        public static string p_cid = "p_cid";
        public static string p_title = "p_title";
        public static string p_content = "p_content";
        public static string p_sbid = "p_sbid";
        public static string p_cdate = "p_cdate";
        /// <summary>
        /// Each factory returns a new SqlParameter on every call, so callers can set Value without
        /// affecting other callers; the GetWhere* methods rely on SourceColumn being set here.
        /// </summary>
        public static SqlParameter p_idParam()
        {
            SqlParameter parm = new SqlParameter("@p_id", System.Data.SqlDbType.UniqueIdentifier, 16);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_id;
            return parm;
        }
        public static SqlParameter p_indexParam()
        {
            SqlParameter parm = new SqlParameter("@p_index", System.Data.SqlDbType.Int, 4);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_index;
            return parm;
        }
        public static SqlParameter p_sortParam()
        {
            SqlParameter parm = new SqlParameter("@p_sort", System.Data.SqlDbType.Int, 4);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_sort;
            return parm;
        }
        public static SqlParameter p_cidParam()
        {
            SqlParameter parm = new SqlParameter("@p_cid", System.Data.SqlDbType.UniqueIdentifier, 16);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_cid;
            return parm;
        }
        public static SqlParameter p_titleParam()
        {
            SqlParameter parm = new SqlParameter("@p_title", System.Data.SqlDbType.NVarChar, 150);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_title;
            return parm;
        }
        public static SqlParameter p_contentParam()
        {
            SqlParameter parm = new SqlParameter("@p_content", System.Data.SqlDbType.Text);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_content;
            return parm;
        }
        public static SqlParameter p_sbidParam()
        {
            SqlParameter parm = new SqlParameter("@p_sbid", System.Data.SqlDbType.UniqueIdentifier, 16);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_sbid;
            return parm;
        }
        public static SqlParameter p_cdateParam()
        {
            SqlParameter parm = new SqlParameter("@p_cdate", System.Data.SqlDbType.DateTime);
            parm.SourceColumn = SOLLAZO_Punishment_DAL.p_cdate;
            return parm;
        }

        /// <summary>
        /// Whitelist of the eight known columns; methods that splice a column name into SQL text
        /// call this first and throw when it returns false.
        /// </summary>
        private static bool IsColumn(string name)
        {
            return name == p_id || name == p_index || name == p_sort || name == p_cid
                || name == p_title || name == p_content || name == p_sbid || name == p_cdate;
        }

        #endregion


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_Punishment_Model model, SqlTransaction tran)
        {

            // p_index is absent from the column list, so this method never sets that column's
            // value.
            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into " + TableName + "(");
            strSql.Append("p_id,p_sort,p_cid,p_title,p_content,p_sbid,p_cdate");
            strSql.Append(") values (");
            strSql.Append("@p_id,@p_sort,@p_cid,@p_title,@p_content,@p_sbid,@p_cdate");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@p_sort", SqlDbType.Int,4),
					new SqlParameter("@p_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@p_title", SqlDbType.NVarChar,150),
					new SqlParameter("@p_content", SqlDbType.Text),
					new SqlParameter("@p_sbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@p_cdate", SqlDbType.DateTime)};
            // Default values become NULL: a model whose p_cid was never assigned (Guid.Empty)
            // stores NULL rather than an all-zero identifier, and an unset p_cdate
            // (DateTime.MinValue) also stores NULL.
            parameters[0].Value = model.p_id == Guid.Empty ? Convert.DBNull : model.p_id;
            parameters[1].Value = model.p_sort;
            parameters[2].Value = model.p_cid == Guid.Empty ? Convert.DBNull : model.p_cid;
            parameters[3].Value = model.p_title;
            parameters[4].Value = model.p_content;
            parameters[5].Value = model.p_sbid == Guid.Empty ? Convert.DBNull : model.p_sbid;
            parameters[6].Value = model.p_cdate == DateTime.MinValue ? Convert.DBNull : model.p_cdate;
            int rows = 0;
            // With a transaction the insert joins the caller's unit of work and its connection;
            // without one it runs alone on a connection opened from the configured connection
            // string.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // True when the statement reports at least one affected row; a failing insert surfaces
            // as an exception from the helper rather than as false.
            if (rows > 0)
            {
                return true;
            }
            return false;
        }
        /// <param name="pageindex">显示页码</param>
        /// <param name="pagesize">每页显示的记录数</param>
        /// <param name="count"> 输出的参数，执行完毕返回数据的条数 </param>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Paging itself is done by the inherited PageInfo; the query object supplies the FROM
            // clause, columns, forward and reverse order, WHERE clause and its parameters, and
            // count receives the total from PageInfo.
            DataTable dt = PageInfo(JW_DBUtility.WebConnection.ConnectionString
                , query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // The view is sorted only when rows came back; an empty table is returned unchanged.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        public DataTable QueryData(MyQuery query)
        {
            // The whole statement comes from the query object, and its parameters are sent with
            // it.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(JW_Model.SOLLAZO_Punishment_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + TableName + " set ");
            strSql.Append(" p_sort = @p_sort , ");
            strSql.Append(" p_cid = @p_cid , ");
            strSql.Append(" p_title = @p_title , ");
            strSql.Append(" p_content = @p_content , ");
            strSql.Append(" p_sbid = @p_sbid , ");
            strSql.Append(" p_cdate = @p_cdate  ");
            // Every column except p_id and p_index is overwritten, so fields left at their
            // defaults in the model become NULL (for GUIDs and the date) rather than keeping their
            // stored values.
            strSql.Append(" where p_id=@p_id  ");


            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@p_sort", SqlDbType.Int,4),
					new SqlParameter("@p_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@p_title", SqlDbType.NVarChar,150),
					new SqlParameter("@p_content", SqlDbType.Text),
					new SqlParameter("@p_sbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@p_cdate", SqlDbType.DateTime)};
            // If p_id is Guid.Empty it is sent as NULL; under default ANSI null comparison "p_id =
            // NULL" matches no row, so the method returns false.
            parameters[0].Value = model.p_id == Guid.Empty ? Convert.DBNull : model.p_id;
            parameters[1].Value = model.p_sort;
            parameters[2].Value = model.p_cid == Guid.Empty ? Convert.DBNull : model.p_cid;
            parameters[3].Value = model.p_title;
            parameters[4].Value = model.p_content;
            parameters[5].Value = model.p_sbid == Guid.Empty ? Convert.DBNull : model.p_sbid;
            parameters[6].Value = model.p_cdate == DateTime.MinValue ? Convert.DBNull : model.p_cdate;

            int rows = 0;

            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // False means no row had the given p_id.
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public System.Data.DataRow GetDataItem(Guid p_id)
        {

            StringBuilder strSql = new StringBuilder();
            // Reads one row by primary key, returning whatever SQLServerHelper.DataRow returns
            // when the key is absent.
            strSql.Append("select p_id, p_index, p_sort, p_cid, p_title, p_content, p_sbid, p_cdate  ");
            strSql.Append("  from " + TableName + " ");
            strSql.Append(" where p_id=@p_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = p_id;

            return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only keys whose delete removed a row, so a repeated key counts once, since
            // its second delete finds nothing.
            int result = 0;
            using (SqlConnection conn = new SqlConnection(JW_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction spans the whole batch; each DeleteItem call receives it so all
                // deletes commit or roll back together.
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    // A null array makes this loop throw inside the try; an empty array commits an
                    // empty transaction and returns 0.
                    foreach (string key in keys)
                    {
                        // new Guid(key) throws on a string that is not a valid GUID, which sends
                        // control to the catch and undoes deletes already made in this batch.
                        if (DeleteItem(new Guid(key), trans))
                        {
                            result++;
                        }
                    }
                    trans.Commit();
                }
                catch (Exception exp)
                {
                    // Rollback errors are swallowed so the exception from the failed delete is the
                    // one rethrown to the caller.
                    try
                    {
                        trans.Rollback();
                    }
                    catch { }
                    throw exp;
                }
            }
            return result;
        }
        /// <summary>
        /// 执行删除动作
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Deletes at most the row with this primary key; with a null transaction it runs on
            // its own connection.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where p_id=@p_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Convenience overload: deletes outside any transaction.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return this.DeleteItem(key, null);
        }

        /// <summary>
        /// 判断是否存在,
        /// 此函数目前只适应唯一主键
        /// </summary>
        /// <param name="param">请传入参数类型以减少误差</param>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name is spliced into the SQL text below, so only the eight known column names
            // are accepted.
            if (!IsColumn(column_Name))
            {
                throw new ArgumentException("column_Name");
            }
            // The placeholder is built as "@" plus the column name, so param must be named to
            // match, as the p_xxxParam factories do; for example isExist("p_title",
            // p_titleParam(), "x") queries "where p_title=@p_title".
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value is assigned onto the caller's parameter object, so that object holds this
            // value after the call.
            param.Value = value;
            Int32 returnValue = Convert.ToInt32(JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, param));
            if (returnValue > 0) return true;
            return false;
        }
        /// <summary>
        /// 根据SQLpARAMETER取DATATABLE
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            // The check reads SourceColumn, so a parameter built by hand without SourceColumn set
            // is rejected; parameters from the factories above pass.
            if (!IsColumn(sqlParameter.SourceColumn))
            {
                throw new ArgumentException("sqlParameter");
            }
            // MyQuery.Where builds the condition text from the parameter, value and operator; the
            // same parameter object is then the only one sent with the query.
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return JW_DBUtility.SQLServerHelper.DataTable(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }
        /// <summary>
        /// 根据SQLpARAMETER取DATAROW
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            // Same validation and condition building as GetWhereDataTable, but only a single row
            // is returned through SQLServerHelper.DataRow.
            if (!IsColumn(sqlParameter.SourceColumn))
            {
                throw new ArgumentException("sqlParameter");
            }
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }

        /// <summary>
        /// 根据SQLpARAMETER取记录条数
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            // Same condition as GetWhereDataTable; the scalar count is converted to int.
            if (!IsColumn(sqlParameter.SourceColumn))
            {
                throw new ArgumentException("sqlParameter");
            }
            string strSql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
        }

        #region 扩展部分
        /// <summary>
        /// Lists one student's punishments: p_sbid filters the rows, the content and date columns
        /// get display aliases, and rows are ordered by p_index.
        /// </summary>
        public DataTable StudentAllPunishment(Guid sb_id)
        {

            StringBuilder strSql = new StringBuilder();
            // SQL Server conversion style 111 renders the date as yyyy/mm/dd, truncated to ten
            // characters, so the time of day is dropped.
            strSql.Append("select p_content as 处分内容,  Convert(varchar(10),p_cdate,111) as 惩处日期    ");
            strSql.Append("  from " + TableName + " ");
            strSql.Append(" where p_sbid=@p_sbid  Order by p_index");

            SqlParameter[] parameters = {
					new SqlParameter("@p_sbid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = sb_id;

            return JW_DBUtility.SQLServerHelper.DataTable(JW_DBUtility.WebConnection.ConnectionString
                , CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion


    }
}
