/*
 * Reads and writes rows of the SOLLAZO_SchoolYear table, each holding a name, a sort number and a
 * creation date keyed by sy_id. Add, Update and DeleteItem run inside a caller's transaction when
 * one is given, and otherwise on a connection from WebConnection.ConnectionString. Each reports
 * success when at least one row is affected. DeleteList drives DeleteItem through one transaction
 * that is committed only after every key has been processed. GetMaxSort returns the largest sort
 * number, or 0 when no row holds one.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using JW_DBUtility;
using JW_Model;//Please add references
namespace JW_DAL
{
    /// <summary>
    /// 数据访问类:SOLLAZO_SchoolYear
    /// </summary>
    public class SOLLAZO_SchoolYear_DAL :SqlPagingHandler
    {
        public static string TableName = "SOLLAZO_SchoolYear";   
        
        /// <summary>
        /// Column names as strings, matching the names the factories below use as SourceColumn and,
        /// after the "@", as parameter names.
        /// </summary>
        public static string sy_id = "sy_id";  public static string sy_index = "sy_index";  public static string sy_name = "sy_name";  public static string sy_sort = "sy_sort";  public static string sy_cdate = "sy_cdate";
        /// <summary>
        /// Each call returns a new typed parameter with SourceColumn set; isExist and the GetWhere
        /// methods expect parameters named this way.
        /// </summary>
        public static SqlParameter sy_idParam()
        {
            SqlParameter param = new SqlParameter("@sy_id", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "sy_id";
            return param;
        }
        public static SqlParameter sy_indexParam()
        {
            SqlParameter param = new SqlParameter("@sy_index", SqlDbType.Int,4);
            param.SourceColumn = "sy_index";
            return param;
        }
        public static SqlParameter sy_nameParam()
        {
            SqlParameter param = new SqlParameter("@sy_name", SqlDbType.NVarChar,50);
            param.SourceColumn = "sy_name";
            return param;
        }
        public static SqlParameter sy_sortParam()
        {
            SqlParameter param = new SqlParameter("@sy_sort", SqlDbType.Int,4);
            param.SourceColumn = "sy_sort";
            return param;
        }
        public static SqlParameter sy_cdateParam()
        {
            SqlParameter param = new SqlParameter("@sy_cdate", SqlDbType.DateTime);
            param.SourceColumn = "sy_cdate";
            return param;
        }
        #region - 增加 -
        /// <summary>
        /// Inserts sy_id, sy_name, sy_sort and sy_cdate; sy_index gets no parameter. An sy_id of
        /// Guid.Empty and an sy_cdate of DateTime.MinValue are stored as NULL, while sy_name and
        /// sy_sort are passed as they are.
        /// </summary>
        public bool Add(SOLLAZO_SchoolYear_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("insert into {0}(",TableName));
            sql.Append("sy_id,sy_name,sy_sort,sy_cdate");
            sql.Append(") values (");
            sql.Append("@sy_id,@sy_name,@sy_sort,@sy_cdate");
            sql.Append(") ");
            
            SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@sy_id", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@sy_name", SqlDbType.NVarChar,50),
                new SqlParameter("@sy_sort", SqlDbType.Int,4),
                new SqlParameter("@sy_cdate", SqlDbType.DateTime)
            };
            paras[0].Value = model.sy_id == Guid.Empty ? Convert.DBNull : (object)model.sy_id; 
		    paras[1].Value = model.sy_name; 
		    paras[2].Value = model.sy_sort; 
		    paras[3].Value = model.sy_cdate == DateTime.MinValue ? Convert.DBNull : (object)model.sy_cdate;
            int rows;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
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
        #endregion
        #region - 翻页 -      
        /// <summary>
        /// Passes query's FROM, columns, order, reverse order, WHERE and parameters to the base
        /// class's PageInfo, which fills count. For a non-empty page, the order is set on
        /// DefaultView.Sort, which sorts only the default view.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize,
                query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        #endregion
        #region - 数据帮助类 -
        
        public DataTable QueryData(MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion
        #region - 修改 -
        
        /// <summary>
        /// Updates sy_name, sy_sort and sy_cdate on the row whose sy_id matches; the key itself is
        /// never changed. An empty sy_id becomes NULL, which matches no row, so the method returns
        /// false.
        /// </summary>
        public bool Update(SOLLAZO_SchoolYear_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} set ",TableName));
            
            sql.Append(" sy_name = @sy_name , ");    
            sql.Append(" sy_sort = @sy_sort , ");    
            sql.Append(" sy_cdate = @sy_cdate  ");            
            sql.Append(" where sy_id=@sy_id  ");
            
		    SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@sy_id", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@sy_name", SqlDbType.NVarChar,50),
                new SqlParameter("@sy_sort", SqlDbType.Int,4),
                new SqlParameter("@sy_cdate", SqlDbType.DateTime)
            };
            paras[0].Value = model.sy_id == Guid.Empty ? Convert.DBNull : (object)model.sy_id; 
		    paras[1].Value = model.sy_name; 
		    paras[2].Value = model.sy_sort; 
		    paras[3].Value = model.sy_cdate == DateTime.MinValue ? Convert.DBNull : (object)model.sy_cdate; 
		    
            int rows;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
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
        #endregion
        #region - 取得数据 -
        /// <summary>
        /// 根据关键字取得数据项
        /// </summary>
        public DataRow GetDataItem(Guid sy_id)
        {
            // Selects every column, including sy_index, which Add and Update never set.
            StringBuilder sql = new StringBuilder();
            sql.Append("select sy_id, sy_index, sy_name, sy_sort, sy_cdate  ");
            sql.Append(string.Format("  from {0} ",TableName));
            sql.Append(" where sy_id=@sy_id ");
            SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@sy_id", SqlDbType.UniqueIdentifier,16)			};
			paras[0].Value = sy_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql.ToString(),
			   paras);
        }

        #endregion
       #region - 删除数据 -
        /// <summary>
        /// Deletes each key inside one transaction on its own connection and returns the number of
        /// rows removed. A key that is not a GUID string throws a FormatException from new
        /// Guid(key); that error rolls back the earlier deletes and is rethrown. Unknown or
        /// repeated keys add nothing to the count, so {A, B, A} with A and B present returns 2.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int rows = 0;
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                System.Data.SqlClient.SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), tran))
                        {
                            rows++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback failures are ignored so that the first exception is the one that
                    // propagates.
                    try { tran.Rollback(); }
                    catch { }
                    throw ex;
                }
            }
            return rows;
        }
        #region -- 删除数据 --
        /// <summary>
        /// Removes the row whose sy_id equals key, inside tran when it is not null. Returns true
        /// only when a row was removed.
        /// </summary>
        public bool DeleteItem(Guid key, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("delete from {0} ",TableName));
            sql.Append(" where sy_id=@sy_id ");
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@sy_id", SqlDbType.UniqueIdentifier,16)
			};
			
			paras[0].Value = key;
			
            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql.ToString(), paras);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql.ToString(), paras);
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
        /// Runs the delete on its own connection, with no transaction.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        #endregion
        #region 按条件查询
        #region - 判断是否存在 -
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int rows = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (rows > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region - 根据条件取得数据集 -
        
        /// <summary>
        /// The WHERE text comes from MyQuery.Where for the parameter, value and operator, and the
        /// same parameter object is handed to the command. Returns all columns of the matching
        /// rows.
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        #endregion
        #region - 根据条件取得单行数据 -
        
        /// <summary>
        /// Uses the same filter as GetWhereDataTable but returns one DataRow.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        #endregion
        #region - 获得指定条数 -
        /// <summary>
        /// Uses the same filter and returns the matching row count as an int.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }
        #endregion
        #region - 获取学年的最大顺序编号 -
        
        /// <summary>
        /// Returns MAX(sy_sort) over the table; for sort numbers 1, 2 and 5 it returns 5. When the
        /// table is empty, MAX gives NULL, so the DBNull check returns 0; a null helper result also
        /// returns 0.
        /// </summary>
        public int GetMaxSort()
        {
            string sql = string.Format("Select Max(sy_sort) From {0} ", TableName);
            object objvalue = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql);
            if (objvalue != null && objvalue != Convert.DBNull)
            {
                return Convert.ToInt32(objvalue);
            }
            return 0;
        }
        #endregion
        #endregion
        #endregion
    }
}
