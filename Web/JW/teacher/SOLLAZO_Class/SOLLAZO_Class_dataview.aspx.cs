/*
 * Returns one page of the current teacher's classes as JSON when the request carries both "rows"
 * and "page". Page_Load joins the class table to the term, grade and teacher-class tables and
 * selects and sorts the columns. It then lets BuildQuery add optional filters from request fields,
 * adds the teacher filter and pages the result. It writes an object with "total" and "rows" and
 * ends the response, so a paged request gets only JSON.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_DAL;
using JW_DBUtility;
using System.Data.SqlClient;
using Jayrock.Json;

public partial class JW_teacher_SOLLAZO_Class_SOLLAZO_Class_dataview : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        // Both paging fields must be present; otherwise nothing here runs and the page renders
        // normally.
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on a missing number or non-numeric text. "rows" is passed as the
            // page size and "page" as the page index to PageingQuery.
            int size = int.Parse(Request["rows"].ToString());
            int index = int.Parse(Request["page"].ToString());
            JsonObject json = new JsonObject();
            int Counts = 0;
            SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
            MyFrom from = new MyFrom(SOLLAZO_Class_DAL.TableName);
            from.InnerJoin(SOLLAZO_Class_DAL.TableName, SOLLAZO_Term_DAL.TableName, SOLLAZO_Class_DAL.c_tid, SOLLAZO_Term_DAL.t_id);
            from.InnerJoin(SOLLAZO_Class_DAL.TableName, SOLLAZO_Grade_DAL.TableName, SOLLAZO_Class_DAL.c_grade, SOLLAZO_Grade_DAL.g_id);
            // Being an inner join, this drops classes with no teacher-class link, so only linked
            // classes can be returned.
            from.InnerJoin(SOLLAZO_Class_DAL.TableName, SOLLAZO_TeacherClass_DAL.TableName, SOLLAZO_Class_DAL.c_id, SOLLAZO_TeacherClass_DAL.tc_cid);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Class_DAL.c_id);
            query.AddColumn(SOLLAZO_Term_DAL.t_name);
            query.AddColumn(SOLLAZO_Grade_DAL.g_name);
            query.AddColumn(SOLLAZO_Class_DAL.c_index);
            query.AddColumn(SOLLAZO_Class_DAL.c_name);
            query.AddColumn(SOLLAZO_Class_DAL.c_sort);
            query.AddColumn(SOLLAZO_Class_DAL.c_cdate);
            // t_index is selected and is the first sort key, but it is not copied into the JSON.
            query.AddColumn(SOLLAZO_Term_DAL.t_index);
            query.AddOrder(SOLLAZO_Term_DAL.t_index);
            query.AddOrder(SOLLAZO_Class_DAL.c_index);
            BuildQuery(query);
            // This is added after BuildQuery, so the teacher restriction applies whatever filters
            // the request sent. The user value must parse as a Guid, or this throws.
            query.AddParam(SOLLAZO_TeacherClass_DAL.tc_tbidParam(), new Guid(SOLLAZO_TeacherBasic_BLL.getUser(SOLLAZO_TeacherBasic_BLL.Teacher)), OperType.Equals);
            // Counts receives the number of matching rows across all pages, while dt holds only
            // the requested page.
            DataTable dt = bll.PageingQuery(index, size, query, out Counts);
            json.Accumulate("total", Counts);
            JsonArray cs = new JsonArray();
            // This walks the page from last row to first, so the JSON reverses the query order.
            // For example, term indexes 1, 1, 2 come out as 2, 1, 1.
            for(int i=dt.Rows.Count-1;i>=0;i--)
            {   DataRow row=dt.Rows[i];
                JsonObject item = new JsonObject();
                item.Accumulate("id", row[SOLLAZO_Class_DAL.c_id].ToString());
                // The "c_tid" and "c_grade" keys carry the term and grade names, not their ids.
                item.Accumulate("c_tid", row[SOLLAZO_Term_DAL.t_name].ToString());
                item.Accumulate("c_grade", row[SOLLAZO_Grade_DAL.g_name].ToString());
                item.Accumulate("c_index", row[SOLLAZO_Class_DAL.c_index].ToString());
                item.Accumulate("c_name", row[SOLLAZO_Class_DAL.c_name].ToString());
                item.Accumulate("c_sort", row[SOLLAZO_Class_DAL.c_sort].ToString());
                item.Accumulate("c_cdate", row[SOLLAZO_Class_DAL.c_cdate].ToString());
                cs.Add(item);
            }
            json.Accumulate("rows", cs);
            Response.Write(json);
            Response.End();
        }
    }
    /// <summary>
    /// Each field that is present and not blank after trimming adds one equality filter. A missing
    /// or whitespace-only field adds none. Malformed Guid, integer or date text throws, so the
    /// request fails instead of ignoring the filter.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["c_id"] != null && Request["c_id"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_idParam(), new Guid(Request["c_id"].ToString().Trim()), OperType.Equals);
        if (Request["c_tid"] != null && Request["c_tid"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_tidParam(), new Guid(Request["c_tid"].ToString().Trim()), OperType.Equals);
        if (Request["c_grade"] != null && Request["c_grade"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_gradeParam(), new Guid(Request["c_grade"].ToString().Trim()), OperType.Equals);
        if (Request["c_index"] != null && Request["c_index"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_indexParam(), Convert.ToInt32(Request["c_index"].ToString().Trim()), OperType.Equals);
        // This is an exact equality match on the trimmed name, not a partial match.
        if (Request["c_name"] != null && Request["c_name"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_nameParam(), Request["c_name"].ToString().Trim(), OperType.Equals);
        if (Request["c_sort"] != null && Request["c_sort"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_sortParam(), Convert.ToInt32(Request["c_sort"].ToString().Trim()), OperType.Equals);
        if (Request["c_cdate"] != null && Request["c_cdate"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_Class_DAL.c_cdateParam(), DateTime.Parse(Request["c_cdate"].ToString().Trim()), OperType.Equals);
    }
}
