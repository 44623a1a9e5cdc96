/*
 * Reads and writes rows of the SOLLAZO_Result table on SQL Server. Each row links a student
 * (r_sbid), a class subject (r_ctid) and a test item (r_tiid) to a score. Insert, update and
 * single-row deletes run inside a caller's SqlTransaction when one is given, and otherwise on a
 * connection from WebConnection.ConnectionString. Each reports success when at least one row is
 * affected. DeleteList drives DeleteItem through one transaction that is committed only after
 * every key has been processed. StudentAllResult joins one student's scores to the names of their
 * year, term, class, grade, subject and test item.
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
    /// 数据访问类:SOLLAZO_Result
    /// </summary>
    public class SOLLAZO_Result_DAL :SqlPagingHandler
    {
        public static string TableName = "SOLLAZO_Result";   
        
        /// <summary>
        /// Column names as strings, matching the names the ...Param factories below use as
        /// SourceColumn and, after the "@", as parameter names.
        /// </summary>
        public static string r_id = "r_id";  public static string r_sbid = "r_sbid";  public static string r_ctid = "r_ctid";  public static string r_tiid = "r_tiid";  public static string r_index = "r_index";  public static string r_score = "r_score";  public static string r_udate = "r_udate";
        /// <summary>
        /// Each call returns a new typed parameter, so a caller can set its Value without touching
        /// anyone else's. isExistScore fills three of these, and they suit isExist and the GetWhere
        /// methods, whose SQL names the parameter after its column.
        /// </summary>
        public static SqlParameter r_idParam()
        {
            SqlParameter param = new SqlParameter("@r_id", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "r_id";
            return param;
        }
        public static SqlParameter r_sbidParam()
        {
            SqlParameter param = new SqlParameter("@r_sbid", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "r_sbid";
            return param;
        }
        public static SqlParameter r_ctidParam()
        {
            SqlParameter param = new SqlParameter("@r_ctid", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "r_ctid";
            return param;
        }
        public static SqlParameter r_tiidParam()
        {
            SqlParameter param = new SqlParameter("@r_tiid", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "r_tiid";
            return param;
        }
        public static SqlParameter r_indexParam()
        {
            SqlParameter param = new SqlParameter("@r_index", SqlDbType.Int,4);
            param.SourceColumn = "r_index";
            return param;
        }
        public static SqlParameter r_scoreParam()
        {
            SqlParameter param = new SqlParameter("@r_score", SqlDbType.Decimal,9);
            param.SourceColumn = "r_score";
            return param;
        }
        public static SqlParameter r_udateParam()
        {
            SqlParameter param = new SqlParameter("@r_udate", SqlDbType.DateTime);
            param.SourceColumn = "r_udate";
            return param;
        }
        #region - 增加 -
        /// <summary>
        /// Inserts one row built from the model, inside tran when it is not null. r_index is not in
        /// the column list and gets no parameter, so it is never written here.
        /// </summary>
        public bool Add(SOLLAZO_Result_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("insert into {0}(",TableName));
            sql.Append("r_id,r_sbid,r_ctid,r_tiid,r_score,r_udate");
            sql.Append(") values (");
            sql.Append("@r_id,@r_sbid,@r_ctid,@r_tiid,@r_score,@r_udate");
            sql.Append(") ");
            
            SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@r_id", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_sbid", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_ctid", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_tiid", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_score", SqlDbType.Decimal,9),
                new SqlParameter("@r_udate", SqlDbType.DateTime)
            };
            // Unset values become SQL NULL: Guid.Empty for the ids, a null r_score and
            // DateTime.MinValue for r_udate. For example, a model whose r_tiid is still Guid.Empty
            // stores NULL in r_tiid, and StudentAllResult's inner join on r_tiid then leaves that
            // row out.
            paras[0].Value = model.r_id == Guid.Empty ? Convert.DBNull : (object)model.r_id; 
		    paras[1].Value = model.r_sbid == Guid.Empty ? Convert.DBNull : (object)model.r_sbid; 
		    paras[2].Value = model.r_ctid == Guid.Empty ? Convert.DBNull : (object)model.r_ctid; 
		    paras[3].Value = model.r_tiid == Guid.Empty ? Convert.DBNull : (object)model.r_tiid; 
		    paras[4].Value = !model.r_score.HasValue ? Convert.DBNull :  (object)model.r_score; 
		    paras[5].Value = model.r_udate == DateTime.MinValue ? Convert.DBNull : (object)model.r_udate;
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
        /// Hands the FROM, columns, order, reverse order, WHERE and parameters of query to the base
        /// class's PageInfo, which fills count. When rows come back, the order is set on
        /// DefaultView.Sort, so only the default view is sorted; dt.Rows keeps the order PageInfo
        /// returned.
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
        
        /// <summary>
        /// Runs the complete SQL from query.ToSql() with query's parameters, with no paging or
        /// count.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion
        #region - 修改 -
        
        /// <summary>
        /// Updates every column except r_id and r_index on the row whose r_id matches; r_id appears
        /// only in the WHERE clause, so the key never changes here. The NULL mapping from Add also
        /// applies, so an unset r_score clears the stored score. An empty r_id becomes NULL, which
        /// matches no row, so the method returns false.
        /// </summary>
        public bool Update(SOLLAZO_Result_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} set ",TableName));
            
            sql.Append(" r_sbid = @r_sbid , ");    
            sql.Append(" r_ctid = @r_ctid , ");    
            sql.Append(" r_tiid = @r_tiid , ");    
            sql.Append(" r_score = @r_score , ");    
            sql.Append(" r_udate = @r_udate  ");            
            sql.Append(" where r_id=@r_id  ");
            
		    SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@r_id", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_sbid", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_ctid", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_tiid", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@r_score", SqlDbType.Decimal,9),
                new SqlParameter("@r_udate", SqlDbType.DateTime)
            };
            paras[0].Value = model.r_id == Guid.Empty ? Convert.DBNull : (object)model.r_id; 
		    paras[1].Value = model.r_sbid == Guid.Empty ? Convert.DBNull : (object)model.r_sbid; 
		    paras[2].Value = model.r_ctid == Guid.Empty ? Convert.DBNull : (object)model.r_ctid; 
		    paras[3].Value = model.r_tiid == Guid.Empty ? Convert.DBNull : (object)model.r_tiid; 
		    paras[4].Value = !model.r_score.HasValue ? Convert.DBNull : (object)model.r_score; 
		    paras[5].Value = model.r_udate == DateTime.MinValue ? Convert.DBNull : (object)model.r_udate; 
		    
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
        public DataRow GetDataItem(Guid r_id)
        {
            // Selects all seven columns, including r_index, which Add and Update never set.
            StringBuilder sql = new StringBuilder();
            sql.Append("select r_id, r_sbid, r_ctid, r_tiid, r_index, r_score, r_udate  ");
            sql.Append(string.Format("  from {0} ",TableName));
            sql.Append(" where r_id=@r_id ");
            SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@r_id", SqlDbType.UniqueIdentifier,16)			};
			paras[0].Value = r_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql.ToString(),
			   paras);
        }

        #endregion
       #region - 删除数据 -
        /// <summary>
        /// Deletes every key in one transaction on a new connection and returns how many deletes
        /// removed a row. A key that is not a GUID string throws a FormatException from new
        /// Guid(key); that error, or any database error, rolls back the earlier deletes and is
        /// rethrown. Repeated or unknown keys remove nothing and are not counted, so {A, A, B} with
        /// A and B present returns 2. An empty array returns 0.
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
                    // The commit comes after the loop, so no delete becomes visible until every
                    // key has succeeded.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback failures are ignored so that the original exception is the one
                    // rethrown.
                    try { tran.Rollback(); }
                    catch { }
                    throw ex;
                }
            }
            return rows;
        }
        #region -- 删除数据 --
        /// <summary>
        /// Removes the row whose r_id equals key, inside tran when it is given. Returns false when
        /// no row matched.
        /// </summary>
        public bool DeleteItem(Guid key, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("delete from {0} ",TableName));
            sql.Append(" where r_id=@r_id ");
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@r_id", SqlDbType.UniqueIdentifier,16)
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
        /// Builds the WHERE text with MyQuery.Where from the parameter, value and operator, and
        /// passes the same parameter object to the command. Returns all columns of the matching
        /// rows.
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        #endregion
        #region - 根据条件取得单行数据 -
        
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        #endregion
        #region - 获得指定条数 -
        /// <summary>
        /// Uses the same filter as GetWhereDataTable and returns the COUNT(*) of matching rows as
        /// an int.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }
        #endregion
        #region - 判断成绩表是否存在某个记录 -
        
        /// <summary>
        /// Checks whether a score row exists for this student, class subject and test item. The
        /// SELECT yields a row holding 1 only when EXISTS is true, and no row otherwise; the method
        /// returns false only when the scalar result is null. When tran is given, the check runs
        /// inside that transaction and sees its uncommitted writes.
        /// </summary>
        public bool isExistScore(Guid Class_Student, Guid Class_Subject, Guid TestItem, System.Data.SqlClient.SqlTransaction tran)
        {
            string sql = string.Format("Select 1 where Exists(Select * From {0} where r_sbid=@r_sbid AND r_ctid=@r_ctid AND r_tiid=@r_tiid) ", TableName);
            SqlParameter par_sbid = r_sbidParam();
            par_sbid.Value = Class_Student;
            SqlParameter par_ctid = r_ctidParam();
            par_ctid.Value = Class_Subject;
            SqlParameter par_tiid = r_tiidParam();
            par_tiid.Value = TestItem;
            object objvalue = null;
            if (tran == null)
            {
                objvalue =
                SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, par_sbid, par_ctid, par_tiid);
            }
            else
            {
                objvalue =
                SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, par_sbid, par_ctid, par_tiid);
            }
            if (objvalue == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns one student's scores with their school year, term, class, grade, subject and
        /// test item names, under display-heading aliases, with the score converted to FLOAT. Every
        /// join is inner, so a result whose chain lacks any of these links, or holds NULL in a join
        /// column, is dropped. Rows are ordered by the sort columns of year, term, grade, class and
        /// test item, in that order.
        /// </summary>
        public DataTable StudentAllResult(Guid sb_id)
        {
            string sql = @"Select sy_name as 学年,t_name as 学期,c_name as 班级,g_name as 年级段,s_name as 课程, ti_name as 考试类型, sb_name as 学生姓名,CONVERT(FLOAT,r_score) as 分数 from (((((((SOLLAZO_StudentBasic as sb inner join 
                            SOLLAZO_Result as rt  on sb.sb_id  = rt.r_sbid)
                            inner join SOLLAZO_Class_Subject as cs on rt.r_ctid = cs.ct_id)
                            inner join SOLLAZO_Class as c on cs.ct_cid = c.c_id)
                            inner join SOLLAZO_Term as t on c.c_tid = t.t_id)
                            inner join SOLLAZO_SchoolYear as sy on t.t_syid = sy.sy_id)
                            inner join SOLLAZO_Grade as g on c.c_grade = g.g_id)
                            inner join SOLLAZO_Subject as st on st.s_id = cs.ct_sid)
                            inner join SOLLAZO_TestItem as ti on rt.r_tiid = ti.ti_id
                            
                            where sb_id = @sb_id
                            order by sy_sort,t_sort,g_sort,c_sort,ti_sort";
            SqlParameter[] param = {
                                       new SqlParameter("@sb_id",SqlDbType.UniqueIdentifier,16)
                                   };
            param[0].Value = sb_id;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
        }
        #endregion
        #endregion
        #endregion
    }
}
