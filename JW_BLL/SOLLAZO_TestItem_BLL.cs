/*
 * Business-layer wrapper for the test item table that mostly forwards calls to one DAL instance
 * kept in a field and converts returned rows into models. Overloads without a SqlTransaction call
 * the same DAL method with null as the transaction. GetModel chains the DAL's GetDataItem into
 * DataRowToModel, and FillDwData builds a query and runs it through Query. DataRowToModel and
 * DataTableToList hold the same column-to-property mapping, so a column change must be made in
 * both.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using JW_Model;
using JW_DBUtility;

namespace JW_BLL
{
    /// <summary>
    /// 显检_检查项目表
    /// </summary>
    public class SOLLAZO_TestItem_BLL
    {
        //与DB交互DAL操作
        private readonly JW_DAL.SOLLAZO_TestItem_DAL service = new JW_DAL.SOLLAZO_TestItem_DAL();
        #region  常用

        /// <summary>
        /// Takes a caller-supplied transaction; the parameterless overload below reaches the same
        /// DAL call with null in its place.
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_TestItem_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }



        /// <summary>
        /// 添加一条数据
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_TestItem_Model model)
        {
            return service.Add(model, null);
        }


        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // The DAL fills count through the out parameter; the returned table holds the
            // requested page of rows.
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }

        public bool Update(JW_Model.SOLLAZO_TestItem_Model model)
        {
            return service.Update(model, null);
        }
        public bool Update(JW_Model.SOLLAZO_TestItem_Model model, SqlTransaction tran)
        {
            return service.Update(model,tran);
        }
        public bool DeleteItem(Guid key)
        {
            return service.DeleteItem(key, null);
        }

        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }

        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }





        #endregion  ExtensionMethod
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public JW_Model.SOLLAZO_TestItem_Model GetModel(Guid key)
        {
            // When GetDataItem returns null, DataRowToModel also returns null, so callers must
            // check the result before use.
            return DataRowToModel(service.GetDataItem(key));
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public JW_Model.SOLLAZO_TestItem_Model DataRowToModel(DataRow row)
        {
            JW_Model.SOLLAZO_TestItem_Model model = new JW_Model.SOLLAZO_TestItem_Model();
            // A null row yields null, not an empty model.
            if (row != null)
            {
                // DBNull.ToString() gives "", so a NULL column skips the parse and leaves the
                // model's default value.
                if (row["ti_id"].ToString() != "")
                {
                    // new Guid throws a FormatException on text that is not GUID-shaped.
                    model.ti_id = new Guid(row["ti_id"].ToString());
                }
                if (row["ti_index"].ToString() != "")
                {
                    // int.Parse throws on text such as "3.5", so the column must hold whole
                    // numbers.
                    model.ti_index = int.Parse(row["ti_index"].ToString());
                }
                if (row["ti_sort"].ToString() != "")
                {
                    model.ti_sort = int.Parse(row["ti_sort"].ToString());
                }
                // Name and note are copied without a check, so a NULL becomes "" rather than null.
                model.ti_name = row["ti_name"].ToString();
                if (row["ti_udate"].ToString() != "")
                {
                    // DateTime.Parse reads the text using the current culture's date format.
                    model.ti_udate = DateTime.Parse(row["ti_udate"].ToString());
                }
                model.ti_note = row["ti_note"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到对象实体列表
        /// </summary>
        public List<JW_Model.SOLLAZO_TestItem_Model> DataTableToList(DataTable dt)
        {
            List<JW_Model.SOLLAZO_TestItem_Model> modelList = new List<JW_Model.SOLLAZO_TestItem_Model>();
            // A table with no rows returns an empty list, never null; a null dt throws here.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                JW_Model.SOLLAZO_TestItem_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new JW_Model.SOLLAZO_TestItem_Model();
                    // Same per-column rules as DataRowToModel, applied to each row in turn.
                    if (dt.Rows[n]["ti_id"].ToString() != "")
                    {
                        model.ti_id = new Guid(dt.Rows[n]["ti_id"].ToString());
                    }
                    if (dt.Rows[n]["ti_index"].ToString() != "")
                    {
                        model.ti_index = int.Parse(dt.Rows[n]["ti_index"].ToString());
                    }
                    if (dt.Rows[n]["ti_sort"].ToString() != "")
                    {
                        model.ti_sort = int.Parse(dt.Rows[n]["ti_sort"].ToString());
                    }
                    model.ti_name = dt.Rows[n]["ti_name"].ToString();
                    if (dt.Rows[n]["ti_udate"].ToString() != "")
                    {
                        model.ti_udate = DateTime.Parse(dt.Rows[n]["ti_udate"].ToString());
                    }
                    model.ti_note = dt.Rows[n]["ti_note"].ToString();

                    modelList.Add(model);
                }
            }
            return modelList;
        }


        public bool isExist(string name, SqlParameter param, string p_name)
        {
            return service.isExist(name, param,p_name);
        }

        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }

        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
           return service.GetWhereCount(sqlParameter, value, operType);
        }

        public int GetMaxSort()
        {
            return service.GetMaxSort();
        }

        public DataTable FillDwData()
        {
            // Only ti_id and ti_name are selected, so this table cannot go through
            // DataTableToList, which also reads ti_index, ti_sort, ti_udate and ti_note.
            MyQuery query = new MyQuery(new MyFrom(JW_DAL.SOLLAZO_TestItem_DAL.TableName));
            query.AddColumn(JW_DAL.SOLLAZO_TestItem_DAL.ti_id);
            query.AddColumn(JW_DAL.SOLLAZO_TestItem_DAL.ti_name);
            // Ordering by ti_sort first, then ti_index: two rows with ti_sort 1 come out by
            // ascending ti_index.
            query.AddOrder(JW_DAL.SOLLAZO_TestItem_DAL.ti_sort);
            query.AddOrder(JW_DAL.SOLLAZO_TestItem_DAL.ti_index);
            // Runs through Query, so the rows come from the DAL's QueryData.
            return Query(query);
           
        }
    }
}
