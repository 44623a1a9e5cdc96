/*
 * Business-layer wrapper for comment records. Each call is forwarded to one SOLLAZO_Comment_DAL,
 * and only the mapping of results to SOLLAZO_Comment_Model is done here. Writes and single deletes
 * come in pairs, with and without a SqlTransaction; the version without one passes null.
 * DataRowToModel and DataTableToList read the same seven columns with the same rules. Among those
 * columns, c_content is copied as text, while the others are parsed into Guid, int or DateTime.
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
	/// 操评价表N25175_Comment
	/// </summary>
	public class SOLLAZO_Comment_BLL
	{
        /// <summary>
        /// A single DAL instance per BLL object, used by every method below.
        /// </summary>
        private readonly JW_DAL.SOLLAZO_Comment_DAL service = new JW_DAL.SOLLAZO_Comment_DAL();

        public bool Add(JW_Model.SOLLAZO_Comment_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model,tran);
        }

        /// <summary>
        /// Same insert with null passed where the transaction would go; the DAL's bool is returned
        /// as is.
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_Comment_Model model)
        {
            return service.Add(model,null);
        }

        public System.Data.DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query,out count);
        }

        /// <summary>
        /// Runs a caller-built MyQuery without paging; PageingQuery above takes the same query plus
        /// a page index and size.
        /// </summary>
        public System.Data.DataTable Query(JW_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }

        public bool Update(JW_Model.SOLLAZO_Comment_Model model)
        {
            return service.Update(model,null);
        }

        public bool Update(JW_Model.SOLLAZO_Comment_Model model, System.Data.SqlClient.SqlTransaction tran)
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

        /// <summary>
        /// Keys are passed as unparsed strings, and the returned count comes from the DAL.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        /// <summary>
        /// A null row from GetDataItem turns into a null model here.
        /// </summary>
        public JW_Model.SOLLAZO_Comment_Model GetModel(System.Guid key)
        {
            return this.DataRowToModel(this.service.GetDataItem(key));
        }

        /// <summary>
        /// DataRow转为Model
        /// </summary>
        /// <param name="row">row</param>
        /// <returns>Model</returns>
        public SOLLAZO_Comment_Model DataRowToModel(DataRow row)
        {
            JW_Model.SOLLAZO_Comment_Model model = new JW_Model.SOLLAZO_Comment_Model();
            if (row != null)
            {
                // DBNull.ToString() is the empty string, so NULL columns are skipped and keep the
                // model default. Malformed Guid text throws FormatException.
                if (row["c_id"].ToString() != "")
                {
                    model.c_id = new Guid(row["c_id"].ToString());
                }
                if (row["c_index"].ToString() != "")
                {
                    model.c_index = int.Parse(row["c_index"].ToString());
                }
                if (row["c_cid"].ToString() != "")
                {
                    model.c_cid = new Guid(row["c_cid"].ToString());
                }
                if (row["c_sort"].ToString() != "")
                {
                    model.c_sort = int.Parse(row["c_sort"].ToString());
                }
                // There is no emptiness check here: a NULL column becomes the empty string rather
                // than null, so NULL and stored empty text look alike to callers.
                model.c_content = row["c_content"].ToString();
                if (row["c_sbid"].ToString() != "")
                {
                    model.c_sbid = new Guid(row["c_sbid"].ToString());
                }
                if (row["c_cdate"].ToString() != "")
                {
                    // The value is formatted by ToString and read back by DateTime.Parse, both
                    // under the current thread culture.
                    model.c_cdate = DateTime.Parse(row["c_cdate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Mirrors DataRowToModel column by column rather than calling it, so the two must be
        /// edited together. An empty table yields an empty list, and a null dt throws at dt.Rows.
        /// </summary>
        public List<SOLLAZO_Comment_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Comment_Model> modelList = new List<SOLLAZO_Comment_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Comment_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_Comment_Model();
                    if (dt.Rows[n]["c_id"].ToString() != "")
                    {
                        model.c_id = new Guid(dt.Rows[n]["c_id"].ToString());
                    }
                    if (dt.Rows[n]["c_index"].ToString() != "")
                    {
                        model.c_index = int.Parse(dt.Rows[n]["c_index"].ToString());
                    }
                    if (dt.Rows[n]["c_cid"].ToString() != "")
                    {
                        model.c_cid = new Guid(dt.Rows[n]["c_cid"].ToString());
                    }
                    if (dt.Rows[n]["c_sort"].ToString() != "")
                    {
                        model.c_sort = int.Parse(dt.Rows[n]["c_sort"].ToString());
                    }
                    model.c_content = dt.Rows[n]["c_content"].ToString();
                    if (dt.Rows[n]["c_sbid"].ToString() != "")
                    {
                        model.c_sbid = new Guid(dt.Rows[n]["c_sbid"].ToString());
                    }
                    if (dt.Rows[n]["c_cdate"].ToString() != "")
                    {
                        model.c_cdate = DateTime.Parse(dt.Rows[n]["c_cdate"].ToString());
                    }

                    // Exactly one model is added per row, so the list keeps the length and order
                    // of dt.Rows.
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
        /// The public name StudentALLComment differs in case from the DAL's StudentAllComment, so
        /// search for both spellings. sb_id goes through unchanged and the table is returned
        /// unmapped.
        /// </summary>
        public DataTable StudentALLComment(Guid sb_id)
        {
            return service.StudentAllComment(sb_id);
        }
	}
}
