using System;
using System.Data;
using System.Data.SqlClient;
using JW_Model;

namespace JW_BLL
{
	/// <summary>
	/// 奖惩表(Award Table)
	/// </summary>
	public class SOLLAZO_Award_BLL
	{
	
	
		/// <summary>
		/// Each BLL instance creates and owns its own DAL instance. Every method below forwards to
		/// it without adding checks.
		/// </summary>
		private readonly JW_DAL.SOLLAZO_Award_DAL service = new JW_DAL.SOLLAZO_Award_DAL();
		
		#region 公共方法
		#region 新增方法
		/// <summary>
		/// 增加一条数据
		/// </summary> 
		/// <param name="model">奖惩表数据实体(Award Table Data Class)</param>
		/// <param name="tran">事务</param> 
		public bool Add(SOLLAZO_Award_Model model,SqlTransaction tran)
		{
			//插入数据
			return service.Add(model,tran);
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary> 
		/// <param name="model">奖惩表数据实体(Award Table Data Class)</param> 
		public bool Add(SOLLAZO_Award_Model model)
		{
			// A null transaction makes the DAL run the insert on its own. Use the overload above
			// when the insert must commit or roll back with other work.
			return service.Add(model,null);
		}
		#endregion
		#region 分页查询
		/// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="pageindex">当前页号</param>
		/// <param name="pagesize">每页条数</param>
		/// <param name="query">查询条件</param>
		/// <param name="count">总条数</param>
		/// <returns>数据集</returns>
		public DataTable PageingQuery(int pageindex,int pagesize,JW_DBUtility.MyQuery query,out int count)
		{
			//进行数据分页
			return service.PageingQuery(pageindex,pagesize,query,out count);
		}
		#endregion
		#region 查询数据
		/// <summary>
		/// 查询数据
		/// </summary>
		/// <returns>数据集</returns>
		public DataTable Query(JW_DBUtility.MyQuery query)
		{
			//返回查询结果
			return service.QueryData(query);
		}
		#endregion
		#region 修改数据
		/// <summary>
		/// 修改一条数据
		/// </summary>
		/// <param name="model">奖惩表数据实体(Award Table Data Class)</param> 
		public bool Update(SOLLAZO_Award_Model model)
		{
			//修改数据
			return service.Update(model,null);
		}
		
		/// <summary>
		/// 修改一条数据
		/// </summary>
		/// <param name="model">奖惩表数据实体(Award Table Data Class)</param> 
		/// <param name="tran">事务</param> 
		public bool Update(SOLLAZO_Award_Model model,SqlTransaction tran)
		{
			//修改数据
			return service.Update(model,tran);
		}
		#endregion
		#region 删除数据
		/// <summary>
		/// 删除一条数据
		/// </summary> 
		public bool DeleteItem(System.Guid key)
		{
			//删除数据
			return service.DeleteItem(key,null);
		}
		
		/// <summary>
		/// 删除一条数据
		/// </summary> 
		public bool DeleteItem(System.Guid key,SqlTransaction tran)
		{
			//删除数据
			return service.DeleteItem(key,tran);
		}
		/// <summary>
		/// 批量删除一批数据
		/// </summary>
		/// <param name="keys">主键列表</param>
		/// <returns>执行条数</returns>
		public int DeleteList(string[] keys)
		{
			//删除数据
			return service.DeleteList(keys);
		}
		#endregion
		#region 获取单个数据实体
		/// <summary>
		/// 获得数据实体
		/// </summary> 
		/// <returns> 奖惩表数据实体(Award Table Data Class)</returns> 
		public SOLLAZO_Award_Model GetModel(System.Guid key)
		{
			//返回查询出来的数据实体
			return DataRowToModel(service.GetDataItem(key));
		}
		#endregion
		#region 将DataRow转成实体类
		/// <summary>
		/// 将DataRow转成实体类
		/// </summary> 
		public SOLLAZO_Award_Model DataRowToModel(DataRow row)
		{
			// The model is created before the null check but returned only when a row exists. A
			// null row, for example from GetModel with an unknown key, gives null.
			SOLLAZO_Award_Model model=new SOLLAZO_Award_Model();
			if (row != null)
			{	
				//序号
				if(row["a_id"].ToString()!="")
				{
					// DBNull.ToString() is "", so a NULL column skips the assignment and leaves
					// the property at its default. Text that is not a valid GUID throws
					// FormatException.
					model.a_id= new Guid(row["a_id"].ToString());
				}
				//sys_id
				if(row["a_index"].ToString()!="")
				{
					// int.Parse throws on non-numeric text or on a value outside the Int32 range,
					// for example "2147483648".
					model.a_index= int.Parse(row["a_index"].ToString());
				}
				//i_sort
				if(row["a_sort"].ToString()!="")
				{
					model.a_sort= int.Parse(row["a_sort"].ToString());
				}
				//a_cid
				if(row["a_cid"].ToString()!="")
				{
					model.a_cid= new Guid(row["a_cid"].ToString());
				}
				//a_title
				model.a_title=row["a_title"].ToString();
				//a_content
				model.a_content=row["a_content"].ToString();
				//a_sbid
				if(row["a_sbid"].ToString()!="")
				{
					// a_sbid, like a_cid, is filled only when the column is non-empty, so a NULL
					// link keeps the property's default.
					model.a_sbid= new Guid(row["a_sbid"].ToString());
				}
				//a_cdate
				if(row["a_cdate"].ToString()!="")
				{
					// DateTime.Parse uses the current thread culture, so the stored date text must
					// be readable in that culture.
					model.a_cdate=DateTime.Parse(row["a_cdate"].ToString());
				}
				// a_title and a_content have no empty check, so NULL values are stored as "" and
				// never as null.
				return model;
			}
			return  null;
		}
		#endregion
		#region 将DataTable转成实体类集
		/// <summary>
		/// 将DataTable转成实体类集
		/// </summary> 
		public System.Collections.Generic.List<SOLLAZO_Award_Model> DataTableToList(DataTable dt)
		{
			System.Collections.Generic.List<SOLLAZO_Award_Model> modelList = new System.Collections.Generic.List<SOLLAZO_Award_Model>();
			// A null dt throws NullReferenceException here. An empty table returns an empty list,
			// never null.
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				SOLLAZO_Award_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					// This repeats the column mapping in DataRowToModel, so a column change must
					// be made in both places. A new model for each row keeps rows from sharing
					// values.
					model = new SOLLAZO_Award_Model();    	
					//序号
					if(dt.Rows[n]["a_id"].ToString()!="")
					{
						model.a_id= new Guid(dt.Rows[n]["a_id"].ToString());
					}
					//sys_id
					if(dt.Rows[n]["a_index"].ToString()!="")
					{
						model.a_index= int.Parse(dt.Rows[n]["a_index"].ToString());
					}
					//i_sort
					if(dt.Rows[n]["a_sort"].ToString()!="")
					{
						model.a_sort= int.Parse(dt.Rows[n]["a_sort"].ToString());
					}
					//a_cid
					if(dt.Rows[n]["a_cid"].ToString()!="")
					{
						model.a_cid= new Guid(dt.Rows[n]["a_cid"].ToString());
					}
					//a_title
					model.a_title=dt.Rows[n]["a_title"].ToString();
					//a_content
					model.a_content=dt.Rows[n]["a_content"].ToString();
					//a_sbid
					if(dt.Rows[n]["a_sbid"].ToString()!="")
					{
						model.a_sbid= new Guid(dt.Rows[n]["a_sbid"].ToString());
					}
					//a_cdate
					if(dt.Rows[n]["a_cdate"].ToString()!="")
					{
						model.a_cdate=DateTime.Parse(dt.Rows[n]["a_cdate"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion
		#region isExist 方法
		/// <summary>
		/// 是否存在这条记录
		/// </summary>
		/// <param name="name">字段名称</param>
		/// <param name="param">要传的值</param>
		/// <returns>true:存在,false:不存在</returns>
		public bool isExist(string name,SqlParameter param,string p_name)
		{
			//查询
			return service.isExist(name,param,p_name);
		}
		#endregion
		#region 查询会用到的方法
		/// <summary>
		/// 查询数据列表
		/// </summary>
		public DataTable GetWhereDataTable(SqlParameter sqlParameter,object value,JW_DBUtility.OperType operType)
		{
			//查询数据列表
			return service.GetWhereDataTable(sqlParameter,value,operType);
		}
		/// <summary>
		/// 获得数据行
		/// </summary>
		public DataRow GetWhereDataRow(SqlParameter sqlParameter,object value,JW_DBUtility.OperType operType)
		{       
			//获得数据行
			return service.GetWhereDataRow(sqlParameter, value,  operType);
		}
		/// <summary>
		/// 获得数据条数
		/// </summary>
		public int GetWhereCount(SqlParameter sqlParameter,object value,JW_DBUtility.OperType operType)
		{     
			//获得条数
			return service.GetWhereCount(sqlParameter,value,operType);
		}
		#endregion

		#region 获取学生奖惩记录
		/// <summary>
		/// 获取学生奖惩记录
		/// </summary>
		/// <param name="sb_id">学生ID</param>
		public DataTable StudentAllAward(System.Guid sb_id)
		{
			// Forwards the student key unchanged. The columns and order of the returned table are
			// set by the DAL.
			return service.StudentAllAward(sb_id);
		}
		#endregion
		#endregion
	}
	
}
