/*
 * Business-layer wrapper for class-subject records. Every data call is forwarded to one
 * SOLLAZO_Class_Subject_DAL held in service, and the only work done here is turning returned
 * DataRow and DataTable results into SOLLAZO_Class_Subject_Model objects. Add, Update and
 * DeleteItem each come in two overloads: one takes a SqlTransaction and the other passes null in
 * its place. Callers that group several writes hand the same transaction to each call. GetModel
 * chains GetDataItem into DataRowToModel, and DataTableToList applies the same column rules to
 * every row of a table.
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
	/// 上课班级_课程表N25175_Class_Subject
	/// </summary>
	public class SOLLAZO_Class_Subject_BLL
	{
        /// <summary>
        /// Created with the BLL instance and shared by every method; the class keeps no other
        /// state.
        /// </summary>
        private readonly JW_DAL.SOLLAZO_Class_Subject_DAL service = new JW_DAL.SOLLAZO_Class_Subject_DAL();

        /// <summary>
        /// The caller's transaction is passed through unchanged, so this insert sits in whatever
        /// SqlTransaction the other calls share.
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_Class_Subject_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model,tran);
        }

        public bool Add(JW_Model.SOLLAZO_Class_Subject_Model model)
        {
            return service.Add(model,null);
        }

        /// <summary>
        /// The paging arguments and the query go through unchanged, and count is set only by the
        /// DAL's out parameter.
        /// </summary>
        public System.Data.DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query,out count);
        }

        public System.Data.DataTable Query(JW_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }

        public bool Update(JW_Model.SOLLAZO_Class_Subject_Model model)
        {
            return service.Update(model,null);
        }

        public bool Update(JW_Model.SOLLAZO_Class_Subject_Model model, System.Data.SqlClient.SqlTransaction tran)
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
        /// Keys are strings here, not Guids, and reach the DAL unparsed; the int result is the
        /// DAL's own.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        /// <summary>
        /// A null row from GetDataItem makes DataRowToModel return null, so callers must check
        /// before use.
        /// </summary>
        public JW_Model.SOLLAZO_Class_Subject_Model GetModel(System.Guid key)
        {
            return this.DataRowToModel(this.service.GetDataItem(key));
        }

        /// <summary>
        /// DataRow转为Model
        /// </summary>
        /// <param name="row">row</param>
        /// <returns>Model</returns>
        public SOLLAZO_Class_Subject_Model DataRowToModel(DataRow row)
        {
            // The model is built before the null check; when row is null it is dropped and null is
            // returned, not an empty model.
            JW_Model.SOLLAZO_Class_Subject_Model model = new JW_Model.SOLLAZO_Class_Subject_Model();
            if (row != null)
            {
                // A database NULL arrives as DBNull, whose ToString() is the empty string, so the
                // property keeps its default. Text that is not a valid Guid throws
                // FormatException, and a missing column name throws from the DataRow indexer.
                if (row["ct_id"].ToString() != "")
                {
                    model.ct_id = new Guid(row["ct_id"].ToString());
                }
                if (row["ct_index"].ToString() != "")
                {
                    // int.Parse accepts only whole numbers in Int32 range: "12" gives 12, "12.0"
                    // throws FormatException and "2147483648" throws OverflowException.
                    model.ct_index = int.Parse(row["ct_index"].ToString());
                }
                if (row["ct_sort"].ToString() != "")
                {
                    model.ct_sort = int.Parse(row["ct_sort"].ToString());
                }
                if (row["ct_cid"].ToString() != "")
                {
                    model.ct_cid = new Guid(row["ct_cid"].ToString());
                }
                if (row["ct_sid"].ToString() != "")
                {
                    model.ct_sid = new Guid(row["ct_sid"].ToString());
                }
                if (row["ct_tbid"].ToString() != "")
                {
                    model.ct_tbid = new Guid(row["ct_tbid"].ToString());
                }
                if (row["ct_udate"].ToString() != "")
                {
                    model.ct_udate = DateTime.Parse(row["ct_udate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This repeats DataRowToModel's column rules for each row instead of calling it, so a
        /// column change must be made in both places. An empty table gives an empty list, and a
        /// null dt throws at dt.Rows.
        /// </summary>
        public List<SOLLAZO_Class_Subject_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Class_Subject_Model> modelList = new List<SOLLAZO_Class_Subject_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Class_Subject_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_Class_Subject_Model();
                    if (dt.Rows[n]["ct_id"].ToString() != "")
                    {
                        model.ct_id = new Guid(dt.Rows[n]["ct_id"].ToString());
                    }
                    if (dt.Rows[n]["ct_index"].ToString() != "")
                    {
                        model.ct_index = int.Parse(dt.Rows[n]["ct_index"].ToString());
                    }
                    if (dt.Rows[n]["ct_sort"].ToString() != "")
                    {
                        model.ct_sort = int.Parse(dt.Rows[n]["ct_sort"].ToString());
                    }
                    if (dt.Rows[n]["ct_cid"].ToString() != "")
                    {
                        model.ct_cid = new Guid(dt.Rows[n]["ct_cid"].ToString());
                    }
                    if (dt.Rows[n]["ct_sid"].ToString() != "")
                    {
                        model.ct_sid = new Guid(dt.Rows[n]["ct_sid"].ToString());
                    }
                    if (dt.Rows[n]["ct_tbid"].ToString() != "")
                    {
                        model.ct_tbid = new Guid(dt.Rows[n]["ct_tbid"].ToString());
                    }
                    if (dt.Rows[n]["ct_udate"].ToString() != "")
                    {
                        model.ct_udate = DateTime.Parse(dt.Rows[n]["ct_udate"].ToString());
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

        /// <summary>
        /// The three GetWhere methods take the same parameter, value and OperType triple and differ
        /// only in returning a table, one row or a count.
        /// </summary>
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
        public bool isExistSubject(Guid classID, Guid subjectID)
        {
            return service.isExistSubject(classID, subjectID);
        }
        public string GetNameKey(Guid ClassKey, string SubjectName)
        {
            return service.GetNameKey(ClassKey, SubjectName);
        }

        //获取班级课程信息
        public DataTable GetClassSubject(Guid ClassKey)
        {
            // The table comes back raw; it can go through DataTableToList only if it holds all
            // seven ct_ columns that method reads.
            return service.GetClassSubject(ClassKey);
        }
	}
}
