/*
 * Reads and writes rows of the grade table, each holding a name, a sort value and a creation date.
 * Add, Update and DeleteItem run parameterised SQL through SQLServerHelper, either inside a
 * caller's transaction or on a new connection when none is passed. DeleteList wraps many
 * DeleteItem calls in one transaction. Paged and ad hoc queries take their SQL from MyQuery, and
 * GetMaxSort reports the highest g_sort, or 0 for an empty table.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using JW_DBUtility;//Please add references
using JW_Model;
namespace JW_DAL
{	
	/// <summary>
	///SOLLAZO_Grade 的摘要说明
	/// </summary>
	public class SOLLAZO_Grade_DAL: SqlPagingHandler
	{
		#region 列静态变量定义

		/// <summary>
		/// Every statement here reads TableName, so changing this public field redirects all of
		/// them.
		/// </summary>
		public static string TableName="SOLLAZO_Grade"; 
		public static string g_id = "g_id" ;
		public static string g_index = "g_index" ;
		public static string g_name = "g_name" ;
		public static string g_sort = "g_sort" ;
		public static string g_cdate = "g_cdate" ;
		#endregion

		#region 列参数
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter g_idParam()
		{
            SqlParameter param = new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn = "g_id";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter g_indexParam()
		{
            SqlParameter param = new SqlParameter("@g_index", SqlDbType.Int,4);
			param.SourceColumn = "g_index";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter g_nameParam()
		{
            // NVarChar 50 matches the g_name parameters in Add and Update; longer names are cut to
            // 50 characters when sent.
            SqlParameter param = new SqlParameter("@g_name", SqlDbType.NVarChar,50);
			param.SourceColumn = "g_name";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter g_sortParam()
		{
            SqlParameter param = new SqlParameter("@g_sort", SqlDbType.Int,4);
			param.SourceColumn = "g_sort";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter g_cdateParam()
		{
            SqlParameter param = new SqlParameter("@g_cdate", SqlDbType.DateTime);
			param.SourceColumn = "g_cdate";
			return param;
		}



		#endregion

		#region Add方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_Grade_Model model,SqlTransaction tran)
		{
			// g_index is never written by Add or Update; only GetDataItem selects it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("insert into {0}(", TableName));
			strSql.Append("g_id,g_name,g_sort,g_cdate");
			strSql.Append(") values (");
			strSql.Append("@g_id,@g_name,@g_sort,@g_cdate");
			strSql.Append(") ");
			
			SqlParameter[] parameters = {
										new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@g_name", SqlDbType.NVarChar,50),
										new SqlParameter("@g_sort", SqlDbType.Int,4),
										new SqlParameter("@g_cdate", SqlDbType.DateTime)};
			
			// An unset g_id is stored as NULL, and so is an unset date in the line below, since
			// default(DateTime) equals DateTime.MinValue.
			parameters[0].Value = model.g_id == Guid.Empty ?  Convert.DBNull : (object)model.g_id;
			parameters[1].Value = model.g_name;
			parameters[2].Value = model.g_sort;
			parameters[3].Value = model.g_cdate == DateTime.MinValue ? Convert.DBNull : (object)model.g_cdate;
			int i=0;
			// With a transaction the insert joins the caller's unit of work; with null it runs and
			// commits on its own connection.
			if(tran != null)
			{
				i = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(),parameters);		
			}
			else
			{
				i = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);			
			}
			if(i>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 查询得到命令的结果集
		/// </summary>
		public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
		{
			// PageInfo receives the query's clauses and parameters for one page and sets count
			// through the out argument.
			DataTable dt = base.PageInfo( 
				WebConnection.ConnectionString,
				query.ToFrom(),
				pageindex,
				pagesize,
				query.ToColumn(),
				query.ToOrder(),
				query.ToReverseOrder(),
				query.ToWhere(),query.ToParameter().ToArray(),
				out count);
			// The sort applies to DefaultView only, and only when rows came back; the Rows
			// collection keeps PageInfo's order.
			if(dt.Rows.Count > 0)
			{
				dt.DefaultView.Sort = query.ToOrder();
			}
			return dt;
		}

		/// <summary>
		/// 查询得到命令的结果集
		/// </summary>
		public DataTable QueryData(MyQuery query)
		{
			string Sql = query.ToSql();
			return SQLServerHelper.DataTable(WebConnection.ConnectionString,CommandType.Text, Sql,query.ToParameter().ToArray());
		}

		#endregion

		#region Update方法

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(SOLLAZO_Grade_Model model,SqlTransaction tran)
		{
			// g_name, g_sort and g_cdate are all overwritten by the row matching g_id; a model
			// with g_id unset sends NULL, matches nothing and gets false.
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("update {0} set ", TableName));
			strSql.Append(" g_name = @g_name , ");
			strSql.Append(" g_sort = @g_sort , ");
			strSql.Append(" g_cdate = @g_cdate  ");
			strSql.Append(" where g_id=@g_id  ");
			SqlParameter[] parameters = {
										new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@g_name", SqlDbType.NVarChar,50),
										new SqlParameter("@g_sort", SqlDbType.Int,4),
										new SqlParameter("@g_cdate", SqlDbType.DateTime)};
			
			parameters[0].Value = ( model.g_id == Guid.Empty ?  Convert.DBNull : (object)model.g_id);
			parameters[1].Value = model.g_name;
			parameters[2].Value = model.g_sort;
			parameters[3].Value = model.g_cdate == DateTime.MinValue ? Convert.DBNull : (object)model.g_cdate;
			int i=0;
			if(tran != null)
			{
				i = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(),parameters);	
			}
			else
			{
				i = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);			
			}
			if(i>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region Model

		public DataRow   GetDataItem(Guid  g_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select g_id, g_index, g_name, g_sort, g_cdate  ");
			strSql.Append(string.Format("  from {0} ", TableName));
			strSql.Append(" where g_id=@g_id ");	
			SqlParameter[] parameters = {
					new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = g_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);
		}
		/// <summary>
		/// 删除
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// The result counts deleted rows, so a key with no matching grade adds nothing.
			int i = 0;
			using(SqlConnection conn=new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
    			// All deletes share this transaction: if any key fails, earlier deletes in the
    			// batch are rolled back too.
    			SqlTransaction tran=conn.BeginTransaction();
				try
				{
					foreach(string key in keys)
					{
						// A key that is not GUID text throws here, which sends control to the
						// rollback below.
						if(this.DeleteItem(new Guid(key),tran))
							i++;
					}
					tran.Commit();
				}
				catch(Exception e)
				{
					// Rollback errors are ignored so the original exception is the one rethrown.
					try
					{
						tran.Rollback();
					}
					catch
					{}
					throw e;			
				}				
			}
			return i;
		}
		
		/// <summary>
		/// Returns true only when a row with this g_id was removed.
		/// </summary>
		public bool DeleteItem(Guid  key,SqlTransaction tran)
		{						
			var strSql=new StringBuilder();
			strSql.Append(string.Format("delete from {0} ", TableName));
			strSql.Append(" where g_id=@g_id ");	
			SqlParameter[] parameters = {
					new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = key;
			int i=0;
			if(tran != null)
			{
				i = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(),parameters);	
			}
			else
			{
				i = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);			
			}
			if(i>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		public bool DeleteItem(Guid  key)
		{						
			return DeleteItem(key,null);
		}


		public bool isExist(string column_Name,SqlParameter param,object value)
		{
			// Only word characters are allowed because the column name is written into the SQL; a
			// null name becomes empty and returns false.
			if(!Regex.IsMatch(column_Name ?? "", @"^\w+$"))
			{
			    return false;
			}
			// The placeholder is built as @ plus the column name, so param must have that name, as
			// g_nameParam() does for "g_name"; its Value is then set on the caller's object.
			var strSql=string.Format("Select count(*) From {1} where {0}=@{0}",column_Name,TableName);
			param.Value = value;
			int recordCount=Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,CommandType.Text ,strSql,param));
			if(recordCount>0)
			{
			    return true;
			}
			return false;
		}



		public DataTable   GetWhereDataTable(SqlParameter sqlParameter,object value,OperType operType)
		{

		    // MyQuery.Where builds the condition from the parameter, value and operator, and that
		    // same parameter is sent as the only one with the command.
		    var strSql=string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql,sqlParameter);
		}


		public DataRow   GetWhereDataRow(SqlParameter sqlParameter,object value,OperType operType)
		{

		    var strSql=string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql,sqlParameter);
		}



		public int GetWhereCount(SqlParameter sqlParameter,object value,OperType operType)
		{

		    var strSql=string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,CommandType.Text, strSql,sqlParameter));
		}

        /// <summary>
        /// 查询得到最大排序
        /// </summary>
        public int GetMaxSort()
        {
            // MAX over an empty table returns NULL, which arrives as DBNull and yields 0; sorts 1,
            // 3 and 7 give 7.
            var strSql = string.Format("Select max(g_sort) From {0} ", TableName);

            object max = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql);
            if (max != null && max != Convert.DBNull)
            {
                return Convert.ToInt32(max);
            }
            return 0;
        }

		#endregion

	}
}
