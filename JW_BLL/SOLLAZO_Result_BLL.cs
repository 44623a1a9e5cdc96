/*
 * Business-layer wrapper for score records. Every storage call is forwarded to one
 * SOLLAZO_Result_DAL, and rows are mapped to SOLLAZO_Result_Model. r_score is parsed as decimal
 * and the other typed columns as Guid, int or DateTime. Like Add, Update and DeleteItem,
 * isExistScore comes with and without a SqlTransaction. That lets a duplicate check be given the
 * same transaction as the write that follows it. StudentAllResult returns an unmapped table for
 * one sb_id key.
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
	/// 学生成绩表N25175_Result
	/// </summary>
	public class SOLLAZO_Result_BLL
	{
        /// <summary>
        /// The single DAL instance all methods forward to.
        /// </summary>
        private readonly JW_DAL.SOLLAZO_Result_DAL service = new JW_DAL.SOLLAZO_Result_DAL();

        /// <summary>
        /// The caller's transaction passes through, so the insert joins the writes grouped under
        /// it.
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_Result_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model,tran);
        }

        public bool Add(JW_Model.SOLLAZO_Result_Model model)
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

        public bool Update(JW_Model.SOLLAZO_Result_Model model)
        {
            return service.Update(model,null);
        }

        public bool Update(JW_Model.SOLLAZO_Result_Model model, System.Data.SqlClient.SqlTransaction tran)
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
        /// A null row from GetDataItem yields a null model, so check before use.
        /// </summary>
        public JW_Model.SOLLAZO_Result_Model GetModel(System.Guid key)
        {
            return this.DataRowToModel(this.service.GetDataItem(key));
        }

        /// <summary>
        /// DataRow转为Model
        /// </summary>
        /// <param name="row">row</param>
        /// <returns>Model</returns>
        public SOLLAZO_Result_Model DataRowToModel(DataRow row)
        {
            JW_Model.SOLLAZO_Result_Model model = new JW_Model.SOLLAZO_Result_Model();
            if (row != null)
            {
                // DBNull.ToString() is "", so NULL columns are skipped and keep their default.
                // Malformed Guid text throws FormatException, and a missing column throws from the
                // DataRow indexer.
                if (row["r_id"].ToString() != "")
                {
                    model.r_id = new Guid(row["r_id"].ToString());
                }
                if (row["r_sbid"].ToString() != "")
                {
                    model.r_sbid = new Guid(row["r_sbid"].ToString());
                }
                if (row["r_ctid"].ToString() != "")
                {
                    model.r_ctid = new Guid(row["r_ctid"].ToString());
                }
                if (row["r_tiid"].ToString() != "")
                {
                    model.r_tiid = new Guid(row["r_tiid"].ToString());
                }
                if (row["r_index"].ToString() != "")
                {
                    model.r_index = int.Parse(row["r_index"].ToString());
                }
                if (row["r_score"].ToString() != "")
                {
                    // If the column holds the decimal 87.50, ToString gives "87.50" and
                    // decimal.Parse returns 87.50m with its scale kept. Both steps use the current
                    // thread culture.
                    model.r_score = decimal.Parse(row["r_score"].ToString());
                }
                if (row["r_udate"].ToString() != "")
                {
                    // ToString and DateTime.Parse both run under the current culture.
                    model.r_udate = DateTime.Parse(row["r_udate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Repeats DataRowToModel's rules for each row rather than calling it, so edit both
        /// together. An empty table yields an empty list, and a null dt throws at dt.Rows.
        /// </summary>
        public List<SOLLAZO_Result_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Result_Model> modelList = new List<SOLLAZO_Result_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Result_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_Result_Model();
                    if (dt.Rows[n]["r_id"].ToString() != "")
                    {
                        model.r_id = new Guid(dt.Rows[n]["r_id"].ToString());
                    }
                    if (dt.Rows[n]["r_sbid"].ToString() != "")
                    {
                        model.r_sbid = new Guid(dt.Rows[n]["r_sbid"].ToString());
                    }
                    if (dt.Rows[n]["r_ctid"].ToString() != "")
                    {
                        model.r_ctid = new Guid(dt.Rows[n]["r_ctid"].ToString());
                    }
                    if (dt.Rows[n]["r_tiid"].ToString() != "")
                    {
                        model.r_tiid = new Guid(dt.Rows[n]["r_tiid"].ToString());
                    }
                    if (dt.Rows[n]["r_index"].ToString() != "")
                    {
                        model.r_index = int.Parse(dt.Rows[n]["r_index"].ToString());
                    }
                    if (dt.Rows[n]["r_score"].ToString() != "")
                    {
                        model.r_score = decimal.Parse(dt.Rows[n]["r_score"].ToString());
                    }
                    if (dt.Rows[n]["r_udate"].ToString() != "")
                    {
                        model.r_udate = DateTime.Parse(dt.Rows[n]["r_udate"].ToString());
                    }

                    // One model per row, so the list matches dt.Rows in length and order.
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
        /// Passing the same transaction used for a following Add or Update puts the check and the
        /// write in one SqlTransaction.
        /// </summary>
        public bool isExistScore(Guid Class_Student, Guid Class_Subject, Guid TestItem, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.isExistScore(Class_Student, Class_Subject, TestItem, tran);
        }

        /// <summary>
        /// Same check with null passed as the transaction.
        /// </summary>
        public bool isExistScore(Guid Class_Student, Guid Class_Subject, Guid TestItem)
        {
            return service.isExistScore(Class_Student, Class_Subject, TestItem, null);
        }

        /// <summary>
        /// sb_id goes through unchanged; the table is returned raw and needs all seven r_ columns
        /// before DataTableToList can map it.
        /// </summary>
        public DataTable StudentAllResult(Guid sb_id)
        {
            return service.StudentAllResult(sb_id);
        }
	}
}
