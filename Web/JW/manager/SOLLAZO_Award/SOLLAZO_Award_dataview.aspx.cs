/*
 * Returns one page of award records as JSON, joining each award to its student's name and number.
 * Page_Load reads rows and page and builds a MyQuery over the join. BuildQuery then adds filters
 * from the request, an optional class limit follows, and PageingQuery returns the page and the
 * total count. The reply has the shape {total, rows}, with each row flattened to strings. Requests
 * without both rows and page get no JSON.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_DBUtility;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_Common;
using Jayrock.Json;
using System.Data.Common;

public partial class JW_manager_SOLLAZO_Award_SOLLAZO_Award_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on non-numeric input, so both values must be integers. For example,
            // rows=20 with page=3 asks PageingQuery for page 3 at 20 records per page.
            int pageSize = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());

            JsonObject JsonData = new JsonObject();
            int TotalCount = 0;
            SOLLAZO_Award_BLL bll = new SOLLAZO_Award_BLL();
            MyFrom from = new MyFrom(SOLLAZO_Award_DAL.TableName);
            // An inner join on a_sbid = sb_id, so an award with no matching student row is left
            // out.
            from.InnerJoin(SOLLAZO_Award_DAL.TableName, SOLLAZO_StudentBasic_DAL.TableName, SOLLAZO_Award_DAL.a_sbid, SOLLAZO_StudentBasic_DAL.sb_id);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Award_DAL.a_id);
            query.AddColumn(SOLLAZO_Award_DAL.a_index);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_number);
            query.AddColumn(SOLLAZO_Award_DAL.a_sort);
            query.AddColumn(SOLLAZO_Award_DAL.a_title);
            query.AddColumn(SOLLAZO_Award_DAL.a_content);
            query.AddColumn(SOLLAZO_Award_DAL.a_cdate);
            query.AddOrder(SOLLAZO_Award_DAL.a_index);
            // a_id breaks ties in a_index, so the order of records is fully determined across
            // pages.
            query.AddOrder(SOLLAZO_Award_DAL.a_id);
            BuildQuery(query);
            // This id is a class id matched against a_cid. Blank or missing means no class limit,
            // and a malformed Guid throws.
            if (Request["id"] != null && Request["id"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_Award_DAL.a_cidParam(), new Guid(Request["id"].ToString().Trim()), OperType.Equals);
            }
            // TotalCount comes back through the out parameter and is sent as total beside this
            // page's rows.
            DataTable table = bll.PageingQuery(page, pageSize, query, out TotalCount);
            JsonData.Accumulate("total", TotalCount);
            JsonArray rows = new JsonArray();

            // Walks the page backwards, so rows come out in reverse of the query order within this
            // page. a_index is selected and ordered on but not sent.
            for (int i = table.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = table.Rows[i];
                JsonObject item = new JsonObject();
                item.Accumulate("id", dr[SOLLAZO_Award_DAL.a_id].ToString());
                item.Accumulate("sb_name", dr[SOLLAZO_StudentBasic_DAL.sb_name].ToString());
                item.Accumulate("a_sort", dr[SOLLAZO_Award_DAL.a_sort].ToString());
                item.Accumulate("a_title", dr[SOLLAZO_Award_DAL.a_title].ToString());
                item.Accumulate("a_content", dr[SOLLAZO_Award_DAL.a_content].ToString());
                // Keeps only the text before the first space of the date's string form, which
                // drops the time part.
                item.Accumulate("a_cdate", dr[SOLLAZO_Award_DAL.a_cdate].ToString().Split(' ')[0]);
                item.Accumulate("sb_number", dr[SOLLAZO_StudentBasic_DAL.sb_number].ToString());
                rows.Add(item);
            }
            JsonData.Accumulate("rows", rows);
            Response.Write(JsonData);
            Response.End();
        }
    }

    /// <summary>
    /// Adds one condition for each non-blank request parameter, and blank or missing ones add
    /// nothing. Student name and number match with Contains, and every other field matches with
    /// Equals, so a title or content filter needs the exact stored text. Guid, integer and date
    /// values are parsed here and throw on malformed input.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["sb_name"] != null && Request["sb_name"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nameParam(), Request["sb_name"].ToString().Trim(), OperType.Contains);

        }

        if (Request["sb_number"] != null && Request["sb_number"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_StudentBasic_DAL.sb_numberParam(), Request["sb_number"].ToString().Trim(), OperType.Contains);

        }

        if (Request["a_sbid"] != null && Request["a_sbid"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_Award_DAL.a_sbidParam(), new Guid(Request["a_sbid"].ToString().Trim()), OperType.Equals);

        }

        if (Request["a_id"] != null && Request["a_id"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_Award_DAL.a_idParam(), new Guid(Request["a_id"].ToString().Trim()), OperType.Equals);

        }

        if (Request["a_index"] != null && Request["a_index"].ToString().Trim() != string.Empty)
        {
             // Convert.ToInt32 throws on non-numeric text, so a_index and a_sort must be whole
             // numbers.
             query.AddParam(SOLLAZO_Award_DAL.a_indexParam(), Convert.ToInt32(Request["a_index"].ToString().Trim()), OperType.Equals);

        }

        if (Request["a_sort"] != null && Request["a_sort"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_Award_DAL.a_sortParam(), Convert.ToInt32(Request["a_sort"].ToString().Trim()), OperType.Equals);

        }

        if (Request["a_title"] != null && Request["a_title"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_Award_DAL.a_titleParam(), Request["a_title"].ToString().Trim(), OperType.Equals);

        }

        if (Request["a_content"] != null && Request["a_content"].ToString().Trim() != string.Empty)
        {
             query.AddParam(SOLLAZO_Award_DAL.a_contentParam(), Request["a_content"].ToString().Trim(), OperType.Equals);

        }

        if (Request["a_cdate"] != null && Request["a_cdate"].ToString().Trim() != string.Empty)
        {
             // DateTime.Parse accepts the date in the server's culture format and throws when it
             // cannot read it.
             query.AddParam(SOLLAZO_Award_DAL.a_cdateParam(), DateTime.Parse(Request["a_cdate"].ToString().Trim()), OperType.Equals);
        }

    }
}
