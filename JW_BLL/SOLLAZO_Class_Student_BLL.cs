using System;
using System.Data;
using System.Data.SqlClient;
using JW_Model;

namespace JW_BLL
{
	/// <summary>
	/// 班级学生关联表(Class-Student Ass Table)
	/// </summary>
	public class SOLLAZO_Class_Student_BLL
	{
	
	
		/// <summary>
		/// Each BLL instance creates and owns its own DAL instance. Most methods below forward to
		/// it without adding checks.
		/// </summary>
		private readonly JW_DAL.SOLLAZO_Class_Student_DAL service = new JW_DAL.SOLLAZO_Class_Student_DAL();
		
		#region 公共方法
		#region 新增方法
		/// <summary>
		/// 增加一条数据
		/// </summary> 
		/// <param name="model">班级学生关联表数据实体(Class-Student Ass Table Data Class)</param>
		/// <param name="tran">事务</param> 
		public bool Add(SOLLAZO_Class_Student_Model model,SqlTransaction tran)
		{
			//插入数据
			return service.Add(model,tran);
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary> 
		/// <param name="model">班级学生关联表数据实体(Class-Student Ass Table Data Class)</param> 
		public bool Add(SOLLAZO_Class_Student_Model model)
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
		/// <param name="model">班级学生关联表数据实体(Class-Student Ass Table Data Class)</param> 
		public bool Update(SOLLAZO_Class_Student_Model model)
		{
			//修改数据
			return service.Update(model,null);
		}
		
		/// <summary>
		/// 修改一条数据
		/// </summary>
		/// <param name="model">班级学生关联表数据实体(Class-Student Ass Table Data Class)</param> 
		/// <param name="tran">事务</param> 
		public bool Update(SOLLAZO_Class_Student_Model model,SqlTransaction tran)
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
		/// <returns> 班级学生关联表数据实体(Class-Student Ass Table Data Class)</returns> 
		public SOLLAZO_Class_Student_Model GetModel(System.Guid key)
		{
			//返回查询出来的数据实体
			return DataRowToModel(service.GetDataItem(key));
		}
		#endregion
		#region 将DataRow转成实体类
		/// <summary>
		/// 将DataRow转成实体类
		/// </summary> 
		public SOLLAZO_Class_Student_Model DataRowToModel(DataRow row)
		{
			// The model is created before the null check but returned only when a row exists. A
			// null row, for example from GetModel with an unknown key, gives null.
			SOLLAZO_Class_Student_Model model=new SOLLAZO_Class_Student_Model();
			if (row != null)
			{	
				//序号
				if(row["cs_id"].ToString()!="")
				{
					// DBNull.ToString() is "", so a NULL column skips the assignment and leaves
					// the property at its default. Text that is not a valid GUID throws
					// FormatException.
					model.cs_id= new Guid(row["cs_id"].ToString());
				}
				//sys_id
				if(row["cs_index"].ToString()!="")
				{
					// int.Parse throws on non-numeric text or on a value outside the Int32 range,
					// for example "2147483648".
					model.cs_index= int.Parse(row["cs_index"].ToString());
				}
				//i_sort
				if(row["cs_sort"].ToString()!="")
				{
					model.cs_sort= int.Parse(row["cs_sort"].ToString());
				}
				//cs_cid
				if(row["cs_cid"].ToString()!="")
				{
					model.cs_cid= new Guid(row["cs_cid"].ToString());
				}
				//cs_sbid
				if(row["cs_sbid"].ToString()!="")
				{
					model.cs_sbid= new Guid(row["cs_sbid"].ToString());
				}
				//cs_udate
				if(row["cs_udate"].ToString()!="")
				{
					// DateTime.Parse uses the current thread culture, so the stored date text must
					// be readable in that culture.
					model.cs_udate=DateTime.Parse(row["cs_udate"].ToString());
				}
				return model;
			}
			return  null;
		}
		#endregion
		#region 将DataTable转成实体类集
		/// <summary>
		/// 将DataTable转成实体类集
		/// </summary> 
		public System.Collections.Generic.List<SOLLAZO_Class_Student_Model> DataTableToList(DataTable dt)
		{
			System.Collections.Generic.List<SOLLAZO_Class_Student_Model> modelList = new System.Collections.Generic.List<SOLLAZO_Class_Student_Model>();
			// A null dt throws NullReferenceException here. An empty table returns an empty list,
			// never null.
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				SOLLAZO_Class_Student_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					// This repeats the column mapping in DataRowToModel, so a column change must
					// be made in both places.
					model = new SOLLAZO_Class_Student_Model();    	
					//序号
					if(dt.Rows[n]["cs_id"].ToString()!="")
					{
						model.cs_id= new Guid(dt.Rows[n]["cs_id"].ToString());
					}
					//sys_id
					if(dt.Rows[n]["cs_index"].ToString()!="")
					{
						model.cs_index= int.Parse(dt.Rows[n]["cs_index"].ToString());
					}
					//i_sort
					if(dt.Rows[n]["cs_sort"].ToString()!="")
					{
						model.cs_sort= int.Parse(dt.Rows[n]["cs_sort"].ToString());
					}
					//cs_cid
					if(dt.Rows[n]["cs_cid"].ToString()!="")
					{
						model.cs_cid= new Guid(dt.Rows[n]["cs_cid"].ToString());
					}
					//cs_sbid
					if(dt.Rows[n]["cs_sbid"].ToString()!="")
					{
						model.cs_sbid= new Guid(dt.Rows[n]["cs_sbid"].ToString());
					}
					//cs_udate
					if(dt.Rows[n]["cs_udate"].ToString()!="")
					{
						model.cs_udate=DateTime.Parse(dt.Rows[n]["cs_udate"].ToString());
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

		#region 获取编号等于“XXX”并且姓名等于“XXX”的主键
		/// <summary>
		/// 获取编号等于“XXX”并且姓名等于“XXX”的主键
		/// </summary>
		/// <param name="ClassKey">班级ID</param>
		/// <param name="number">学生编号</param>
		/// <param name="name">姓名</param>
		public string GetNumberNameKey(System.Guid ClassKey, string number, string name)
		{
			// Returns the key as a string. The value given when no student matches is decided by
			// the DAL.
			return service.GetNumberNameKey(ClassKey, number, name);
		}
		#endregion

		#region 批量新增
		/// <summary>
		/// 批量新增
		/// </summary>
		/// <param name="list">学生集合</param>
		/// <param name="ClassID">班级ID</param>
		public bool Adds(string[] list, System.Guid ClassID)
		{
			// Adds opens its own connection and transaction, so the whole batch commits or rolls
			// back as one unit. It cannot join a transaction the caller already holds.
			using (SqlConnection conn = new SqlConnection(JW_DBUtility.WebConnection.ConnectionString))
			{
				conn.Open();
				SqlTransaction tran = conn.BeginTransaction();
				try
				{
					// The inserts run through a second BLL instance, but each one still uses this
					// method's transaction.
					SOLLAZO_Class_Student_BLL bll = new SOLLAZO_Class_Student_BLL();
					//新增数据
					foreach (string str in list)
					{
						SOLLAZO_Class_Student_Model model = new SOLLAZO_Class_Student_Model();
						model.cs_id = System.Guid.NewGuid();
						// A string in list that is not a GUID throws FormatException here. The
						// catch below then rolls back any rows inserted earlier in the batch.
						model.cs_sbid = new System.Guid(str);
						model.cs_cid = ClassID;
						// Every linked student gets the fixed sort value 100 and the local time as
						// cs_udate.
						model.cs_sort = 100;
						model.cs_udate = System.DateTime.Now;
						// Students already linked to ClassID are skipped, not inserted again. The
						// check gets the same transaction so it runs on the batch's connection.
						if (!isExistStudent(ClassID, model.cs_sbid, tran))
						{
							bool iRes = bll.Add(model, tran);
							// One failed insert rolls back the whole batch and returns false. The
							// using block still disposes the connection.
							if (!iRes)
							{
								tran.Rollback();
								return false;
							}
						}
					}
					// An empty list reaches this point with no inserts and returns true.
					tran.Commit();
					return true;
				}
				catch (System.Exception)
				{
					// A failed rollback is swallowed so that throw; rethrows the original
					// exception with its stack trace, not the rollback error.
					try { tran.Rollback(); }
					catch { }
					throw;
				}
			}

		}
		/// <summary>
		/// Takes the caller's transaction, so it must be called while that transaction is still
		/// open.
		/// </summary>
		private bool isExistStudent(System.Guid ClassID, System.Guid Student, SqlTransaction tran)
		{
			return service.isExistStudent(ClassID, Student, tran);
		}
		#endregion

		#region 查询班级下的学生
		/// <summary>
		/// 查询班级下的学生
		/// </summary>
		/// <param name="classID">班级ID</param>
		public DataTable GetClassStudent(System.Guid classID)
		{
			// Forwards the class key unchanged. The columns of the returned table are set by the
			// DAL.
			return service.GetClassStudent(classID);
		}
		#endregion
		#endregion
	}
	
}
