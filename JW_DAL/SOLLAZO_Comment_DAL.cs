/*
 * Reads and writes rows of the comment table, each linking content and a sort value to a class id
 * (c_cid) and a student id (c_sbid). Writes run parameterised SQL through SQLServerHelper, either
 * inside a caller's SqlTransaction or on a new connection from WebConnection.ConnectionString when
 * the transaction is null. DeleteList opens its own transaction and passes it to DeleteItem, so a
 * batch of deletes commits or rolls back as one. Queries take their clauses from a MyQuery or from
 * MyQuery.Where, and StudentAllComment joins comments to student, class, grade, term and
 * school-year rows.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using JW_DBUtility;//Please add references
using JW_Common;
using JW_Model;
namespace JW_DAL
{	
	/// <summary>
	///SOLLAZO_Comment 的摘要说明
	/// </summary>
	public class SOLLAZO_Comment_DAL: SqlPagingHandler
	{
		#region 列静态变量定义

		/// <summary>
		/// Table and column names are public, non-readonly strings, and every SQL statement in this
		/// class reads TableName, so assigning it changes every later query.
		/// </summary>
		public static string TableName="SOLLAZO_Comment"; 
		public static string c_id = "c_id" ;
		public static string c_index = "c_index" ;
		public static string c_cid = "c_cid" ;
		public static string c_sort = "c_sort" ;
		public static string c_content = "c_content" ;
		public static string c_sbid = "c_sbid" ;
		public static string c_cdate = "c_cdate" ;
		#endregion

		#region 列参数
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_idParam()
		{
            // Each factory returns a new parameter named @ plus the column, with SourceColumn set,
            // so isExist can set its Value without touching a parameter another caller holds.
            SqlParameter param = new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn = "c_id";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_indexParam()
		{
            SqlParameter param = new SqlParameter("@c_index", SqlDbType.Int,4);
			param.SourceColumn = "c_index";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_cidParam()
		{
            SqlParameter param = new SqlParameter("@c_cid", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn = "c_cid";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_sortParam()
		{
            SqlParameter param = new SqlParameter("@c_sort", SqlDbType.Int,4);
			param.SourceColumn = "c_sort";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_contentParam()
		{
            // Size 2000 matches Add and Update; for an NVarChar input, a longer string is cut to
            // this size when sent.
            SqlParameter param = new SqlParameter("@c_content", SqlDbType.NVarChar,2000);
			param.SourceColumn = "c_content";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_sbidParam()
		{
            SqlParameter param = new SqlParameter("@c_sbid", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn = "c_sbid";
			return param;
		}
		/// <summary>
		///参数
		/// </summary>
		/// <returns></returns>
		public static SqlParameter c_cdateParam()
		{
            SqlParameter param = new SqlParameter("@c_cdate", SqlDbType.DateTime);
			param.SourceColumn = "c_cdate";
			return param;
		}



		#endregion

		#region Add方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_Comment_Model model,SqlTransaction tran)
		{
			// c_index is absent here and from Update, so this class never writes it; only
			// GetDataItem reads it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("insert into {0}(", TableName));
			strSql.Append("c_id,c_cid,c_sort,c_content,c_sbid,c_cdate");
			strSql.Append(") values (");
			strSql.Append("@c_id,@c_cid,@c_sort,@c_content,@c_sbid,@c_cdate");
			strSql.Append(") ");
			
			SqlParameter[] parameters = {
										new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@c_cid", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@c_sort", SqlDbType.Int,4),
										new SqlParameter("@c_content", SqlDbType.NVarChar,2000),
										new SqlParameter("@c_sbid", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@c_cdate", SqlDbType.DateTime)};
			
			// An unset id (Guid.Empty) is sent as SQL NULL, so a model without a class id stores
			// NULL in c_cid.
			parameters[0].Value = model.c_id == Guid.Empty ?  Convert.DBNull : (object)model.c_id;
			parameters[1].Value = model.c_cid == Guid.Empty ?  Convert.DBNull : (object)model.c_cid;
			parameters[2].Value = model.c_sort;
			parameters[3].Value = model.c_content;
			parameters[4].Value = model.c_sbid == Guid.Empty ?  Convert.DBNull : (object)model.c_sbid;
			// default(DateTime) equals DateTime.MinValue, so an unset date becomes NULL, which
			// also keeps out year 1, below the 1753 start of the SQL DateTime range.
			parameters[5].Value = model.c_cdate == DateTime.MinValue ? Convert.DBNull : (object)model.c_cdate;
			int i=0;
			// A non-null transaction runs the insert with the caller's other work so it commits or
			// rolls back with it; null runs it alone. True means at least one row was affected.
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
			// PageInfo receives the query's FROM, columns, ORDER, reversed ORDER, WHERE and
			// parameters for the requested page, and fills count through the out argument.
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
			// Only a non-empty result gets its DefaultView sorted; this orders the view, not the
			// Rows collection, so callers must read DefaultView to see it.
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
		public bool Update(SOLLAZO_Comment_Model model,SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("update {0} set ", TableName));
			strSql.Append(" c_cid = @c_cid , ");
			strSql.Append(" c_sort = @c_sort , ");
			strSql.Append(" c_content = @c_content , ");
			strSql.Append(" c_sbid = @c_sbid , ");
			strSql.Append(" c_cdate = @c_cdate  ");
			// Every column except c_id and c_index is overwritten, so an unset c_cdate on the
			// model replaces the stored date with NULL.
			strSql.Append(" where c_id=@c_id  ");
			SqlParameter[] parameters = {
										new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@c_cid", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@c_sort", SqlDbType.Int,4),
										new SqlParameter("@c_content", SqlDbType.NVarChar,2000),
										new SqlParameter("@c_sbid", SqlDbType.UniqueIdentifier,16),
										new SqlParameter("@c_cdate", SqlDbType.DateTime)};
			
			// If model.c_id is Guid.Empty it is sent as NULL; c_id = NULL matches no row, so
			// Update returns false.
			parameters[0].Value = ( model.c_id == Guid.Empty ?  Convert.DBNull : (object)model.c_id);
			parameters[1].Value = ( model.c_cid == Guid.Empty ?  Convert.DBNull : (object)model.c_cid);
			parameters[2].Value = model.c_sort;
			parameters[3].Value = model.c_content;
			parameters[4].Value = ( model.c_sbid == Guid.Empty ?  Convert.DBNull : (object)model.c_sbid);
			parameters[5].Value = model.c_cdate == DateTime.MinValue ? Convert.DBNull : (object)model.c_cdate;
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

		public DataRow   GetDataItem(Guid  c_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select c_id, c_index, c_cid, c_sort, c_content, c_sbid, c_cdate  ");
			strSql.Append(string.Format("  from {0} ", TableName));
			strSql.Append(" where c_id=@c_id ");	
			SqlParameter[] parameters = {
					new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = c_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);
		}
		/// <summary>
		/// 删除
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// Counts rows actually deleted: keys A, A, B with A and B present give 2, because the
			// second A finds nothing.
			int i = 0;
			using(SqlConnection conn=new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
    			SqlTransaction tran=conn.BeginTransaction();
				try
				{
					foreach(string key in keys)
					{
						// new Guid(key) throws on text that is not a GUID; that, or a null keys
						// array, lands in the catch and undoes the deletes already run.
						if(this.DeleteItem(new Guid(key),tran))
							i++;
					}
					tran.Commit();
				}
				catch(Exception e)
				{
					// A failed Rollback is swallowed so the loop's exception is the one passed to
					// the caller.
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
		/// Returns true only if a row with this c_id was removed; the transaction rule matches Add.
		/// </summary>
		public bool DeleteItem(Guid  key,SqlTransaction tran)
		{						
			var strSql=new StringBuilder();
			strSql.Append(string.Format("delete from {0} ", TableName));
			strSql.Append(" where c_id=@c_id ");	
			SqlParameter[] parameters = {
					new SqlParameter("@c_id", SqlDbType.UniqueIdentifier,16)			};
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
			// The name is pasted into the SQL text, so only letters, digits and underscores pass;
			// null or empty returns false without querying.
			if(!Regex.IsMatch(column_Name ?? "", @"^\w+$"))
			{
			    return false;
			}
			// The placeholder is @ plus column_Name, so param must have that exact name, as
			// c_cidParam() does for "c_cid".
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

		    // The condition text comes from MyQuery.Where, and the same parameter object is the
		    // only one sent with the command.
		    var strSql=string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql,sqlParameter);
		}


        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
		{

            var strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql,sqlParameter);
		}



		public int GetWhereCount(SqlParameter sqlParameter,object value,OperType operType)
		{

		    var strSql=string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
			return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,CommandType.Text, strSql,sqlParameter));
		}

        public DataTable StudentAllComment(Guid sb_id)
        {
            // Inner joins drop any comment whose student, class, grade, term or school-year row is
            // missing. Alias c is the class table, so c.c_id and c.c_sort are class columns. Rows
            // are ordered by year, term, grade, then class sort, with display headings as column
            // names.
            var strSql = @"Select sy_name as [学              年],t_name as [学              期],g_name as [年              级],c.c_name as [班              级],sb_name as [学              生],c_content as 评语 from 

                        ((((SOLLAZO_Comment as ct inner join 

                        SOLLAZO_StudentBasic as sb on ct.c_sbid = sb.sb_id)

                        inner join SOLLAZO_Class as c on ct.c_cid = c.c_id)

                        inner join SOLLAZO_Grade as g on c.c_grade = g.g_id)

                        inner join SOLLAZO_Term as t on c.c_tid = t.t_id)

                        inner join SOLLAZO_SchoolYear as sy  on t.t_syid = sy.sy_id  

                        where sb_id = @sb_id

                        Order by sy_sort,t_sort,g_sort,c.c_sort ";
            SqlParameter[] parameters = {
					new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = sb_id;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, parameters);
        }

		#endregion

	}
}
