/*
 * Reads and writes rows of the SOLLAZO_Class_Student table, which links a class key (cs_cid) to a
 * student key (cs_sbid), through parameterised SQL run by SQLServerHelper. The static column-name
 * fields and parameter factories at the top feed isExist, the GetWhere methods and
 * GetClassStudent. Add, Update, DeleteItem and isExistStudent take an optional SqlTransaction:
 * given one, they run on its connection, and given null, they run on
 * WebConnection.ConnectionString. DeleteList is the only method that opens its own transaction,
 * and it threads it through DeleteItem. Paging is delegated to the inherited PageInfo, driven by a
 * MyQuery.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using JW_DBUtility;
using JW_Common;
using JW_Model;

namespace JW_DAL
{
    public class SOLLAZO_Class_Student_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Column and table names are public mutable statics, so any reassignment changes the SQL
        /// every later call in the process builds.
        /// </summary>
        public static string TableName = "SOLLAZO_Class_Student";
        public static string cs_id = "cs_id";
        public static string cs_index = "cs_index";
        public static string cs_sort = "cs_sort";
        public static string cs_cid = "cs_cid";
        public static string cs_sbid = "cs_sbid";
        public static string cs_udate = "cs_udate";

        /// <summary>
        /// Each factory returns a new SqlParameter on every call, because one SqlParameter instance
        /// cannot be added to two commands' parameter collections.
        /// </summary>
        public static SqlParameter cs_idParam()
        {
            SqlParameter spr = new SqlParameter("@cs_id", SqlDbType.UniqueIdentifier, 16);
            spr.SourceColumn = "cs_id";
            return spr;
        }

        public static SqlParameter cs_indexParam()
        {
            SqlParameter spr = new SqlParameter("@cs_index", SqlDbType.Int, 4);
            spr.SourceColumn = "cs_index";
            return spr;
        }

        public static SqlParameter cs_sortParam()
        {
            SqlParameter spr = new SqlParameter("@cs_sort", SqlDbType.Int, 4);
            spr.SourceColumn = "cs_sort";
            return spr;
        }

        public static SqlParameter cs_cidParam()
        {
            SqlParameter spr = new SqlParameter("@cs_cid", SqlDbType.UniqueIdentifier, 16);
            spr.SourceColumn = "cs_cid";
            return spr;
        }

        public static SqlParameter cs_sbidParam()
        {
            SqlParameter spr = new SqlParameter("@cs_sbid", SqlDbType.UniqueIdentifier, 16);
            spr.SourceColumn = "cs_sbid";
            return spr;
        }

        public static SqlParameter cs_udateParam()
        {
            SqlParameter spr = new SqlParameter("@cs_udate", SqlDbType.DateTime);
            spr.SourceColumn = "cs_udate";
            return spr;
        }

        /// <summary>
        /// Returns true only when at least one row was inserted. cs_index is left out of the column
        /// list, so its value comes from the table itself (default, identity or null).
        /// </summary>
        public bool Add(SOLLAZO_Class_Student_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("cs_id,cs_sort,cs_cid,cs_sbid,cs_udate");
            strSql.Append(") values (");
            strSql.Append("@cs_id,@cs_sort,@cs_cid,@cs_sbid,@cs_udate");
            strSql.Append(") ");

            SqlParameter[] parameters ={
					new SqlParameter("@cs_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cs_sort", SqlDbType.Int,4),
					new SqlParameter("@cs_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cs_sbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cs_udate", SqlDbType.DateTime)};
            // Guid.Empty and DateTime.MinValue act as "not set" and are written as SQL NULL.
            // cs_sort has no such sentinel, so an unset 0 is stored as 0.
            parameters[0].Value = model.cs_id == Guid.Empty ? Convert.DBNull : (object)model.cs_id;
            parameters[1].Value = model.cs_sort;
            parameters[2].Value = model.cs_cid == Guid.Empty ? Convert.DBNull : (object)model.cs_cid;
            parameters[3].Value = model.cs_sbid == Guid.Empty ? Convert.DBNull : (object)model.cs_sbid;
            parameters[4].Value = model.cs_udate == DateTime.MinValue ? Convert.DBNull : (object)model.cs_udate;

            int result = 0;
            // A non-null transaction makes the insert part of the caller's unit of work, and
            // committing or rolling back stays with the caller.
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
        /// PageInfo receives the FROM, columns, order, reverse order, WHERE and parameters from the
        /// query and reports the total match count through count.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
        {
            DataTable dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // The sort is set on DefaultView only. Code that reads dt.Rows directly sees rows in
            // the order PageInfo returned them, and only views built from DefaultView are
            // re-sorted.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }

        public DataTable QueryData(JW_DBUtility.MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// Overwrites every mutable column, so a model field left at Guid.Empty or
        /// DateTime.MinValue sets that column to NULL rather than keeping it. cs_index is never
        /// changed here.
        /// </summary>
        public bool Update(SOLLAZO_Class_Student_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" cs_sort = @cs_sort , ");
            strSql.Append(" cs_cid = @cs_cid , ");
            strSql.Append(" cs_sbid = @cs_sbid , ");
            strSql.Append(" cs_udate = @cs_udate  ");
            strSql.Append(" where cs_id=@cs_id  ");

            SqlParameter[] parameters ={
					new SqlParameter("@cs_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cs_sort", SqlDbType.Int,4),
					new SqlParameter("@cs_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cs_sbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cs_udate", SqlDbType.DateTime)};
            // If model.cs_id is Guid.Empty, the key becomes NULL and "cs_id=NULL" matches no row,
            // so the update affects 0 rows and returns false.
            parameters[0].Value = model.cs_id == Guid.Empty ? Convert.DBNull : (object)model.cs_id;
            parameters[1].Value = model.cs_sort;
            parameters[2].Value = model.cs_cid == Guid.Empty ? Convert.DBNull : (object)model.cs_cid;
            parameters[3].Value = model.cs_sbid == Guid.Empty ? Convert.DBNull : (object)model.cs_sbid;
            parameters[4].Value = model.cs_udate == DateTime.MinValue ? Convert.DBNull : (object)model.cs_udate;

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
        /// Includes cs_index, which Add never writes. What SQLServerHelper.DataRow returns when no
        /// row matches is decided there.
        /// </summary>
        public DataRow GetDataItem(Guid cs_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cs_id, cs_index, cs_sort, cs_cid, cs_sbid, cs_udate  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where cs_id=@cs_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cs_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cs_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Deletes all keys in one transaction. Keys that match no row are skipped without error
        /// and not counted. For example, three keys of which one is missing commit two deletes and
        /// return 2. An empty array commits nothing and returns 0.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid(key) throws on a string that is not a GUID. The exception lands
                        // in the catch block, which undoes deletes already made for earlier keys.
                        if (DeleteItem(new Guid(key), tran))
                        {
                            count++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failure in Rollback is swallowed so that the exception that caused the
                    // rollback is the one rethrown.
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
        /// Returns true when at least one row with that cs_id was deleted, and false when none
        /// matched.
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where cs_id=@cs_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cs_id", SqlDbType.UniqueIdentifier,16)			};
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
        /// Runs without a transaction, as its own statement on a new connection from
        /// WebConnection.ConnectionString.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }

        public bool isExist(string column_Name, SqlParameter param, object value)
        {

            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// MyQuery.Where builds the condition text from the parameter, value and operType. The same
        /// sqlParameter is then attached to the command, so the condition must refer to it by its
        /// name.
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// Same condition building as GetWhereDataTable, with the result reduced to a single
        /// DataRow by SQLServerHelper.DataRow.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// Counts rows matching the condition built by MyQuery.Where, using the same parameter-name
        /// rule as GetWhereDataTable.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }

        /// <summary>
        /// 获取某班级中，特定姓名和学号的学生，返回他的学生基本信息Key
        /// </summary>
        public string GetNumberNameKey(Guid ClassKey, string number, string name)
        {
            // Joins the link rows to student rows on cs_sbid = sb_id and filters by class, number
            // and name. If several students match, only the first value of the scalar result is
            // returned.
            string sql =
                "Select sb_id From SOLLAZO_Class_Student as cs inner join SOLLAZO_StudentBasic as sb on cs.cs_sbid = sb.sb_id\r\n" +
                "where cs_cid=@cs_cid AND sb_number=@sb_number AND sb_name=@sb_name ";
            SqlParameter CIDParam = new SqlParameter("@cs_cid", SqlDbType.UniqueIdentifier);
            CIDParam.Value = ClassKey;
            SqlParameter NumberParam = new SqlParameter("@sb_number", SqlDbType.NVarChar);
            NumberParam.Value = number;
            SqlParameter NameParam = new SqlParameter("@sb_name", SqlDbType.NVarChar);
            NameParam.Value = name;
            object value = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, CIDParam, NumberParam, NameParam);
            // A null scalar, meaning no matching student in that class, becomes a null string.
            // Otherwise the sb_id value is returned as text.
            if (value != null)
            {
                return value.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Taking a transaction lets this check see uncommitted inserts made earlier in the same
        /// transaction, for example before a further Add.
        /// </summary>
        public bool isExistStudent(Guid ClassID, Guid Student, SqlTransaction tran)
        {
            // "Select 1 where Exists(...)" yields one row when a link exists and no row otherwise,
            // so the test below only needs to check for a null scalar.
            string sql = string.Format(
                "Select 1 where Exists(Select * From {0} where cs_cid=@cs_cid AND cs_sbid=@cs_sbid)", TableName);
            SqlParameter CIDParam = new SqlParameter("@cs_cid", SqlDbType.UniqueIdentifier);
            CIDParam.Value = ClassID;
            SqlParameter SBIDParam = new SqlParameter("@cs_sbid", SqlDbType.UniqueIdentifier);
            SBIDParam.Value = Student;
            object value = null;
            if (tran != null)
            {
                value = SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, CIDParam, SBIDParam);
            }
            else
            {
                value = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, CIDParam, SBIDParam);
            }
            if (value != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns only sb_id and sb_name for every student linked to the class. An unknown class
        /// key gives a table with no rows.
        /// </summary>
        public DataTable GetClassStudent(Guid classID)
        {
            string sql = string.Format(
                "Select sb_id, sb_name From  {0} as cs inner join  {1} as sb on cs.cs_sbid = sb.sb_id \r\n" +
                "            where cs_cid=@cs_cid", TableName, SOLLAZO_StudentBasic_DAL.TableName);
            SqlParameter CIDParam = cs_cidParam();
            CIDParam.Value = classID;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, CIDParam);
        }
    }
}
