/*
 * Business layer for the links between teachers and classes. Each row pairs a class id (tc_cid)
 * with a teacher id (tc_tbid), plus tc_sort, tc_index and tc_cdate. Most methods forward to one
 * SOLLAZO_TeacherClass_DAL instance, and DataRowToModel and DataTableToList map its rows onto
 * SOLLAZO_TeacherClass_Model with the same empty-value rules. getTeacher reads in the other
 * direction, passing the class id to SOLLAZO_TeacherBasic_BLL to get the teacher records linked to
 * that class.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JW_DBUtility;
using JW_Model;
using JW_DAL;

namespace JW_BLL
{
	/// <summary>
	/// SOLLAZO_TeacherClass 的摘要说明。
	/// </summary>
	public class SOLLAZO_TeacherClass_BLL
	{
		private readonly SOLLAZO_TeacherClass_DAL service = new SOLLAZO_TeacherClass_DAL();
		public SOLLAZO_TeacherClass_BLL()
		{
		}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(JW_Model.SOLLAZO_TeacherClass_Model model,System.Data.SqlClient.SqlTransaction tran)
		{
			// tran is passed through as is; committing or rolling it back is left to the caller.
			return service.Add(model,tran);
		}
        public bool Add(JW_Model.SOLLAZO_TeacherClass_Model model)
        {
            // Same insert with null as the transaction.
            return service.Add(model,null);
        }

        /// <summary>
        /// 分页获取数据列表.
        /// </summary>
        /// <param name="pageindex">要获取的页码</param>
        /// <param name="pagesize">每页显示数据的条数</param>
        /// <param name="count">总条数</param>
        /// <returns>tablename:"SOLLAZO_TeacherClass"</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }

        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }



		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(JW_Model.SOLLAZO_TeacherClass_Model model)
		{
			return service.Update(model,null);
		}
        public bool Update(JW_Model.SOLLAZO_TeacherClass_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{			
			return service.DeleteItem(key, null);
		}
        public bool DeleteItem(Guid key, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }



		/// <summary>
		/// 批量删除数据
		/// </summary>
		public int DeleteList(string[] keys)
        {
            return service.DeleteList( keys);
		}

        ///<summary>
        ///获得某个对象实体
        ///</summary>
        public JW_Model.SOLLAZO_TeacherClass_Model GetModel(Guid key)
        {
            // A null row from GetDataItem maps to a null model.
            return DataRowToModel(service.GetDataItem(key));
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public JW_Model.SOLLAZO_TeacherClass_Model DataRowToModel(DataRow row)
		{
			JW_Model.SOLLAZO_TeacherClass_Model model=new JW_Model.SOLLAZO_TeacherClass_Model();
			if (row != null)
			{
				// NULL columns read as empty strings and are skipped, leaving defaults. A
				// non-empty value that is not a Guid makes new Guid throw FormatException.
				if(row["tc_id"].ToString()!="")
				{
					model.tc_id= new Guid(row["tc_id"].ToString());
				}
				if(row["tc_sort"].ToString()!="")
				{
					// int.Parse throws on any non-integer text in tc_sort or tc_index.
					model.tc_sort=int.Parse(row["tc_sort"].ToString());
				}
				if(row["tc_index"].ToString()!="")
				{
					model.tc_index=int.Parse(row["tc_index"].ToString());
				}
				if(row["tc_cid"].ToString()!="")
				{
					model.tc_cid= new Guid(row["tc_cid"].ToString());
				}
				if(row["tc_tbid"].ToString()!="")
				{
					model.tc_tbid= new Guid(row["tc_tbid"].ToString());
				}
				if(row["tc_cdate"].ToString()!="")
				{
					// DateTime.Parse reads the date with the current culture.
					model.tc_cdate=DateTime.Parse(row["tc_cdate"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// 　　Method tableToList
		///    功    能：数据表对象换成实体对象集合.
		/// </summary>
		public List<JW_Model.SOLLAZO_TeacherClass_Model> DataTableToList(DataTable dt)
		{
			List<JW_Model.SOLLAZO_TeacherClass_Model> modelList = new List<JW_Model.SOLLAZO_TeacherClass_Model>();
			// A null table throws on dt.Rows; an empty one returns an empty list.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				JW_Model.SOLLAZO_TeacherClass_Model model;
				for (int i = 0; i < rowsCount; i++)
				{
					model = new JW_Model.SOLLAZO_TeacherClass_Model();
					// Same mapping as DataRowToModel but written separately, so a column change
					// must be made in both.
					if(dt.Rows[i]["tc_id"].ToString()!="")
					{
						model.tc_id= new Guid(dt.Rows[i]["tc_id"].ToString());
					}
					if(dt.Rows[i]["tc_sort"].ToString()!="")
					{
						model.tc_sort=int.Parse(dt.Rows[i]["tc_sort"].ToString());
					}
					if(dt.Rows[i]["tc_index"].ToString()!="")
					{
						model.tc_index=int.Parse(dt.Rows[i]["tc_index"].ToString());
					}
					if(dt.Rows[i]["tc_cid"].ToString()!="")
					{
						model.tc_cid= new Guid(dt.Rows[i]["tc_cid"].ToString());
					}
					if(dt.Rows[i]["tc_tbid"].ToString()!="")
					{
						model.tc_tbid= new Guid(dt.Rows[i]["tc_tbid"].ToString());
					}
					if(dt.Rows[i]["tc_cdate"].ToString()!="")
					{
						model.tc_cdate=DateTime.Parse(dt.Rows[i]["tc_cdate"].ToString());
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion  BasicMethod
		
		#region ExtensionMethod


        /// <summary>
        /// 指定的列是否有重复数据行.返回true则说明存在该数据行,否则不存在.通常用于在增加记录时判断指定列的数据是否存在
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="param">SQlParameter Class Type</param>
        /// <param name="p_name">要过滤的列值</param>
        public bool isExist(string name, System.Data.SqlClient.SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }


        /// <summary>
        /// 根据条件返回查询结果集
        /// </summary>
        public DataTable GetWhereDataTable(System.Data.SqlClient.SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        /// <summary>
        /// 根据条件返回查询结果集
        /// </summary>
        public DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }

        /// <summary>
        /// 根据条件返回查询集的数据行数
        /// </summary>
        public int GetWhereCount(System.Data.SqlClient.SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }   
        #endregion ExtensionMethod





        /// <summary>
        /// Goes through SOLLAZO_TeacherBasic_BLL.GetClassManagerTeacher, which reads this link
        /// table by tc_cid. Each teacher tied to class c_id appears once even if linked by several
        /// rows, and a class with no links gives an empty list.
        /// </summary>
        public List<SOLLAZO_TeacherBasic_Model> getTeacher(Guid c_id)
        {
            SOLLAZO_TeacherBasic_BLL tbll = new SOLLAZO_TeacherBasic_BLL();
            DataTable teacher = tbll.GetClassManagerTeacher(c_id);
            return tbll.DataTableToList(teacher);
        }
        /// <summary>
        /// 验证指定班级下是否存在该班主任
        /// </summary>
      public   bool  isExistClassTeacher(Guid  tc_cid,Guid tb_id)
        {
            // Passes the class and teacher ids to the data layer, which decides whether such a
            // pairing exists.
            return service.isExistClassTeacher(tc_cid, tb_id);
        }

	}
}
