/*
 * Serves the paged JSON feed for the test item grid and responds only when both "rows" (page size)
 * and "page" are in the request. It builds a MyQuery over the test item table with six columns,
 * ordered by ti_index and then ti_id. BuildQuery adds optional equality filters from the request.
 * PageingQuery then returns one page as a DataTable and the total match count through its out
 * parameter. The output has the shape {"total": count, "rows": [...]}, with each record holding
 * string values and ti_id exposed as "id".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jayrock.Json;
using JW_BLL;
using JW_Model;
using JW_DAL;
using JW_DBUtility;
using System.Data.Common;

public partial class JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on a missing number or non-numeric text, and nothing here catches
            // it.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject obj = new JsonObject();
            int count = 0;
            SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
            MyQuery query = new MyQuery(
                                        new MyFrom(SOLLAZO_TestItem_DAL.TableName));
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_id);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_index);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_sort);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_name);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_udate);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_note);
            query.AddOrder(SOLLAZO_TestItem_DAL.ti_index);
            // ti_id is the second sort key, so rows with equal ti_index values keep a fixed order
            // from one page request to the next.
            query.AddOrder(SOLLAZO_TestItem_DAL.ti_id);
            // Filters must be added before PageingQuery runs, because both the page contents and
            // count depend on them.
            BuildQuery(query);
            // count is set through the out parameter and is reported as "total" for the grid's
            // pager.
            DataTable dt = bll.PageingQuery(page, rows,query,out count);
            obj.Accumulate("total", count);
            JsonArray array = new JsonArray();
            // The loop runs from the last row to the first, so within a page the JSON rows come
            // out in reverse query order. For example, a page holding ti_index 1, 2, 3 is emitted
            // as 3, 2, 1.
            for (int i = dt.Rows.Count - 1; i >=0; i--)
            {
                DataRow row = dt.Rows [i];
 {
                JsonObject record = new JsonObject();

                // ToString on a DBNull cell gives an empty string, so null columns appear as "".
                record.Accumulate("id", row[SOLLAZO_TestItem_DAL.ti_id].ToString());
                record.Accumulate("ti_index", row[SOLLAZO_TestItem_DAL.ti_index].ToString());
                record.Accumulate("ti_sort", row[SOLLAZO_TestItem_DAL.ti_sort].ToString());
                record.Accumulate("ti_name", row[SOLLAZO_TestItem_DAL.ti_name].ToString());
                record.Accumulate("ti_note", row[SOLLAZO_TestItem_DAL.ti_note].ToString());
                // DateTime.ToString uses the server's current culture, so the date text format
                // depends on that setting.
                record.Accumulate("ti_udate",row[SOLLAZO_TestItem_DAL.ti_udate].ToString());

                array.Add(record);
            } }
            obj.Accumulate("rows", array);
            Response.Write(obj);
            Response.End();
        }
    }

    /// <summary>
    /// Each filter is added only when its request value is present and not blank after trimming,
    /// and every one uses OperType.Equals. ti_id is parsed as a Guid, ti_index and ti_sort with
    /// Convert.ToInt32, and ti_udate with DateTime.Parse, so malformed values throw. ti_name is
    /// matched exactly, and ti_note has no filter.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
                    if (Request["ti_id"] != null && Request["ti_id"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_TestItem_DAL.ti_idParam(),
                              new Guid(Request["ti_id"].ToString().Trim()), OperType.Equals);
            }
            if (Request["ti_index"] != null && Request["ti_index"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_TestItem_DAL.ti_indexParam(),
                              Convert.ToInt32(Request["ti_index"].ToString().Trim()), OperType.Equals);
            }
            if (Request["ti_sort"] != null && Request["ti_sort"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_TestItem_DAL.ti_sortParam(),
                              Convert.ToInt32(Request["ti_sort"].ToString().Trim()), OperType.Equals);
            }
            if (Request["ti_name"] != null && Request["ti_name"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_TestItem_DAL.ti_nameParam(),
                              Request["ti_name"].ToString().Trim(), OperType.Equals);
            }
            if (Request["ti_udate"] != null && Request["ti_udate"].ToString().Trim() != string.Empty)
            {
                // DateTime.Parse reads the text under the server's current culture, so the same
                // string can parse differently on differently configured servers.
                query.AddParam(SOLLAZO_TestItem_DAL.ti_udateParam(),
                              DateTime.Parse(Request["ti_udate"].ToString().Trim()), OperType.Equals);
            }
    }
}
