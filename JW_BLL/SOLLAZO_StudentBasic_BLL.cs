/*
 * Business layer for student records that forwards its data operations to one
 * SOLLAZO_StudentBasic_DAL instance and converts the rows it returns into
 * SOLLAZO_StudentBasic_Model objects. Add, Update and DeleteItem each come as a pair: one overload
 * takes the caller's SqlTransaction, and the other passes null in its place. GetModel,
 * GetNumberModel and GetStudent each fetch a single DataRow and share DataRowToModel, so a row
 * that is not found becomes a null model. DataTableToList repeats the same column mapping for
 * every row of a table.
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
    /// 学生基本信息 业务逻辑类
    /// </summary>
    public class SOLLAZO_StudentBasic_BLL
    {
        /// <summary>
        /// Created with each BLL instance and shared by all of its methods; being readonly, it
        /// cannot be replaced after construction.
        /// </summary>
        private readonly SOLLAZO_StudentBasic_DAL service = new SOLLAZO_StudentBasic_DAL();
        public SOLLAZO_StudentBasic_BLL()
        { }
        #region Basic Method
        /// <summary>
        /// 增
        /// </summary>
        public bool Add(SOLLAZO_StudentBasic_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public bool Add(SOLLAZO_StudentBasic_Model model)
        {
            // Same as the overload above, but null is passed where that overload passes the
            // caller's transaction.
            return service.Add(model, null);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // count is an out parameter assigned by the DAL call and handed back to the caller
            // unchanged.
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
        public bool Update(SOLLAZO_StudentBasic_Model model)
        {
            return service.Update(model, null);
        }
        public bool Update(SOLLAZO_StudentBasic_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        /// <summary>
        /// 删
        /// </summary>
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
            // Unlike DeleteItem, keys arrive as strings rather than Guids, and the DAL's int
            // result is returned as it is.
            return service.DeleteList(keys);
        }
        #endregion  Basic Method
        #region Extensible Method
        /// <summary>
        /// 得到模型
        /// </summary>
        public SOLLAZO_StudentBasic_Model GetModel(Guid key)
        {
            var row = service.GetDataItem(key);
            // The row from GetDataItem goes straight to DataRowToModel, so a null row gives a null
            // model here too.
            return DataRowToModel(row);
        }
        /// <summary>
        /// 得到模型
        /// </summary>
        public SOLLAZO_StudentBasic_Model DataRowToModel(DataRow row)
        {
            var model = new SOLLAZO_StudentBasic_Model();
            if (row != null)
            {
                // ToString on a DBNull value yields "", so this check skips null columns and
                // leaves the model's default value; non-empty text that is not a valid Guid makes
                // the Guid constructor throw.
                if (row["sb_id"].ToString() != "")
                {
                    model.sb_id = new Guid(row["sb_id"].ToString());
                }
                if (row["sb_index"].ToString() != "")
                {
                    // int.Parse throws on non-numeric text; a column holding "12" gives sb_index
                    // 12.
                    model.sb_index = int.Parse(row["sb_index"].ToString());
                }
                // Text columns are copied with no null check, so a DBNull column becomes "" rather
                // than null.
                model.sb_year = row["sb_year"].ToString();
                model.sb_number = row["sb_number"].ToString();
                model.sb_name = row["sb_name"].ToString();
                model.sb_sex = row["sb_sex"].ToString();
                if (row["sb_bdate"].ToString() != "")
                {
                    // DateTime.Parse reads the column's string form using the current culture's
                    // date format.
                    model.sb_bdate = DateTime.Parse(row["sb_bdate"].ToString());
                }
                if (row["sb_rxdate"].ToString() != "")
                {
                    model.sb_rxdate = DateTime.Parse(row["sb_rxdate"].ToString());
                }
                model.sb_native = row["sb_native"].ToString();
                model.sb_lxdh = row["sb_lxdh"].ToString();
                model.sb_address = row["sb_address"].ToString();
                model.sb_ybyxx = row["sb_ybyxx"].ToString();
                model.sb_zp = row["sb_zp"].ToString();
                if (row["sb_cdate"].ToString() != "")
                {
                    model.sb_cdate = DateTime.Parse(row["sb_cdate"].ToString());
                }
                model.sb_note = row["sb_note"].ToString();
                model.sb_pass = row["sb_pass"].ToString();
                return model;
            }
            else
            {
                // A missing row yields null rather than an empty model, so callers must check the
                // result before using it.
                return null;
            }
        }
        /// <summary>
        /// 得到对象实体列表
        /// </summary>
        public List<SOLLAZO_StudentBasic_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_StudentBasic_Model> modelList = new List<SOLLAZO_StudentBasic_Model>();
            // dt must not be null; an empty table skips the loop and returns an empty list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_StudentBasic_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_StudentBasic_Model();
                    // This maps the same columns in the same way as DataRowToModel, so a column
                    // change in one method must be mirrored in the other.
                    if (dt.Rows[n]["sb_id"].ToString() != "")
                    {
                        model.sb_id = new Guid(dt.Rows[n]["sb_id"].ToString());
                    }
                    if (dt.Rows[n]["sb_index"].ToString() != "")
                    {
                        model.sb_index = int.Parse(dt.Rows[n]["sb_index"].ToString());
                    }
                    model.sb_year = dt.Rows[n]["sb_year"].ToString();
                    model.sb_number = dt.Rows[n]["sb_number"].ToString();
                    model.sb_name = dt.Rows[n]["sb_name"].ToString();
                    model.sb_sex = dt.Rows[n]["sb_sex"].ToString();
                    if (dt.Rows[n]["sb_bdate"].ToString() != "")
                    {
                        model.sb_bdate = DateTime.Parse(dt.Rows[n]["sb_bdate"].ToString());
                    }
                    if (dt.Rows[n]["sb_rxdate"].ToString() != "")
                    {
                        model.sb_rxdate = DateTime.Parse(dt.Rows[n]["sb_rxdate"].ToString());
                    }
                    model.sb_native = dt.Rows[n]["sb_native"].ToString();
                    model.sb_lxdh = dt.Rows[n]["sb_lxdh"].ToString();
                    model.sb_address = dt.Rows[n]["sb_address"].ToString();
                    model.sb_ybyxx = dt.Rows[n]["sb_ybyxx"].ToString();
                    model.sb_zp = dt.Rows[n]["sb_zp"].ToString();
                    model.sb_note = dt.Rows[n]["sb_note"].ToString();
                    if (dt.Rows[n]["sb_cdate"].ToString() != "")
                    {
                        model.sb_cdate = DateTime.Parse(dt.Rows[n]["sb_cdate"].ToString());
                    }
                    model.sb_pass = dt.Rows[n]["sb_pass"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion Extensible Method
        //检查表中是否已有列数据
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }
        /// <summary>
        /// 根据一列的条件查询
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The single-column filter is built from sqlParameter, value and operType by the DAL;
            // the table comes back unchanged.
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
        //从编号得到学生
        public SOLLAZO_StudentBasic_Model GetNumberModel(string key)
        {
            // Filters on sb_number equal to key; if no row matches, the null row becomes a null
            // model.
            var row = GetWhereDataRow(SOLLAZO_StudentBasic_DAL.sb_numberParam(), key, OperType.Equals);
            return DataRowToModel(row);


        }

        //获得学生账户
        public SOLLAZO_StudentBasic_Model GetStudent(string number,string pass)
        {
            // The DAL matches on number and pass together; if no row matches, DataRowToModel
            // returns null, so a null result means no student was found for that pair.
            var row = service.GetStudent(number,pass);
            return DataRowToModel(row);
        }
    }
}
