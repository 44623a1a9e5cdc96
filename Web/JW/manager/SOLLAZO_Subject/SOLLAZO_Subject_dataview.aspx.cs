/*
 * Answers the paging grid's data requests. When both the rows and page parameters are present, it
 * builds a query over the subject table's six columns, sorted by s_index then s_id. It then adds
 * filters from the request through BuildQuery and fetches one page with
 * SOLLAZO_Subject_BLL.PageingQuery. The result is written as JSON, with total holding the full
 * match count and rows holding that page's records, and the response ends. Requests without both
 * parameters get the normal page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_DAL;
using System.Data.SqlClient;
using System.Data.Common;
using JW_Model;
using JW_DBUtility;
using JW_BLL;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_dataview : System.Web.UI.Page
{

    /// <summary>
    /// 页面初始化代码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        //分页表格的查询语句
        if (Request["rows"] != null && Request["page"] != null)
        {
            // rows is the page size and page is the page index; both go through int.Parse, so a
            // non-numeric value raises an exception before any query runs.
            int pageSize = int.Parse(Request["rows"].ToString());
            int pageIndex = int.Parse(Request["page"].ToString());

            JsonObject json = new JsonObject();
            int totalCount = 0;

            SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();
            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Subject_DAL.TableName));
            query.AddColumn(SOLLAZO_Subject_DAL.s_id);
            query.AddColumn(SOLLAZO_Subject_DAL.s_index);
            query.AddColumn(SOLLAZO_Subject_DAL.s_name);
            query.AddColumn(SOLLAZO_Subject_DAL.s_sort);
            query.AddColumn(SOLLAZO_Subject_DAL.s_cdate);
            query.AddColumn(SOLLAZO_Subject_DAL.s_note);
            query.AddOrder(SOLLAZO_Subject_DAL.s_index);
            query.AddOrder(SOLLAZO_Subject_DAL.s_id);
            // Filters must be added before PageingQuery runs, since totalCount and the page data
            // both come from that one call.
            BuildQuery(query);
            DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out totalCount);
            //total为总记录数,rows为查询数据集
            json.Accumulate("total", totalCount);
            JsonArray ja = new JsonArray();
            //因为想实现倒序效果所以循环从大行开始
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                // Walking from the last row to the first means a page returned as A, B, C is
                // written as C, B, A. Only rows inside this page are reordered, while the split
                // into pages still follows the query's sort.
                DataRow row = dt.Rows[i];
                JsonObject j = new JsonObject();
                // The key column is sent under the name id, while the other fields keep their
                // column names; every value is sent as a string.
                j.Accumulate("id", row[SOLLAZO_Subject_DAL.s_id].ToString());
                j.Accumulate("s_index", row[SOLLAZO_Subject_DAL.s_index].ToString());
                j.Accumulate("s_name", row[SOLLAZO_Subject_DAL.s_name].ToString());
                j.Accumulate("s_sort", row[SOLLAZO_Subject_DAL.s_sort].ToString());
                j.Accumulate("s_cdate", row[SOLLAZO_Subject_DAL.s_cdate].ToString());
                j.Accumulate("s_note", row[SOLLAZO_Subject_DAL.s_note].ToString());
                ja.Add(j);
            }

            json.Accumulate("rows", ja);

            Response.Write(json);
            Response.End();
        }
    }


    /// <summary>
    /// 搜索条件构造方法
    /// </summary>
    /// <param name="query"></param>
    public void BuildQuery(MyQuery query)
    {

       // Each filter is added only when its parameter is present and not blank after trimming.
       // s_name matches with Contains, while s_id, s_index, s_sort, s_cdate and s_note must match
       // exactly.
       if (Request["s_id"] != null && Request["s_id"].ToString().Trim() != String.Empty)
        {
          // The Guid constructor, Convert.ToInt32 and DateTime.Parse throw on text that does not
          // fit their format, so a malformed filter value ends the request with an exception.
          query.AddParam(SOLLAZO_Subject_DAL.s_idParam(), new Guid(Request["s_id"].ToString().Trim()),OperType.Equals);
        }

       if (Request["s_index"] != null && Request["s_index"].ToString().Trim() != String.Empty)
        {
          query.AddParam(SOLLAZO_Subject_DAL.s_indexParam(), Convert.ToInt32(Request["s_index"].ToString().Trim()),OperType.Equals);
        }

       if (Request["s_name"] != null && Request["s_name"].ToString().Trim() != String.Empty)
        {
          query.AddParam(SOLLAZO_Subject_DAL.s_nameParam(), Request["s_name"].ToString().Trim(),OperType.Contains);
        }

       if (Request["s_sort"] != null && Request["s_sort"].ToString().Trim() != String.Empty)
        {
          query.AddParam(SOLLAZO_Subject_DAL.s_sortParam(), Convert.ToInt32(Request["s_sort"].ToString().Trim()),OperType.Equals);
        }

       if (Request["s_cdate"] != null && Request["s_cdate"].ToString().Trim() != String.Empty)
        {
          query.AddParam(SOLLAZO_Subject_DAL.s_cdateParam(), System.DateTime.Parse( Request["s_cdate"].ToString().Trim()),OperType.Equals);
        }

       if (Request["s_note"] != null && Request["s_note"].ToString().Trim() != String.Empty)
        {
          query.AddParam(SOLLAZO_Subject_DAL.s_noteParam(), Request["s_note"].ToString().Trim(),OperType.Equals);
        }
 
    }
}
