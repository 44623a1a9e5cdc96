/*
 * Reads and writes rows of the SOLLAZO_TeacherClass table in SQL Server, each keyed by the tc_id
 * Guid and linking a tc_cid Guid to a tc_tbid Guid, with a sort value and a creation date. Add,
 * Update and DeleteItem take an optional SqlTransaction and run on WebConnection.ConnectionString
 * when it is null, which lets DeleteList put several deletes into one transaction it opens itself.
 * The parameter factories build typed parameters that callers fill through isExist and the
 * GetWhere helpers, while paged and free-form reads take their SQL from a MyQuery object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JW_DBUtility;
using System.Text;
namespace JW_DAL
{
    public class SOLLAZO_TeacherClass_DAL:SqlPagingHandler
	{
		/// <summary>
		/// 表名
		/// </summary>
		public static string TableName = "SOLLAZO_TeacherClass";

		#region 构造参数
		/// <summary>
		/// Each factory returns a new parameter named after its column with an @ prefix, with
		/// SourceColumn set to that column. A caller can pass it to isExist or a GetWhere helper
		/// without repeating the SQL type and size.
		/// </summary>
		public static SqlParameter tc_idParam()
		{
			SqlParameter parm=new SqlParameter("@tc_id", SqlDbType.UniqueIdentifier,16);
			parm.SourceColumn = "tc_id";
			return parm;
		}

		public static SqlParameter tc_sortParam()
		{
			SqlParameter parm=new SqlParameter("@tc_sort", SqlDbType.Int,4);
			parm.SourceColumn = "tc_sort";
			return parm;
		}

		public static SqlParameter tc_indexParam()
		{
			SqlParameter parm=new SqlParameter("@tc_index", SqlDbType.Int,4);
			parm.SourceColumn = "tc_index";
			return parm;
		}

		public static SqlParameter tc_cidParam()
		{
			SqlParameter parm=new SqlParameter("@tc_cid", SqlDbType.UniqueIdentifier,16);
			parm.SourceColumn = "tc_cid";
			return parm;
		}

		public static SqlParameter tc_tbidParam()
		{
			SqlParameter parm=new SqlParameter("@tc_tbid", SqlDbType.UniqueIdentifier,16);
			parm.SourceColumn = "tc_tbid";
			return parm;
		}

		public static SqlParameter tc_cdateParam()
		{
			SqlParameter parm=new SqlParameter("@tc_cdate", SqlDbType.DateTime);
			parm.SourceColumn = "tc_cdate";
			return parm;
		}

		#endregion
		#region 字段
		/// <summary>
		/// tc_id
		/// </summary>
		public static string tc_id = "tc_id";
		/// <summary>
		/// tc_sort
		/// </summary>
		public static string tc_sort = "tc_sort";
		/// <summary>
		/// tc_index
		/// </summary>
		public static string tc_index = "tc_index";
		/// <summary>
		/// tc_cid
		/// </summary>
		public static string tc_cid = "tc_cid";
		/// <summary>
		/// tc_tbid
		/// </summary>
		public static string tc_tbid = "tc_tbid";
		/// <summary>
		/// tc_cdate
		/// </summary>
		public static string tc_cdate = "tc_cdate";
		#endregion

		#region 增、删、改、查
		public bool Add(JW_Model.SOLLAZO_TeacherClass_Model model, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
		    // tc_index is not in the column list, so the new row gets whatever value the table
		    // itself supplies for that column.
		    strSql.Append(string.Format("insert into {0}(",TableName));
			strSql.Append("tc_id,tc_sort,tc_cid,tc_tbid,tc_cdate");
			strSql.Append(") values (");
			strSql.Append("@tc_id,@tc_sort,@tc_cid,@tc_tbid,@tc_cdate");
			strSql.Append(") ");

			SqlParameter[] parameters = {
					new SqlParameter("@tc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tc_sort", SqlDbType.Int,4),
					new SqlParameter("@tc_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tc_tbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tc_cdate", SqlDbType.DateTime)};
			// Guid.Empty and DateTime.MinValue mean "not set" and are sent as NULL, so a model
			// whose tc_cid is still Guid.Empty inserts NULL into tc_cid. MinValue could not be
			// stored as-is anyway, because SQL Server's datetime type starts in 1753.
			parameters[0].Value = model.tc_id == Guid.Empty ? Convert.DBNull : model.tc_id;
			parameters[1].Value = model.tc_sort;
			parameters[2].Value = model.tc_cid == Guid.Empty ? Convert.DBNull : model.tc_cid;
			parameters[3].Value = model.tc_tbid == Guid.Empty ? Convert.DBNull : model.tc_tbid;
			parameters[4].Value = model.tc_cdate == DateTime.MinValue ? Convert.DBNull : model.tc_cdate;

			int result=0;
			// With a transaction, the insert runs on the caller's connection and is kept only if
			// the caller commits. Without one, it runs by itself on the configured connection
			// string.
			if(tran!=null)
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
		/// count receives the total number of matching rows from PageInfo, while the returned table
		/// holds only the requested page. The sort is set on DefaultView, so it reorders a bound
		/// view but not dt.Rows, and it is skipped when the page is empty.
		/// </summary>
		public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
		{

			DataTable dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
			if (dt.Rows.Count > 0)
				dt.DefaultView.Sort = query.ToOrder();
			return dt;
		}

		public DataTable QueryData(MyQuery query)
		{
			string strSql = query.ToSql();
			return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
		}

		/// <summary>
		/// Overwrites every column except tc_id and tc_index on the row whose tc_id matches,
		/// applying the same NULL markers as Add.
		/// </summary>
		public bool Update(JW_Model.SOLLAZO_TeacherClass_Model model, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("update {0} set ",TableName));
			strSql.Append(" tc_sort = @tc_sort , ");
			strSql.Append(" tc_cid = @tc_cid , ");
			strSql.Append(" tc_tbid = @tc_tbid , ");
			strSql.Append(" tc_cdate = @tc_cdate  ");
			strSql.Append(" where tc_id=@tc_id  ");

			SqlParameter[] parameters = {
					new SqlParameter("@tc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tc_sort", SqlDbType.Int,4),
					new SqlParameter("@tc_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tc_tbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tc_cdate", SqlDbType.DateTime)};
			// If tc_id is Guid.Empty, NULL is sent to the where clause. tc_id = NULL matches no
			// row, so 0 rows change and the method returns false.
			parameters[0].Value = model.tc_id == Guid.Empty ? Convert.DBNull : model.tc_id;
			parameters[1].Value = model.tc_sort;
			parameters[2].Value = model.tc_cid == Guid.Empty ? Convert.DBNull : model.tc_cid;
			parameters[3].Value = model.tc_tbid == Guid.Empty ? Convert.DBNull : model.tc_tbid;
			parameters[4].Value = model.tc_cdate == DateTime.MinValue ? Convert.DBNull : model.tc_cdate;

			int result=0;
			if(tran!=null)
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
		/// Returns the row for tc_id, including tc_index, which Add and Update never write.
		/// </summary>
		public DataRow GetDataItem(Guid tc_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select tc_id, tc_sort, tc_index, tc_cid, tc_tbid, tc_cdate  ");
			strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where tc_id=@tc_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@tc_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = tc_id;

			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// keys are Guid strings, all deleted under one transaction. The result counts only keys
		/// that matched a row, so three keys with one unknown return 2, and an empty array commits
		/// nothing and returns 0.
		/// </summary>
		public int DeleteList(string[] keys)
		{
			int result = 0;
			using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
				SqlTransaction tran = conn.BeginTransaction();
				try
				{
					foreach (string key in keys)
					{
						// new Guid throws on a null or malformed key. The catch then rolls back,
						// so rows deleted earlier in the loop come back and nothing is removed.
						if (DeleteItem(new Guid(key), tran))
						{
							result += 1;
						}
					}
					tran.Commit();
				}
				catch (Exception ex)
				{
					// A failing rollback is ignored so that the exception from the loop is the one
					// passed on.
					try { tran.Rollback(); }
					catch { }
					throw ex;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false when no row has that tc_id. Passing null runs the delete on its own
		/// connection, where it takes effect on its own.
		/// </summary>
		public bool DeleteItem(Guid key, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("delete from {0} ",TableName));
			strSql.Append(" where tc_id=@tc_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@tc_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = key;
			int result=0;
			if(tran!=null)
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

		public bool DeleteItem(Guid key)
		{
			return DeleteItem(key, null);
		}
		#endregion

		#region 辅助方法
		/// <summary>
		/// column_Name is used both as the column and as the parameter name, so param must be named
		/// @ plus that column, as the factories above produce. The caller's parameter keeps the new
		/// Value after the call.
		/// </summary>
		public bool isExist(string column_Name, SqlParameter param, object value)
		{
			string strSql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
			param.Value = value;
			int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param));
			if (result > 0)
			{
				return true;
			}

			return false;
		}

		public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
		{
			// The condition text comes from MyQuery.Where, and sqlParameter itself is sent with
			// the command, so the value it holds after that call is what the query binds.
			string strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
		}

		public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
		{
			string strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
		}

		public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
		{
			string strSql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,CommandType.Text,strSql,sqlParameter));
		}

		public bool isExistClassTeacher(Guid t_cid, Guid tb_id)
		{
			// EXISTS makes the query return one row holding 1 when some row pairs this tc_cid with
			// this tc_tbid, and no row otherwise. The scalar is then null or DBNull, and both
			// count as absent.
			string strSql = string.Format("Select 1 Where Exists(Select * From {0} where tc_cid=@tc_cid AND tc_tbid=@tc_tbid)", TableName);
			SqlParameter spCID=tc_cidParam();
			spCID.Value = t_cid;
			SqlParameter spTBID=tc_tbidParam();
			spTBID.Value = tb_id;
			object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql,spCID,spTBID);
			if (result != null && result!=Convert.DBNull)
				return true;
			return false;
		}

        #endregion

    }
}
