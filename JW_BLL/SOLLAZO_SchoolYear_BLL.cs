/*
 * Passes school-year adds, updates, deletes, counts and filtered or paged queries straight through
 * to one data-access object, and turns the rows it returns into SOLLAZO_SchoolYear_Model objects.
 * Each write has an overload without a SqlTransaction, which hands null to the data layer in place
 * of a caller's transaction. DataRowToModel and DataTableToList apply the same column rules,
 * skipping blank values. GetYearNode, FillDwData and FillDwDataInvertedOrder build MyQuery objects
 * over the table with sy_sort and sy_index as ordering keys, and run them through Query.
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
    /// 学年表 业务逻辑类
    /// </summary>
    public class SOLLAZO_SchoolYear_BLL
    {
        /// <summary>
        /// The object's only state: one data-access instance, created with the object and used by
        /// every method below.
        /// </summary>
        private readonly SOLLAZO_SchoolYear_DAL service = new SOLLAZO_SchoolYear_DAL();
        public SOLLAZO_SchoolYear_BLL()
        { }
        #region Basic Method
        /// <summary>
        /// 增
        /// </summary>
        public bool Add(SOLLAZO_SchoolYear_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public bool Add(SOLLAZO_SchoolYear_Model model)
        {
            // Passing null means no caller transaction; use the other overload to group this
            // insert with other statements on one SqlTransaction.
            return service.Add(model, null);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // count comes back from the data layer as an out value; pageindex and pagesize go
            // through unchanged, so their base and bounds are whatever the data layer expects.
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
        public bool Update(SOLLAZO_SchoolYear_Model model)
        {
            return service.Update(model, null);
        }
        public bool Update(SOLLAZO_SchoolYear_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        /// <summary>
        /// 删
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Like Add and Update, the one-argument form hands null as the transaction.
            return service.DeleteItem(key, null);
        }
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        public int DeleteList(string[] keys)
        {
            // Keys arrive as strings, not Guids, and the returned int comes back from the data
            // layer unchanged.
            return service.DeleteList(keys);
        }
        #endregion  Basic Method
        #region Extensible Method
        /// <summary>
        /// 得到模型
        /// </summary>
        public SOLLAZO_SchoolYear_Model GetModel(Guid key)
        {
            var row = service.GetDataItem(key);
            // A null row from the data layer becomes a null model in DataRowToModel, so callers
            // must check the result.
            return DataRowToModel(row);
        }
        /// <summary>
        /// 得到模型
        /// </summary>
        public SOLLAZO_SchoolYear_Model DataRowToModel(DataRow row)
        {
            var model = new SOLLAZO_SchoolYear_Model();
            if (row != null)
            {
                // A DBNull column turns into an empty string through ToString, so this check
                // leaves a NULL sy_id at the new model's starting value and keeps new Guid("")
                // from throwing.
                if (row["sy_id"].ToString() != "")
                {
                    model.sy_id = new Guid(row["sy_id"].ToString());
                }
                if (row["sy_index"].ToString() != "")
                {
                    // For example, the text "3" sets sy_index to 3; non-numeric text makes
                    // int.Parse throw FormatException.
                    model.sy_index = int.Parse(row["sy_index"].ToString());
                }
                // No blank check is needed here: a NULL name simply becomes an empty string.
                model.sy_name = row["sy_name"].ToString();
                if (row["sy_sort"].ToString() != "")
                {
                    model.sy_sort = int.Parse(row["sy_sort"].ToString());
                }
                if (row["sy_cdate"].ToString() != "")
                {
                    // The date round-trips through the current culture's default text form, which
                    // holds no fractions of a second, so those are lost.
                    model.sy_cdate = DateTime.Parse(row["sy_cdate"].ToString());
                }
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
        public List<SOLLAZO_SchoolYear_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_SchoolYear_Model> modelList = new List<SOLLAZO_SchoolYear_Model>();
            // dt must not be null; an empty table skips the loop and returns an empty list, not
            // null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_SchoolYear_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Each row gets its own new model, and the column rules repeat those of
                    // DataRowToModel, so a change to one mapping must also be made in the other.
                    model = new SOLLAZO_SchoolYear_Model();
                    if (dt.Rows[n]["sy_id"].ToString() != "")
                    {
                        model.sy_id = new Guid(dt.Rows[n]["sy_id"].ToString());
                    }
                    if (dt.Rows[n]["sy_index"].ToString() != "")
                    {
                        model.sy_index = int.Parse(dt.Rows[n]["sy_index"].ToString());
                    }
                    model.sy_name = dt.Rows[n]["sy_name"].ToString();
                    if (dt.Rows[n]["sy_sort"].ToString() != "")
                    {
                        model.sy_sort = int.Parse(dt.Rows[n]["sy_sort"].ToString());
                    }
                    if (dt.Rows[n]["sy_cdate"].ToString() != "")
                    {
                        model.sy_cdate = DateTime.Parse(dt.Rows[n]["sy_cdate"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion Extensible Method
        //检查表中是否已有列数据
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            // The three arguments go through unchanged; how they form the existence check is
            // decided in the data layer.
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
        //得到节点列表
        public List<SOLLAZO_SchoolYear_Model> GetYearNode()
        {
            // Selects every column, with sy_sort added as an ordering key before sy_index, and the
            // list keeps the row order the query returns.
            var from = new MyFrom(SOLLAZO_SchoolYear_DAL.TableName);
            var query = new MyQuery(from);
            query.AddColumn("*");
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_sort);
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_index);
            DataTable dt = Query(query);
            return DataTableToList(dt);
        }
        //得到最大排序
        public int GetMaxSort()
        {
            // The result comes from the data layer as it stands.
            return service.GetMaxSort();
        }
        //得到下拉框数据
        public DataTable FillDwData()
        {
            var from = new MyFrom(SOLLAZO_SchoolYear_DAL.TableName);
            var query = new MyQuery(from);
            // Only the id and name are selected, and the ordering keys match GetYearNode, so
            // drop-downs list years in the same sequence as the node list.
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_id);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_sort);
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_index);
            return Query(query);
        }

        //得到下拉框数据，带倒排序
        public DataTable FillDwDataInvertedOrder()
        {
            var from = new MyFrom(SOLLAZO_SchoolYear_DAL.TableName);
            var query = new MyQuery(from);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_id);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
            // The only difference from FillDwData is the true passed with both ordering keys,
            // which gives the inverted order named in the comment above.
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_sort,true);
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_index,true);
            return Query(query);
        }
    }
}
