/*
 * Business-layer wrapper for grade records. Standard CRUD, paging and filter calls are forwarded
 * to one SOLLAZO_Grade_DAL, and rows are mapped to SOLLAZO_Grade_Model. Two grade-specific helpers
 * sit on top: GetMaxSort, which forwards to the DAL, and GetDwData. GetDwData builds its own
 * MyQuery from the DAL's table and column names and runs it through Query. Transactional overloads
 * sit beside overloads that pass null instead.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using JW_DBUtility;//Please add references
using JW_Model;
namespace JW_BLL
{
	/// <summary>
	/// 年级N25175_Grade
	/// </summary>
	public class SOLLAZO_Grade_BLL
	{
        /// <summary>
        /// The one DAL object every method forwards to; nothing else is stored.
        /// </summary>
        private readonly JW_DAL.SOLLAZO_Grade_DAL service = new JW_DAL.SOLLAZO_Grade_DAL();

        /// <summary>
        /// Lets this insert join the caller's SqlTransaction alongside other writes.
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_Grade_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model,tran);
        }

        public bool Add(JW_Model.SOLLAZO_Grade_Model model)
        {
            return service.Add(model,null);
        }

        public System.Data.DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query,out count);
        }

        public System.Data.DataTable Query(JW_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }

        public bool Update(JW_Model.SOLLAZO_Grade_Model model)
        {
            return service.Update(model,null);
        }

        public bool Update(JW_Model.SOLLAZO_Grade_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Update(model,tran);
        }

        public bool DeleteItem(System.Guid key)
        {
            return service.DeleteItem(key,null);
        }

        public bool DeleteItem(System.Guid key, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.DeleteItem(key,tran);
        }

        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        /// <summary>
        /// Null from GetDataItem becomes null here, so check the result.
        /// </summary>
        public JW_Model.SOLLAZO_Grade_Model GetModel(System.Guid key)
        {
            return this.DataRowToModel(this.service.GetDataItem(key));
        }

        /// <summary>
        /// DataRow转为Model
        /// </summary>
        /// <param name="row">row</param>
        /// <returns>Model</returns>
        public SOLLAZO_Grade_Model DataRowToModel(DataRow row)
        {
            JW_Model.SOLLAZO_Grade_Model model = new JW_Model.SOLLAZO_Grade_Model();
            if (row != null)
            {
                // NULL columns become "" through DBNull.ToString() and are skipped, leaving the
                // default. Bad Guid text throws FormatException, and a missing column throws
                // ArgumentException.
                if (row["g_id"].ToString() != "")
                {
                    model.g_id = new Guid(row["g_id"].ToString());
                }
                if (row["g_index"].ToString() != "")
                {
                    model.g_index = int.Parse(row["g_index"].ToString());
                }
                // g_name is copied without a check, so NULL becomes the empty string.
                model.g_name = row["g_name"].ToString();
                if (row["g_sort"].ToString() != "")
                {
                    model.g_sort = int.Parse(row["g_sort"].ToString());
                }
                if (row["g_cdate"].ToString() != "")
                {
                    model.g_cdate = DateTime.Parse(row["g_cdate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Repeats DataRowToModel's rules per row instead of calling it; change both together. An
        /// empty table gives an empty list.
        /// </summary>
        public List<SOLLAZO_Grade_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Grade_Model> modelList = new List<SOLLAZO_Grade_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Grade_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_Grade_Model();
                    if (dt.Rows[n]["g_id"].ToString() != "")
                    {
                        model.g_id = new Guid(dt.Rows[n]["g_id"].ToString());
                    }
                    if (dt.Rows[n]["g_index"].ToString() != "")
                    {
                        model.g_index = int.Parse(dt.Rows[n]["g_index"].ToString());
                    }
                    model.g_name = dt.Rows[n]["g_name"].ToString();
                    if (dt.Rows[n]["g_sort"].ToString() != "")
                    {
                        model.g_sort = int.Parse(dt.Rows[n]["g_sort"].ToString());
                    }
                    if (dt.Rows[n]["g_cdate"].ToString() != "")
                    {
                        model.g_cdate = DateTime.Parse(dt.Rows[n]["g_cdate"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }

        public bool isExist(string name, System.Data.SqlClient.SqlParameter param, string p_name)
        {
            return service.isExist(name,param,p_name);
        }

        public System.Data.DataTable GetWhereDataTable(System.Data.SqlClient.SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        public System.Data.DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }

        public int GetWhereCount(System.Data.SqlClient.SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
        {
            return service.GetWhereCount(sqlParameter,value,operType);
        }

        /// <summary>
        /// Returns the DAL's int unchanged; what it gives for an empty table is decided there.
        /// </summary>
        public int GetMaxSort()
        {
            return service.GetMaxSort();
        }

        /// <summary>
        /// Selects only g_id and g_name, ordered by g_sort and then g_index for ties, without
        /// paging. Because g_index, g_sort and g_cdate are absent, this table cannot go through
        /// DataTableToList, which reads those columns and would throw.
        /// </summary>
        public DataTable GetDwData()
        {
            MyFrom from=new MyFrom(JW_DAL.SOLLAZO_Grade_DAL.TableName);
            MyQuery query=new MyQuery(from);
            query.AddColumn(JW_DAL.SOLLAZO_Grade_DAL.g_id);
            query.AddColumn(JW_DAL.SOLLAZO_Grade_DAL.g_name);
            query.AddOrder(JW_DAL.SOLLAZO_Grade_DAL.g_sort);
            query.AddOrder(JW_DAL.SOLLAZO_Grade_DAL.g_index);
            return Query(query);
        }
	}
}
