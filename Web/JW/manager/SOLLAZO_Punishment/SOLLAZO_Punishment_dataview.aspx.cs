/*
 * Paging endpoint that returns punishment records as JSON when both rows and page are supplied. It
 * builds a query joining punishments to student records on the student id, then selects punishment
 * and student columns ordered by p_id. BuildQuery adds filters taken from request parameters, and
 * an optional id parameter filters by class before PageingQuery runs the page. The reply holds
 * total, which PageingQuery sets through its out parameter, and rows. Each row carries the record
 * id, the student's name and number, and the sort, title, content and date. Requests missing rows
 * or page get no output from this code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_Model;
using JW_Common;
using Jayrock.Json;
using System.Data.Common;
using JW_DAL;
using JW_DBUtility;

public partial class JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_dataview : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);

        if (Request["rows"] != null && Request["page"] != null)
        {
            // rows is the page size and page the page number. Both go through int.Parse, which
            // throws on non-numeric text.
            int pageSize = int.Parse(Request["rows"].ToString());
            int currentPage = int.Parse(Request["page"].ToString());
            JsonObject ret = new JsonObject();
            int totalRows = 0;
            SOLLAZO_Punishment_BLL bll = new SOLLAZO_Punishment_BLL();
            #region 查询语句定义
            MyFrom f = new MyFrom(SOLLAZO_Punishment_DAL.TableName);
            // The inner join means a punishment whose p_sbid matches no student record is left out
            // of both the rows and the total.
            f.InnerJoin(SOLLAZO_Punishment_DAL.TableName, SOLLAZO_StudentBasic_DAL.TableName, SOLLAZO_Punishment_DAL.p_sbid, SOLLAZO_StudentBasic_DAL.sb_id);
            MyQuery query = new MyQuery(f);

            query.AddColumn(SOLLAZO_Punishment_DAL.p_id);
            query.AddColumn(SOLLAZO_Punishment_DAL.p_index);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_number);
            query.AddColumn(SOLLAZO_Punishment_DAL.p_sort);
            query.AddColumn(SOLLAZO_Punishment_DAL.p_title);
            query.AddColumn(SOLLAZO_Punishment_DAL.p_content);
            query.AddColumn(SOLLAZO_Punishment_DAL.p_cdate);
            query.AddOrder(SOLLAZO_Punishment_DAL.p_id);
            // Filters are added after the column and order setup. Every non-empty parameter adds
            // one condition.
            BuildQuery(query);/*附加的查询条件*/

            if (Request["id"] != null && Request["id"].ToString().Trim() != string.Empty)
            {
                // This id is the class id matched against p_cid. It is separate from the p_id
                // filter in BuildQuery.
                query.AddParam(SOLLAZO_Punishment_DAL.p_cidParam(), new Guid(Request["id"].ToString().Trim()), OperType.Equals);
            }
            /*支持多个参数*/
            #endregion

            DataTable dt = bll.PageingQuery(currentPage, pageSize, query, out totalRows);

            ret.Accumulate("total", totalRows);
            JsonArray rows = new JsonArray();
            // Rows are walked from last to first, so the JSON array is in reverse of the table
            // order. Table rows A, B, C come out as C, B, A.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                JsonObject jr = new JsonObject();

                jr.Accumulate("id", dr[SOLLAZO_Punishment_DAL.p_id].ToString());
                jr.Accumulate("sb_name", dr[SOLLAZO_StudentBasic_DAL.sb_name].ToString());
                jr.Accumulate("sb_number", dr[SOLLAZO_StudentBasic_DAL.sb_number].ToString());
                jr.Accumulate("p_sort", dr[SOLLAZO_Punishment_DAL.p_sort].ToString());
                jr.Accumulate("p_title", dr[SOLLAZO_Punishment_DAL.p_title].ToString());
                jr.Accumulate("p_content", dr[SOLLAZO_Punishment_DAL.p_content].ToString());
                // Only the text before the first space is kept. A value rendered as a date
                // followed by a time keeps just its date part.
                jr.Accumulate("p_cdate", dr[SOLLAZO_Punishment_DAL.p_cdate].ToString().Split(new char[]{' '})[0]);

                rows.Add(jr);
            }
            ret.Accumulate("rows", rows);

            // total is the count over all matching rows, while rows holds only the current page.
            Response.Write(ret.ToString());
            Response.End();
        }
    }

    /// 通过Request参数构造查询条件

    public void BuildQuery(MyQuery query)
    {
        // Name and number use Contains for partial matches, while the other fields below use
        // Equals.
        if (Request["sb_name"] != null && Request["sb_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nameParam(), Request["sb_name"].ToString().Trim(), OperType.Contains);
        }

        if (Request["sb_number"] != null && Request["sb_number"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_numberParam(), Request["sb_number"].ToString().Trim(), OperType.Contains);
        }
        if (Request["p_sbid"] != null && Request["p_sbid"].ToString().Trim() != string.Empty)
        {
            // GUID and number filters parse the raw text. Malformed input throws and is not caught
            // on this page.
            query.AddParam(SOLLAZO_Punishment_DAL.p_sbidParam(), new Guid(Request["p_sbid"].ToString().Trim()), OperType.Equals);
        }
        if (Request["p_id"] != null && Request["p_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Punishment_DAL.p_idParam(), new Guid(Request["p_id"].ToString().Trim()), OperType.Equals);
        }
        if (Request["p_index"] != null && Request["p_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Punishment_DAL.p_indexParam(), Convert.ToInt32(Request["p_index"].ToString().Trim()), OperType.Equals);
        }
        if (Request["p_sort"] != null && Request["p_sort"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Punishment_DAL.p_sortParam(), Convert.ToInt32(Request["p_sort"].ToString().Trim()), OperType.Equals);
        }
        // Title and content must match the trimmed input exactly.
        if (Request["p_title"] != null && Request["p_title"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Punishment_DAL.p_titleParam(), Request["p_title"].ToString().Trim(), OperType.Equals);
        }
        if (Request["p_content"] != null && Request["p_content"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Punishment_DAL.p_contentParam(), Request["p_content"].ToString().Trim(), OperType.Equals);
        }
        if (Request["p_cdate"] != null && Request["p_cdate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse uses the server culture and throws on text it cannot read.
            query.AddParam(SOLLAZO_Punishment_DAL.p_cdateParam(), DateTime.Parse(Request["p_cdate"].ToString().Trim()), OperType.Equals);
        }
    }

}
