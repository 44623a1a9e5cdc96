/*
 * Passes subject adds, updates, deletes, counts and filtered or paged queries straight through to
 * one data-access object, and maps the rows it returns into SOLLAZO_Subject_Model objects.
 * Overloads without a SqlTransaction hand null to the data layer. DataRowToModel and
 * DataTableToList share column rules that skip blank values and also copy s_note. FillDwData
 * builds a MyQuery with id and name columns, using s_sort and s_index as ordering keys, and runs
 * it through Query.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JW_Model;
using JW_DAL;
using JW_DBUtility;
using System.Data.SqlClient;
namespace JW_BLL
{
    /// <summary>
    /// 科目表 业务逻辑类
    /// </summary>
    public class SOLLAZO_Subject_BLL
    {
        /// <summary>
        /// The object's only state: one data-access instance, created with the object and shared by
        /// every method.
        /// </summary>
        private readonly SOLLAZO_Subject_DAL service = new SOLLAZO_Subject_DAL();
        public SOLLAZO_Subject_BLL()
        { }
        #region Basic Method
        /// <summary>
        /// 增
        /// </summary>
        public bool Add(SOLLAZO_Subject_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public bool Add(SOLLAZO_Subject_Model model)
        {
            // Passing null means no caller transaction; the two-argument overload lets this insert
            // join a wider SqlTransaction.
            return service.Add(model, null);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// 查询
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }
        /// <summary>
        /// 修
        /// </summary>
        public bool Update(SOLLAZO_Subject_Model model)
        {
            return service.Update(model, null);
        }
        public bool Update(SOLLAZO_Subject_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        /// <summary>
        /// 删
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // The one-argument delete also hands null as the transaction.
            return service.DeleteItem(key, null);
        }
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        public int DeleteList(string[] keys)
        {
            // Keys are strings rather than Guids, and the count comes back from the data layer
            // unchanged.
            return service.DeleteList(keys);
        }
        #endregion  Basic Method
        #region Extensible Method
        /// <summary>
        /// 得到模型
        /// </summary>
        public SOLLAZO_Subject_Model GetModel(Guid key)
        {
            var row = service.GetDataItem(key);
            // A null row from the data layer becomes a null model, so callers must check before
            // use.
            return DataRowToModel(row);
        }
        /// <summary>
        /// 得到模型
        /// </summary>
        public SOLLAZO_Subject_Model DataRowToModel(DataRow row)
        {
            var model = new SOLLAZO_Subject_Model();
            if (row != null)
            {
                // DBNull prints as an empty string, so a NULL s_id keeps the new model's starting
                // value and new Guid("") is never reached.
                if (row["s_id"].ToString() != "")
                {
                    model.s_id = new Guid(row["s_id"].ToString());
                }
                if (row["s_index"].ToString() != "")
                {
                    // For example, "12" sets s_index to 12; non-numeric text makes int.Parse throw
                    // FormatException.
                    model.s_index = int.Parse(row["s_index"].ToString());
                }
                model.s_name = row["s_name"].ToString();
                if (row["s_sort"].ToString() != "")
                {
                    model.s_sort = int.Parse(row["s_sort"].ToString());
                }
                if (row["s_cdate"].ToString() != "")
                {
                    // The date goes through the current culture's default text form and back, so
                    // fractions of a second are lost.
                    model.s_cdate = DateTime.Parse(row["s_cdate"].ToString());
                }
                // Like s_name, a NULL note becomes an empty string, so the note is never null on a
                // mapped model.
                model.s_note = row["s_note"].ToString();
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
        public List<SOLLAZO_Subject_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Subject_Model> modelList = new List<SOLLAZO_Subject_Model>();
            // dt must not be null; an empty table returns an empty list rather than null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Subject_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Each row gets its own new model, and the column rules mirror DataRowToModel,
                    // so a change to one mapping must be copied to the other.
                    model = new SOLLAZO_Subject_Model();
                    if (dt.Rows[n]["s_id"].ToString() != "")
                    {
                        model.s_id = new Guid(dt.Rows[n]["s_id"].ToString());
                    }
                    if (dt.Rows[n]["s_index"].ToString() != "")
                    {
                        model.s_index = int.Parse(dt.Rows[n]["s_index"].ToString());
                    }
                    model.s_name = dt.Rows[n]["s_name"].ToString();
                    if (dt.Rows[n]["s_sort"].ToString() != "")
                    {
                        model.s_sort = int.Parse(dt.Rows[n]["s_sort"].ToString());
                    }
                    if (dt.Rows[n]["s_cdate"].ToString() != "")
                    {
                        model.s_cdate = DateTime.Parse(dt.Rows[n]["s_cdate"].ToString());
                    }
                    model.s_note = dt.Rows[n]["s_note"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion Extensible Method
        //检查表中是否已有列数据
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            // Arguments go through unchanged; the data layer decides how they form the check.
            return service.isExist(name, param, p_name);
        }
        /// <summary>
        /// 根据一列的条件查询
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        /// <summary>
        /// 根据一列的条件查询
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        //得到最大排序
        public int GetMaxSort()
        {
            // The value comes from the data layer as it stands.
            return service.GetMaxSort();
        }
        //下拉框数据
        public DataTable FillDwData()
        {
            // Selects only id and name, which a drop-down needs for its value and its text, with
            // s_sort added as an ordering key before s_index.
            var from = new MyFrom(SOLLAZO_Subject_DAL.TableName);
            var query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Subject_DAL.s_id);
            query.AddColumn(SOLLAZO_Subject_DAL.s_name);
            query.AddOrder(SOLLAZO_Subject_DAL.s_sort);
            query.AddOrder(SOLLAZO_Subject_DAL.s_index);
            return Query(query);
        }
    }
}
