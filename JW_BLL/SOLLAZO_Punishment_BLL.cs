/*
 * Business-layer wrapper for punishment records. All storage work is forwarded to one
 * SOLLAZO_Punishment_DAL, and DataRow and DataTable results are mapped to
 * SOLLAZO_Punishment_Model. Writes and single deletes come in pairs, one taking a SqlTransaction
 * and one passing null. GetModel chains GetDataItem into DataRowToModel. StudentAllPunishment
 * returns an unmapped table for one sb_id key.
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
	/// 惩罚记录表N25175_Punishment
	/// </summary>
	public class SOLLAZO_Punishment_BLL
	{
        /// <summary>
        /// Created once per BLL object and shared by all methods; no other fields exist.
        /// </summary>
        private readonly JW_DAL.SOLLAZO_Punishment_DAL service = new JW_DAL.SOLLAZO_Punishment_DAL();

        /// <summary>
        /// Forwards the caller's transaction unchanged so this insert can be grouped with other
        /// writes.
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_Punishment_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model,tran);
        }

        public bool Add(JW_Model.SOLLAZO_Punishment_Model model)
        {
            return service.Add(model,null);
        }

        /// <summary>
        /// Page index, size and query go straight through; count is set by the DAL's out parameter.
        /// </summary>
        public System.Data.DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query,out count);
        }

        public System.Data.DataTable Query(JW_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }

        public bool Update(JW_Model.SOLLAZO_Punishment_Model model)
        {
            return service.Update(model,null);
        }

        public bool Update(JW_Model.SOLLAZO_Punishment_Model model, System.Data.SqlClient.SqlTransaction tran)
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
        /// Returns null when GetDataItem gives a null row.
        /// </summary>
        public JW_Model.SOLLAZO_Punishment_Model GetModel(System.Guid key)
        {
            return this.DataRowToModel(this.service.GetDataItem(key));
        }

        /// <summary>
        /// DataRow转为Model
        /// </summary>
        /// <param name="row">row</param>
        /// <returns>Model</returns>
        public SOLLAZO_Punishment_Model DataRowToModel(DataRow row)
        {
            // Built before the null check; it is discarded when row is null.
            JW_Model.SOLLAZO_Punishment_Model model = new JW_Model.SOLLAZO_Punishment_Model();
            if (row != null)
            {
                // DBNull.ToString() gives "", so NULL columns are skipped and keep their default.
                // Non-Guid text throws FormatException.
                if (row["p_id"].ToString() != "")
                {
                    model.p_id = new Guid(row["p_id"].ToString());
                }
                if (row["p_index"].ToString() != "")
                {
                    model.p_index = int.Parse(row["p_index"].ToString());
                }
                if (row["p_sort"].ToString() != "")
                {
                    model.p_sort = int.Parse(row["p_sort"].ToString());
                }
                if (row["p_cid"].ToString() != "")
                {
                    model.p_cid = new Guid(row["p_cid"].ToString());
                }
                // Both text columns are copied without a check, so NULL turns into the empty
                // string, never null.
                model.p_title = row["p_title"].ToString();
                model.p_content = row["p_content"].ToString();
                if (row["p_sbid"].ToString() != "")
                {
                    model.p_sbid = new Guid(row["p_sbid"].ToString());
                }
                if (row["p_cdate"].ToString() != "")
                {
                    // Formatted by ToString and re-parsed by DateTime.Parse, both under the
                    // current thread culture.
                    model.p_cdate = DateTime.Parse(row["p_cdate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Holds the same column rules as DataRowToModel without calling it, so a column change
        /// must be made in both. An empty table gives an empty list, and a null dt throws at
        /// dt.Rows.
        /// </summary>
        public List<SOLLAZO_Punishment_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Punishment_Model> modelList = new List<SOLLAZO_Punishment_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Punishment_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_Punishment_Model();
                    if (dt.Rows[n]["p_id"].ToString() != "")
                    {
                        model.p_id = new Guid(dt.Rows[n]["p_id"].ToString());
                    }
                    if (dt.Rows[n]["p_index"].ToString() != "")
                    {
                        model.p_index = int.Parse(dt.Rows[n]["p_index"].ToString());
                    }
                    if (dt.Rows[n]["p_sort"].ToString() != "")
                    {
                        model.p_sort = int.Parse(dt.Rows[n]["p_sort"].ToString());
                    }
                    if (dt.Rows[n]["p_cid"].ToString() != "")
                    {
                        model.p_cid = new Guid(dt.Rows[n]["p_cid"].ToString());
                    }
                    model.p_title = dt.Rows[n]["p_title"].ToString();
                    model.p_content = dt.Rows[n]["p_content"].ToString();
                    if (dt.Rows[n]["p_sbid"].ToString() != "")
                    {
                        model.p_sbid = new Guid(dt.Rows[n]["p_sbid"].ToString());
                    }
                    if (dt.Rows[n]["p_cdate"].ToString() != "")
                    {
                        model.p_cdate = DateTime.Parse(dt.Rows[n]["p_cdate"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// All three arguments reach the DAL unchanged, and their meaning is decided there.
        /// </summary>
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
        /// sb_id goes through unchanged, and the table comes back without mapping; pass it to
        /// DataTableToList only if all eight p_ columns are present.
        /// </summary>
        public DataTable StudentAllPunishment(Guid sb_id)
        {
            return service.StudentAllPunishment(sb_id);
        }
	}
}
