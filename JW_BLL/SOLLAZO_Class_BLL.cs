/*
 * Business-layer wrapper over the class-table data access object. Most methods forward straight to
 * one shared DAL instance, and the overloads without a transaction pass null in its place. Rows
 * from the DAL become model objects through DataRowToModel and DataTableToList, which skip empty
 * columns so those fields keep their default values. GetClassNode, FillDwData and GetTermClass
 * each build a MyQuery on the DAL's table name, filter on c_tid equal to the given term, order by
 * c_sort then c_index, and run it through Query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JW_Model;

namespace JW_BLL
{
	/// <summary>
	/// 班级表(Class Table)
	/// </summary>
	public class SOLLAZO_Class_BLL
	{
	
	
		/// <summary>
		/// Created once with the BLL object and used by every method below, so all calls on one BLL
		/// instance go to the same DAL object.
		/// </summary>
		private readonly JW_DAL.SOLLAZO_Class_DAL service = new JW_DAL.SOLLAZO_Class_DAL();
		
		#region 公共方法
		#region 新增方法
		/// <summary>
		/// 增加一条数据
		/// </summary> 
		/// <param name="model">班级表数据实体(Class Table Data Class)</param>
		/// <param name="tran">事务</param> 
		public bool Add(SOLLAZO_Class_Model model,SqlTransaction tran)
		{
			//插入数据
			return service.Add(model,tran);
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary> 
		/// <param name="model">班级表数据实体(Class Table Data Class)</param> 
		public bool Add(SOLLAZO_Class_Model model)
		{
			// Overloads without a transaction hand null to the DAL, as the Update and DeleteItem
			// overloads also do.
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
		/// <param name="model">班级表数据实体(Class Table Data Class)</param> 
		public bool Update(SOLLAZO_Class_Model model)
		{
			//修改数据
			return service.Update(model,null);
		}
		
		/// <summary>
		/// 修改一条数据
		/// </summary>
		/// <param name="model">班级表数据实体(Class Table Data Class)</param> 
		/// <param name="tran">事务</param> 
		public bool Update(SOLLAZO_Class_Model model,SqlTransaction tran)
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
		/// <returns> 班级表数据实体(Class Table Data Class)</returns> 
		public SOLLAZO_Class_Model GetModel(System.Guid key)
		{
			//返回查询出来的数据实体
			return DataRowToModel(service.GetDataItem(key));
		}
		#endregion
		#region 将DataRow转成实体类
		/// <summary>
		/// 将DataRow转成实体类
		/// </summary> 
		public SOLLAZO_Class_Model DataRowToModel(DataRow row)
		{
			// The model is built before the null check, but it is discarded for a null row, so
			// GetModel returns null when the DAL finds no item.
			SOLLAZO_Class_Model model=new SOLLAZO_Class_Model();
			// A DBNull column turns into "" through ToString, so each empty check below leaves
			// that field at its default instead of failing to parse.
			if (row != null)
			{	
				//序号
				if(row["c_id"].ToString()!="")
				{
					// Non-empty text that is not a valid GUID makes the Guid constructor throw
					// FormatException, which is not caught here.
					model.c_id= new Guid(row["c_id"].ToString());
				}
				//c_tid
				if(row["c_tid"].ToString()!="")
				{
					model.c_tid= new Guid(row["c_tid"].ToString());
				}
				//sys_id
				if(row["c_index"].ToString()!="")
				{
					// int.Parse throws on non-numeric text or on a value outside the Int32 range.
					model.c_index= int.Parse(row["c_index"].ToString());
				}
				//名称
				model.c_name=row["c_name"].ToString();
				//i_sort
				if(row["c_sort"].ToString()!="")
				{
					// c_name, above, is copied without a check, so a DBNull name becomes an empty
					// string rather than staying null.
					model.c_sort= int.Parse(row["c_sort"].ToString());
				}
				//i_time
				if(row["c_cdate"].ToString()!="")
				{
					// DateTime.Parse reads the text with the current culture, so the result
					// depends on how the column's value renders as a string.
					model.c_cdate=DateTime.Parse(row["c_cdate"].ToString());
				}
				//c_grade
				if(row["c_grade"].ToString()!="")
				{
					model.c_grade= new Guid(row["c_grade"].ToString());
				}
				// Returned only when a row was given; every mapped column must exist in the row,
				// or the DataRow indexer throws ArgumentException.
				return model;
			}
			return  null;
		}
		#endregion
		#region 将DataTable转成实体类集
		/// <summary>
		/// 将DataTable转成实体类集
		/// </summary> 
		public System.Collections.Generic.List<SOLLAZO_Class_Model> DataTableToList(DataTable dt)
		{
			// An empty table yields an empty list, never null; a null table throws at the Rows
			// access below.
			System.Collections.Generic.List<SOLLAZO_Class_Model> modelList = new System.Collections.Generic.List<SOLLAZO_Class_Model>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				SOLLAZO_Class_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					// A fresh model on each pass keeps the list entries from sharing one object.
					model = new SOLLAZO_Class_Model();    	
					//序号
					if(dt.Rows[n]["c_id"].ToString()!="")
					{
						// Same column mapping and empty checks as DataRowToModel; a change to one
						// mapping has to be repeated in the other.
						model.c_id= new Guid(dt.Rows[n]["c_id"].ToString());
					}
					//c_tid
					if(dt.Rows[n]["c_tid"].ToString()!="")
					{
						model.c_tid= new Guid(dt.Rows[n]["c_tid"].ToString());
					}
					//sys_id
					if(dt.Rows[n]["c_index"].ToString()!="")
					{
						model.c_index= int.Parse(dt.Rows[n]["c_index"].ToString());
					}
					//名称
					model.c_name=dt.Rows[n]["c_name"].ToString();
					//i_sort
					if(dt.Rows[n]["c_sort"].ToString()!="")
					{
						model.c_sort= int.Parse(dt.Rows[n]["c_sort"].ToString());
					}
					//i_time
					if(dt.Rows[n]["c_cdate"].ToString()!="")
					{
						model.c_cdate=DateTime.Parse(dt.Rows[n]["c_cdate"].ToString());
					}
					//c_grade
					if(dt.Rows[n]["c_grade"].ToString()!="")
					{
						model.c_grade= new Guid(dt.Rows[n]["c_grade"].ToString());
					}
					// Rows are added in table order, so the list keeps whatever ordering the query
					// applied.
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
		/// <summary>
		/// 验证班级ID是否存在
		/// </summary>
		/// <param name="key">Guid:班级ID</param>
		/// <returns>是否存在</returns>
		public bool isExistClass(System.Guid key)
		{
			// Passed straight through; the meaning of "exists" is decided entirely by the DAL.
			return service.isExistClass(key);
		}
			#endregion

		#region 获取班级节点
		/// <summary>
		/// 获取班级节点
		/// </summary>
		/// <param name="term">学期ID</param>
		public System.Collections.Generic.List<SOLLAZO_Class_Model> GetClassNode(System.Guid term)
		{
			JW_DBUtility.MyFrom from =new JW_DBUtility.MyFrom(JW_DAL.SOLLAZO_Class_DAL.TableName);
			JW_DBUtility.MyQuery query=new JW_DBUtility.MyQuery(from);
			// All columns are selected because DataTableToList reads every mapped column and would
			// throw on a missing one.
			query.AddColumn("*");
			// Restricts the result to classes whose c_tid equals the given term.
			query.AddParam(JW_DAL.SOLLAZO_Class_DAL.c_tidParam(),term,JW_DBUtility.OperType.Equals);
			// c_sort is the primary ordering and c_index only breaks ties: two classes with c_sort
			// 1 and c_index 3 and 2 come out with index 2 first.
			query.AddOrder(JW_DAL.SOLLAZO_Class_DAL.c_sort);
			query.AddOrder(JW_DAL.SOLLAZO_Class_DAL.c_index);
			DataTable dt=Query(query);
			// A term with no classes gives an empty list.
			return DataTableToList(dt);
		}
		#endregion

		#region 获取最大排序号GetMaxSort
		/// <summary>
		/// 获取最大排序号
		/// </summary>
		public int GetMaxSort()
		{
			//查询
			return service.GetMaxSort();
		}
		#endregion

		#region 下拉列表菜单
		/// <summary>
		/// 班级下拉菜单
		/// </summary>
		/// <param name="term">学期ID</param>
		public DataTable FillDwData(System.Guid term)
		{
			// Only c_id and c_name are selected, so these rows cannot go through DataRowToModel,
			// which also reads c_tid and the other mapped columns.
			JW_DBUtility.MyQuery q=new JW_DBUtility.MyQuery(new JW_DBUtility.MyFrom(JW_DAL.SOLLAZO_Class_DAL.TableName));
			q.AddColumn(JW_DAL.SOLLAZO_Class_DAL.c_id);
			q.AddColumn(JW_DAL.SOLLAZO_Class_DAL.c_name);
			q.AddOrder(JW_DAL.SOLLAZO_Class_DAL.c_sort);
			q.AddOrder(JW_DAL.SOLLAZO_Class_DAL.c_index);
			// Same term filter as GetClassNode, applied to the two-column result.
			q.AddParam(JW_DAL.SOLLAZO_Class_DAL.c_tidParam(),term,JW_DBUtility.OperType.Equals);
			return Query(q);
		}
		/// <summary>
		/// 班级下拉菜单
		/// </summary>
		/// <param name="term">学期ID</param>
		public DataTable GetTermClass(System.Guid term)
		{
			// Builds the same columns, ordering and filter, in the same call order, as FillDwData,
			// so both methods return the same table for a given term.
			JW_DBUtility.MyQuery q=new JW_DBUtility.MyQuery(new JW_DBUtility.MyFrom(JW_DAL.SOLLAZO_Class_DAL.TableName));
			q.AddColumn(JW_DAL.SOLLAZO_Class_DAL.c_id);
			q.AddColumn(JW_DAL.SOLLAZO_Class_DAL.c_name);
			q.AddOrder(JW_DAL.SOLLAZO_Class_DAL.c_sort);
			q.AddOrder(JW_DAL.SOLLAZO_Class_DAL.c_index);
			q.AddParam(JW_DAL.SOLLAZO_Class_DAL.c_tidParam(),term,JW_DBUtility.OperType.Equals);
			return Query(q);
		}
		#endregion
		#endregion
	}
	
}
