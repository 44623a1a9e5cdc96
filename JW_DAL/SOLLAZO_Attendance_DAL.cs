/*
 * Reads and writes attendance records in SOLLAZO_Attendance; each record ties a class (a_cid), an
 * attendance type (a_atid) and a student (a_sbid) to a note and a date. Insert, update, delete,
 * existence, count and paged reads follow one pattern. Writes accept an optional SqlTransaction
 * and otherwise open their own connection via WebConnection.ConnectionString. DeleteList wraps its
 * per-key DeleteItem calls in one transaction. StudentAllAttendance joins the record to the
 * student, type, class, grade, term and school-year tables to list one student's attendance
 * history.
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
    /// Derives from SqlPagingHandler for the PageInfo call in PageingQuery.
    /// </summary>
    public class SOLLAZO_Attendance_DAL:SqlPagingHandler
    {    
        /// <summary>
        /// Every statement here except StudentAllAttendance is built on this name; that query names
        /// its tables literally.
        /// </summary>
        public static string TableName="SOLLAZO_Attendance";
        #region 表字段名称
        /// <summary>
        /// Column-name constants; GetDataItem selects a_index, but no method writes it.
        /// </summary>
        public static string a_id="a_id"; 
        public static string a_index="a_index"; 
        public static string a_sort="a_sort"; 
        public static string a_cid="a_cid"; 
        public static string a_atid="a_atid"; 
        public static string a_sbid="a_sbid"; 
        public static string a_note="a_note"; 
        public static string a_date="a_date"; 
        #endregion

        #region 字段SqlParameter声明
        /// <summary>
        /// 考勤id SqlParameter
        /// </summary>
        public static SqlParameter a_idParam()
        {
            // Returns a new instance on every call with SourceColumn set; callers such as isExist
            // then set its Value.
            SqlParameter param = new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "a_id";
            return param;
        }

        /// <summary>
        /// 自增编号 SqlParameter
        /// </summary>
        public static SqlParameter a_indexParam()
        {
            SqlParameter param = new SqlParameter("@a_index", SqlDbType.Int,4);
            param.SourceColumn = "a_index";
            return param;
        }

        /// <summary>
        /// 排序 SqlParameter
        /// </summary>
        public static SqlParameter a_sortParam()
        {
            SqlParameter param = new SqlParameter("@a_sort", SqlDbType.Int,4);
            param.SourceColumn = "a_sort";
            return param;
        }

        /// <summary>
        /// 行政班 SqlParameter
        /// </summary>
        public static SqlParameter a_cidParam()
        {
            // a_cid, a_atid and a_sbid are GUID references, sent as 16-byte UniqueIdentifier
            // parameters.
            SqlParameter param = new SqlParameter("@a_cid", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "a_cid";
            return param;
        }

        /// <summary>
        /// 考勤类型 SqlParameter
        /// </summary>
        public static SqlParameter a_atidParam()
        {
            SqlParameter param = new SqlParameter("@a_atid", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "a_atid";
            return param;
        }

        /// <summary>
        /// 学生学号 SqlParameter
        /// </summary>
        public static SqlParameter a_sbidParam()
        {
            SqlParameter param = new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "a_sbid";
            return param;
        }

        /// <summary>
        /// 考勤备注 SqlParameter
        /// </summary>
        public static SqlParameter a_noteParam()
        {
            // Sized to 500 characters, the same length Add and Update declare for the note.
            SqlParameter param = new SqlParameter("@a_note", SqlDbType.NVarChar,500);
            param.SourceColumn = "a_note";
            return param;
        }

        /// <summary>
        /// 考勤日期 SqlParameter
        /// </summary>
        public static SqlParameter a_dateParam()
        {
            SqlParameter param = new SqlParameter("@a_date", SqlDbType.DateTime);
            param.SourceColumn = "a_date";
            return param;
        }

        #endregion
   
        /// <summary>
        ///增加记录
        /// </summary>
        public bool Add(SOLLAZO_Attendance_Model model, SqlTransaction tran)
        {
            StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("insert into {0}(",TableName));
			// Seven of the eight columns; the insert never supplies a_index.
			strSql.Append("a_id,a_sort,a_cid,a_atid,a_sbid,a_note,a_date");
			strSql.Append(") values (");
            strSql.Append("@a_id,@a_sort,@a_cid,@a_atid,@a_sbid,@a_note,@a_date");
			strSql.Append(") ");
			
			SqlParameter[] parameters = {
    			              new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16),
                              new SqlParameter("@a_sort", SqlDbType.Int,4),
                              new SqlParameter("@a_cid", SqlDbType.UniqueIdentifier,16),
                              new SqlParameter("@a_atid", SqlDbType.UniqueIdentifier,16),
                              new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier,16),
                              new SqlParameter("@a_note", SqlDbType.NVarChar,500),
                               new SqlParameter("@a_date", SqlDbType.DateTime)};
						    // Guid.Empty in the id or any of the three references is sent as
						    // DBNull. A record stored with a NULL class, type or student drops out
						    // of StudentAllAttendance, whose inner joins need all three links.
						    parameters[0].Value = (model.a_id==Guid.Empty)?Convert.DBNull:model.a_id;
                         parameters[1].Value = model.a_sort;
                         parameters[2].Value = (model.a_cid==Guid.Empty)?Convert.DBNull:model.a_cid;
                         parameters[3].Value = (model.a_atid==Guid.Empty)?Convert.DBNull:model.a_atid;
                         parameters[4].Value = (model.a_sbid==Guid.Empty)?Convert.DBNull:model.a_sbid;
                         // The note goes through unchanged; only the GUIDs and the date have an
                         // unset-to-NULL mapping.
                         parameters[5].Value = model.a_note;
                         // DateTime.MinValue means no date and becomes NULL; SQL Server datetime
                         // cannot hold year 1.
                         parameters[6].Value = (model.a_date==DateTime.MinValue)?Convert.DBNull:model.a_date;
            int result=0;
            // A supplied transaction is used and left for the caller to finish; with none, the
            // insert runs alone.
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            if (result > 0)
                return true;
            return false;
        }

       /// <summary>
       /// Hands the whole paged read to the inherited PageInfo with every piece taken from query;
       /// count is filled by PageInfo.
       /// </summary>
       public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
           
            DataTable dt = this.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // Only the table's DefaultView is sorted by query.ToOrder(); dt.Rows stay in the order
            // PageInfo produced.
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
            // Runs the SQL built by query.ToSql() with query's parameters; TableName plays no
            // part.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public bool Update(SOLLAZO_Attendance_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
           
   				 // Every column except a_id and a_index is overwritten, so model fields left at
   				 // Guid.Empty or DateTime.MinValue replace stored values with NULL.
   				 strSql.Append(" a_sort = @a_sort , ");
   				 strSql.Append(" a_cid = @a_cid , ");
   				 strSql.Append(" a_atid = @a_atid , ");
   				 strSql.Append(" a_sbid = @a_sbid , ");
   				 strSql.Append(" a_note = @a_note , ");
   				 strSql.Append(" a_date = @a_date  ");
   			    strSql.Append(" where a_id=@a_id  ");
						
			SqlParameter[] parameters = {
                        new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@a_sort", SqlDbType.Int,4),
                        new SqlParameter("@a_cid", SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@a_atid", SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@a_sbid", SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@a_note", SqlDbType.NVarChar,500),
                        new SqlParameter("@a_date", SqlDbType.DateTime)};
						// With an empty a_id the where clause compares against NULL, matches no
						// row under default null handling, and Update returns false.
						parameters[0].Value = (model.a_id==Guid.Empty)?Convert.DBNull:model.a_id;
                        parameters[1].Value = model.a_sort;
                        parameters[2].Value = (model.a_cid==Guid.Empty)?Convert.DBNull:model.a_cid;
                        parameters[3].Value = (model.a_atid==Guid.Empty)?Convert.DBNull:model.a_atid;
                        parameters[4].Value = (model.a_sbid==Guid.Empty)?Convert.DBNull:model.a_sbid;
                        parameters[5].Value = model.a_note;
                        parameters[6].Value = (model.a_date==DateTime.MinValue)?Convert.DBNull:model.a_date;
			int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            // False means the helper reported no affected row, for example for an id that no
            // longer exists.
            if (result > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Reads one record by a_id, listing all eight columns explicitly.
        /// </summary>
        public DataRow GetDataItem(Guid a_id)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select a_id, a_index, a_sort, a_cid, a_atid, a_sbid, a_note, a_date  ");
            strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where a_id=@a_id ");
			SqlParameter[] parms = new SqlParameter[]{				
						new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16)
			};
			parms[0].Value = a_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parms);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts the keys whose delete removed a row; keys matching nothing are skipped, so a
            // result below keys.Length still commits.
            int result = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction for the whole batch: either all deletes commit or an exception
                // rolls every one back.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {

                        // A key that is not a valid GUID string makes new Guid throw, which aborts
                        // the batch.
                        if (DeleteItem(new Guid(key), tran))
                            result++;
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failure inside Rollback is swallowed so that the exception from the delete
                    // loop is the one rethrown.
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    throw ex;
                }
            }
            // Reached only after a commit.
            return result;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Removes the rows whose a_id equals key; with tran null it uses its own connection.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
            strSql.Append(" where a_id=@a_id ");
            SqlParameter[] parameters = {
											new SqlParameter("@a_id", SqlDbType.UniqueIdentifier,16)};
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
            // Overload that runs outside any transaction.
            return DeleteItem(key, null);
        }
        /// <summary>
        /// 是否存在记录
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The same text serves as column and parameter name, so param has to be named
            // @column_Name, for example "a_sbid" with a_sbidParam(); its Value is replaced by
            // value.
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
            // MyQuery.Where turns the parameter, value and operator into the condition text, and
            // the same parameter is passed with the command; all columns come back.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            // Uses the same condition but returns a single row through SQLServerHelper.DataRow.
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            // Uses the same condition and returns the matching count as an int.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }

        /// <summary>
        /// 根据学生学号检索学生缺勤（请假卡）情况
        /// </summary>
        public DataTable StudentAllAttendance(Guid sb_id)
        {
            // Inner joins attendance to student, type and class, then to grade via c_grade, term
            // via c_tid and school year via t_syid, so a record missing any link is left out.
            // Columns come back under display captions. Rows are ordered by school-year, term,
            // grade and class sort values, so all rows with the lowest sy_sort come first.
            string sql = "Select sy_name as 学年, t_name as 学期, g_name as 年级,c_name as 班级, sb_name as 姓名,at_name as 考勤 from \r\n\r\n                            (((((SOLLAZO_Attendance as ae\r\n\r\n                            inner join SOLLAZO_StudentBasic as sb\r\n\r\n                            on ae.a_sbid = sb.sb_id)\r\n\r\n                            inner join SOLLAZO_AttendanceType as aet on ae.a_atid = aet.at_id)\r\n\r\n                            inner join SOLLAZO_Class as c on ae.a_cid = c.c_id)\r\n\r\n                            inner join SOLLAZO_Grade as g on c.c_grade = g.g_id)\r\n\r\n                            inner join SOLLAZO_Term as t on c.c_tid = t.t_id)\r\n\r\n                            inner join SOLLAZO_SchoolYear as sy on t.t_syid = sy.sy_id\r\n\r\n                            where sb_id=@sb_id \r\n                            \r\n                            Order by sy_sort,t_sort,g_sort,c.c_sort";
            SqlParameter[] parms = new SqlParameter[]{				
						new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier,16)
			};
			// Matched against sb.sb_id, which the first join equates with the record's a_sbid.
			parms[0].Value = sb_id;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql,parms);
        }
    }
}
