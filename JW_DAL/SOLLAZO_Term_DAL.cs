/*
 * Reads and writes rows of the SOLLAZO_Term table in SQL Server, each keyed by the t_id Guid and
 * holding a t_syid Guid, a name of up to 50 characters, a sort value and a creation date. Add,
 * Update and DeleteItem run inside a caller's SqlTransaction when one is given and on
 * WebConnection.ConnectionString otherwise, and DeleteList opens one transaction for a whole batch
 * of keys. The static factories produce named, typed parameters that isExist and the GetWhere
 * helpers fill in. Paged and free-form reads take their SQL from a MyQuery object, and two extra
 * queries test for terms under a t_syid and find the largest t_sort.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JW_DBUtility;
using System.Text;
namespace JW_DAL
{
    public class SOLLAZO_Term_DAL:SqlPagingHandler
	{
		/// <summary>
		/// 表名
		/// </summary>
		public static string TableName = "SOLLAZO_Term";

		#region 构造参数
		/// <summary>
		/// Each factory returns a new parameter named after its column with an @ prefix, with
		/// SourceColumn set to that column, ready for isExist or a GetWhere helper.
		/// </summary>
		public static SqlParameter t_idParam()
		{
			SqlParameter parm=new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16);
			parm.SourceColumn = "t_id";
			return parm;
		}

		public static SqlParameter t_syidParam()
		{
			SqlParameter parm = new SqlParameter("@t_syid", SqlDbType.UniqueIdentifier, 16);
			parm.SourceColumn = "t_syid";
			return parm;
		}

		public static SqlParameter t_indexParam()
		{
			SqlParameter parm=new SqlParameter("@t_index", SqlDbType.Int,4);
			parm.SourceColumn = "t_index";
			return parm;
		}

		public static SqlParameter t_nameParam()
		{
			SqlParameter parm=new SqlParameter("@t_name", SqlDbType.NVarChar,50);
			parm.SourceColumn = "t_name";
			return parm;
		}

		public static SqlParameter t_sortParam()
		{
			SqlParameter parm=new SqlParameter("@t_sort", SqlDbType.Int,4);
			parm.SourceColumn = "t_sort";
			return parm;
		}

		public static SqlParameter t_cdateParam()
		{
			SqlParameter parm=new SqlParameter("@t_cdate", SqlDbType.DateTime);
			parm.SourceColumn = "t_cdate";
			return parm;
		}

		#endregion
		#region 字段
		/// <summary>
		/// t_id
		/// </summary>
		public static string t_id = "t_id";
		/// <summary>
		/// t_syid
		/// </summary>
		public static string t_syid = "t_syid";
		/// <summary>
		/// t_index
		/// </summary>
		public static string t_index = "t_index";
		/// <summary>
		/// t_name
		/// </summary>
		public static string t_name = "t_name";
		/// <summary>
		/// t_sort
		/// </summary>
		public static string t_sort = "t_sort";
		/// <summary>
		/// t_cdate
		/// </summary>
		public static string t_cdate = "t_cdate";
		#endregion

		#region 增、删、改、查
		public bool Add(JW_Model.SOLLAZO_Term_Model model, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
		    strSql.Append(string.Format("insert into {0}(",TableName));
			// t_index is not inserted, so its value comes from the table itself; GetDataItem still
			// reads it back.
			strSql.Append("t_id,t_syid,t_name,t_sort,t_cdate");
			strSql.Append(") values (");
			strSql.Append("@t_id,@t_syid,@t_name,@t_sort,@t_cdate");
			strSql.Append(") ");

			SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_syid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_name", SqlDbType.NVarChar,50),
					new SqlParameter("@t_sort", SqlDbType.Int,4),
					new SqlParameter("@t_cdate", SqlDbType.DateTime)};
			// Guid.Empty and DateTime.MinValue stand for "not set" and go to the database as NULL.
			// MinValue is also below the datetime range, which starts in 1753.
			parameters[0].Value = model.t_id == Guid.Empty ? Convert.DBNull : model.t_id;
			parameters[1].Value = model.t_syid == Guid.Empty ? Convert.DBNull : model.t_syid;
			// The parameter has Size 50, which caps how much text is sent, so a 60-character name
			// is stored as its first 50 characters.
			parameters[2].Value = model.t_name;
			parameters[3].Value = model.t_sort;
			parameters[4].Value = model.t_cdate == DateTime.MinValue ? Convert.DBNull : model.t_cdate;

			int result=0;
			// A non-null transaction ties the insert to the caller's commit or rollback. Otherwise
			// the statement runs alone on the configured connection string.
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
		/// count is the total from PageInfo and dt holds one page. The order is applied only to
		/// DefaultView and only when the page has rows.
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
		/// Rewrites t_syid, t_name, t_sort and t_cdate on the row whose t_id matches, leaving
		/// t_index untouched.
		/// </summary>
		public bool Update(JW_Model.SOLLAZO_Term_Model model, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("update {0} set ",TableName));
			strSql.Append(" t_syid = @t_syid , ");
			strSql.Append(" t_name = @t_name , ");
			strSql.Append(" t_sort = @t_sort , ");
			strSql.Append(" t_cdate = @t_cdate  ");
			strSql.Append(" where t_id=@t_id  ");

			SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_syid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_name", SqlDbType.NVarChar,50),
					new SqlParameter("@t_sort", SqlDbType.Int,4),
					new SqlParameter("@t_cdate", SqlDbType.DateTime)};
			// A t_id of Guid.Empty becomes NULL, and t_id = NULL matches nothing, so the update
			// returns false.
			parameters[0].Value = model.t_id == Guid.Empty ? Convert.DBNull : model.t_id;
			parameters[1].Value = model.t_syid == Guid.Empty ? Convert.DBNull : model.t_syid;
			parameters[2].Value = model.t_name;
			parameters[3].Value = model.t_sort;
			parameters[4].Value = model.t_cdate == DateTime.MinValue ? Convert.DBNull : model.t_cdate;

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
		/// Fetches one row by t_id, including t_index.
		/// </summary>
		public DataRow GetDataItem(Guid t_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select t_id, t_syid, t_index, t_name, t_sort, t_cdate  ");
			strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where t_id=@t_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = t_id;

			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// All deletes share one transaction. The return value counts only keys that matched a row,
		/// for example 2 for three keys where one has no row; an empty array returns 0.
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
						// A malformed or null key string makes new Guid throw. The rollback below
						// then undoes every delete already made in this call.
						if (DeleteItem(new Guid(key), tran))
						{
							result += 1;
						}
					}
					tran.Commit();
				}
				catch (Exception ex)
				{
					try { tran.Rollback(); }
					catch { }
					throw ex;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false when no row has this t_id. A null transaction makes the delete take effect
		/// by itself.
		/// </summary>
		public bool DeleteItem(Guid key, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("delete from {0} ",TableName));
			strSql.Append(" where t_id=@t_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16)			};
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
			// MyQuery.Where supplies the condition text, and sqlParameter is sent along with it,
			// so the value it carries after that call is the one bound.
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
			return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
		}

		/// <summary>
		/// Tests whether any term row has t_syid equal to year. On a match, EXISTS yields one row
		/// holding 1; otherwise it yields no row, and only a null scalar is treated as absent here.
		/// </summary>
		public bool isExistTerm(Guid year)
		{
			string strSql = string.Format("Select 1 where Exists(Select * From {0} where t_syid=@t_syid)", TableName);
			SqlParameter sqlYear = t_syidParam();
			sqlYear.Value = year;
			object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql,sqlYear);
			if (result != null)
				return true;
			return false;
		}

		/// <summary>
		/// Returns the largest t_sort across all rows, for example 7 when the rows hold 1, 3 and 7.
		/// </summary>
		public int GetMaxSort()
		{
			string strSql = string.Format("Select max(t_sort) From {0}", TableName);
			object obj = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql);
			// MAX over an empty table gives NULL, which arrives as DBNull, so an empty table
			// returns 0.
			if (obj != null && obj!=Convert.DBNull)
				return Convert.ToInt32(obj);
			return 0;
		}
        #endregion

    }
}
