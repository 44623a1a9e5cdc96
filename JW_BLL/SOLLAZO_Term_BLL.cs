/*
 * Business layer for term records, each tied to a school year through t_syid and ordered by
 * t_sort, then t_index. Create, update, delete and lookup calls forward to one SOLLAZO_Term_DAL
 * instance. Rows come back either as DataTables or as SOLLAZO_Term_Model objects through
 * DataRowToModel and DataTableToList. The query helpers at the end build a MyQuery against the
 * term table, add columns, ordering and an optional year filter, and run it through Query.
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
	/// SOLLAZO_Term 的摘要说明。
	/// </summary>
	public class SOLLAZO_Term_BLL
	{
		private readonly SOLLAZO_Term_DAL service = new SOLLAZO_Term_DAL();
		public SOLLAZO_Term_BLL()
		{
		}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(JW_Model.SOLLAZO_Term_Model model,System.Data.SqlClient.SqlTransaction tran)
		{
			// tran passes through unchanged; the caller decides whether to commit.
			return service.Add(model,tran);
		}

        public bool Add(JW_Model.SOLLAZO_Term_Model model)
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
        /// <returns>tablename:"SOLLAZO_Term"</returns>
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
		public bool Update(JW_Model.SOLLAZO_Term_Model model)
		{
			return service.Update(model,null);
		}

        public bool Update(JW_Model.SOLLAZO_Term_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{			
			return service.DeleteItem(key,null);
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
        public JW_Model.SOLLAZO_Term_Model GetModel(Guid key)
        {
            // Null from GetDataItem becomes a null model.
            return DataRowToModel(service.GetDataItem(key));
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public JW_Model.SOLLAZO_Term_Model DataRowToModel(DataRow row)
		{
			JW_Model.SOLLAZO_Term_Model model=new JW_Model.SOLLAZO_Term_Model();
			if (row != null)
			{
				// Empty or NULL values are skipped, so t_id and t_syid keep their defaults. A
				// non-Guid string throws FormatException.
				if(row["t_id"].ToString()!="")
				{
					model.t_id= new Guid(row["t_id"].ToString());
				}
				if(row["t_syid"].ToString()!="")
				{
					model.t_syid= new Guid(row["t_syid"].ToString());
				}
				if(row["t_index"].ToString()!="")
				{
					model.t_index=int.Parse(row["t_index"].ToString());
				}
				// t_name is copied as text, so a NULL name becomes an empty string.
				model.t_name=row["t_name"].ToString();
				if(row["t_sort"].ToString()!="")
				{
					model.t_sort=int.Parse(row["t_sort"].ToString());
				}
				if(row["t_cdate"].ToString()!="")
				{
					// DateTime.Parse follows the current culture.
					model.t_cdate=DateTime.Parse(row["t_cdate"].ToString());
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
		public List<JW_Model.SOLLAZO_Term_Model> DataTableToList(DataTable dt)
		{
			List<JW_Model.SOLLAZO_Term_Model> modelList = new List<JW_Model.SOLLAZO_Term_Model>();
			// A null dt throws; an empty table returns an empty list.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				JW_Model.SOLLAZO_Term_Model model;
				for (int i = 0; i < rowsCount; i++)
				{
					model = new JW_Model.SOLLAZO_Term_Model();
					// This duplicates the DataRowToModel mapping, so keep both in step when
					// columns change.
					if(dt.Rows[i]["t_id"].ToString()!="")
					{
						model.t_id= new Guid(dt.Rows[i]["t_id"].ToString());
					}
					if(dt.Rows[i]["t_syid"].ToString()!="")
					{
						model.t_syid= new Guid(dt.Rows[i]["t_syid"].ToString());
					}
					if(dt.Rows[i]["t_index"].ToString()!="")
					{
						model.t_index=int.Parse(dt.Rows[i]["t_index"].ToString());
					}
					model.t_name=dt.Rows[i]["t_name"].ToString();
					if(dt.Rows[i]["t_sort"].ToString()!="")
					{
						model.t_sort=int.Parse(dt.Rows[i]["t_sort"].ToString());
					}
					if(dt.Rows[i]["t_cdate"].ToString()!="")
					{
						model.t_cdate=DateTime.Parse(dt.Rows[i]["t_cdate"].ToString());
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
        /// 获取当前学年下的学期
        /// </summary>
        public List<JW_Model.SOLLAZO_Term_Model> GetTermNode(Guid year)
        {
            // Reads every column of the terms whose t_syid equals year. The two AddOrder calls
            // make t_sort the first key and t_index the tie-breaker. Two terms with t_sort 1 and
            // t_index 2 and 1 come back as index 1, then 2.
            MyFrom from = new MyFrom(SOLLAZO_Term_DAL.TableName);
            MyQuery query=new MyQuery(from);
            query.AddColumn("*");
            query.AddParam(SOLLAZO_Term_DAL.t_syidParam(), year);
            query.AddOrder(SOLLAZO_Term_DAL.t_sort);
            query.AddOrder(SOLLAZO_Term_DAL.t_index);
            DataTable dt = Query(query);
            // An empty result table gives an empty list, not null.
            return DataTableToList(dt);
        }
        /// <summary>
        /// 验证该学期是否存在，通常用于在删除该记录前验证
        /// </summary>
        public   bool  isExistTerm(Guid key)
        {
            return service.isExistTerm(key);
        }
        /// <summary>
        /// 获取当前排序中的最大序号
        /// </summary>
        public int GetMaxSort()
        {
            return service.GetMaxSort();
        }
         /// <summary>
        /// 获得学年下的 学期数据表
        /// </summary>
        public DataTable FillDwData(Guid year)
        {
            // Returns only t_id and t_name for one year, in the same t_sort, t_index order as
            // GetTermNode.
            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Term_DAL.TableName));
			query.AddColumn(SOLLAZO_Term_DAL.t_id);
			query.AddColumn(SOLLAZO_Term_DAL.t_name);
			query.AddOrder(SOLLAZO_Term_DAL.t_sort);
            query.AddOrder(SOLLAZO_Term_DAL.t_index);
            query.AddParam (SOLLAZO_Term_DAL .t_syidParam(),year);
			return Query(query);
        }

        /// <summary>
        /// 获得学年学期
        /// </summary>
        public DataTable GetSchoolYearTerm(Guid year)
         {
             // Builds the same query as FillDwData: t_id and t_name for one year, ordered by
             // t_sort, then t_index. A change to one must be repeated in the other for them to
             // stay alike.
             MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Term_DAL.TableName));
             query.AddColumn(SOLLAZO_Term_DAL.t_id);
             query.AddColumn(SOLLAZO_Term_DAL.t_name);
             query.AddOrder(SOLLAZO_Term_DAL.t_sort);
             query.AddOrder(SOLLAZO_Term_DAL.t_index);
             query.AddParam(SOLLAZO_Term_DAL.t_syidParam(), year);
             return Query(query);
         }

         public DataTable GetDwData()
         {
             // Same columns and order as FillDwData but with no year filter. Terms of every school
             // year come back mixed together, ordered by t_sort, then t_index.
             MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Term_DAL.TableName));
             query.AddColumn(SOLLAZO_Term_DAL.t_id);
             query.AddColumn(SOLLAZO_Term_DAL.t_name);
             query.AddOrder(SOLLAZO_Term_DAL.t_sort);
             query.AddOrder(SOLLAZO_Term_DAL.t_index);
             return Query(query);
         }
	}
}
