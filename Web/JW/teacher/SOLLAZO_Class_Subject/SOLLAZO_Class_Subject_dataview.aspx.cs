/*
 * Returns one page of class-subject records as JSON, with total holding the full match count and
 * rows holding the page. The class-subject table is inner-joined to the class, subject and teacher
 * tables so that each row carries the three names. Filters come from BuildQuery for any non-blank
 * column parameter, plus an optional class id, and PageingQuery runs the query for the requested
 * page. Nothing is written unless both rows and page are present.
 */
using System;
using System.Web;
using System.Web.SessionState;
using JW_DBUtility;
using JW_BLL;
using JW_DAL;
using JW_Common;
using Jayrock.Json;
using System.Data;
using JW_Model;

public class JW_teacher_SOLLAZO_Class_Subject_SOLLAZO_Class_Subject_dataview

 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on non-numeric text, so rows=abc fails the request rather than
            // falling back to a default.
            int rows = int.Parse(Request["rows"].ToString());//每页记录数
            int page = int.Parse(Request["page"].ToString());//页数
            JsonObject result = new JsonObject();//返回值
            int out_totalCount = 0;//返回总数

            JW_DBUtility.MyFrom frm = new MyFrom(SOLLAZO_Class_Subject_DAL.TableName);

            // Inner joins drop any link whose class, subject or teacher row is missing, so such
            // records appear neither in rows nor in total.
            frm.InnerJoin(SOLLAZO_Class_Subject_DAL.TableName, SOLLAZO_Class_DAL.TableName, SOLLAZO_Class_Subject_DAL.ct_cid, SOLLAZO_Class_DAL.c_id);
            frm.InnerJoin(SOLLAZO_Class_Subject_DAL.TableName, SOLLAZO_Subject_DAL.TableName, SOLLAZO_Class_Subject_DAL.ct_sid, SOLLAZO_Subject_DAL.s_id);
            frm.InnerJoin(SOLLAZO_Class_Subject_DAL.TableName, SOLLAZO_TeacherBasic_DAL.TableName, SOLLAZO_Class_Subject_DAL.ct_tbid, SOLLAZO_TeacherBasic_DAL.tb_id);

            JW_DBUtility.MyQuery query = new MyQuery(frm);

            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_id);
            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_index);
            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_sort);
            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_cid);
            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_sid);
            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_tbid);

            query.AddColumn(SOLLAZO_Class_DAL.c_name);
            query.AddColumn(SOLLAZO_Subject_DAL.s_name);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_name);

            query.AddColumn(SOLLAZO_Class_Subject_DAL.ct_udate);
            query.AddOrder(SOLLAZO_Class_Subject_DAL.ct_index);
            // ct_id orders records that share the same ct_index.
            query.AddOrder(SOLLAZO_Class_Subject_DAL.ct_id);
            BuildQuery(query);
            
            // A blank id is ignored, in the same way as the column filters in BuildQuery; a
            // non-blank one restricts the results to that class.
            if (Request["id"] != null)
            {
                if (Request["id"].ToString().Trim() != string.Empty)
                    query.AddParam(SOLLAZO_Class_Subject_DAL.ct_cidParam(), new Guid(Request["id"].ToString().Trim()), JW_DBUtility.OperType.Equals);
            }
            SOLLAZO_Class_Subject_BLL bll = new SOLLAZO_Class_Subject_BLL();
            // PageingQuery sets out_totalCount to the match count across all pages, while
            // dataTable holds only the requested page.
            DataTable dataTable = bll.PageingQuery(page, rows, query, out out_totalCount);
            result.Accumulate("total", out_totalCount);
            JsonArray rs = new JsonArray();
            //取后台数据放入到 JsonAray中
            for (int i = dataTable.Rows.Count - 1; i >= 0; i--)
            {
                // The loop runs from the last row to the first, so the JSON rows list the page in
                // reverse of the query order: records ordered 1, 2, 3 by ct_index come out as 3,
                // 2, 1.
                DataRow row = dataTable.Rows[i];
                JsonObject model = new JsonObject();
                //索引 列
                model.Accumulate("id", row[SOLLAZO_Class_Subject_DAL.ct_id].ToString());
                // The client gets ct_id under the key id above. Every value goes through ToString,
                // so a DBNull column becomes an empty string and ct_udate is formatted with the
                // server's culture.
                model.Accumulate("ct_index", row[SOLLAZO_Class_Subject_DAL.ct_index].ToString());
                model.Accumulate("ct_sort", row[SOLLAZO_Class_Subject_DAL.ct_sort].ToString());
                model.Accumulate("ct_cid", row[SOLLAZO_Class_Subject_DAL.ct_cid].ToString());
                model.Accumulate("ct_sid", row[SOLLAZO_Class_Subject_DAL.ct_sid].ToString());
                model.Accumulate("ct_tbid", row[SOLLAZO_Class_Subject_DAL.ct_tbid].ToString());

                model.Accumulate("c_name", row[SOLLAZO_Class_DAL.c_name].ToString());
                model.Accumulate("s_name", row[SOLLAZO_Subject_DAL.s_name].ToString());
                model.Accumulate("tb_name", row[SOLLAZO_TeacherBasic_DAL.tb_name].ToString());
                model.Accumulate("ct_udate", row[SOLLAZO_Class_Subject_DAL.ct_udate].ToString());
                rs.Add(model);
            }
            // Response.End stops the request after this write, so only the JSON object is sent.
            result.Accumulate("rows", rs);
            Response.Write(result);
            Response.End();
        }
    }
    /// <summary>
    /// Adds an equality filter for each class-subject column whose request parameter is present and
    /// non-blank. The trimmed text is parsed as a GUID, Int32 or DateTime to match the column, so
    /// ct_sort=" 5 " filters on 5. Malformed text throws from the parser, is not caught here, and
    /// fails the request.
    /// </summary>
    public void BuildQuery(JW_DBUtility.MyQuery query)
    {
        if (Request["ct_id"] != null)
        {
            if (Request["ct_id"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_idParam(), new Guid(Request["ct_id"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
        if (Request["ct_index"] != null)
        {
            if (Request["ct_index"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_indexParam(), Convert.ToInt32(Request["ct_index"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
        if (Request["ct_sort"] != null)
        {
            if (Request["ct_sort"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_sortParam(), Convert.ToInt32(Request["ct_sort"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
        if (Request["ct_cid"] != null)
        {
            if (Request["ct_cid"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_cidParam(), new Guid(Request["ct_cid"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
        if (Request["ct_sid"] != null)
        {
            if (Request["ct_sid"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_sidParam(), new Guid(Request["ct_sid"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
        if (Request["ct_tbid"] != null)
        {
            if (Request["ct_tbid"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_tbidParam(), new Guid(Request["ct_tbid"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
        // DateTime.Parse uses the server's culture, and a date given without a time parses to
        // midnight, so the equality filter matches only records stamped at exactly that instant.
        if (Request["ct_udate"] != null)
        {
            if (Request["ct_udate"].ToString().Trim() != string.Empty)
                query.AddParam(SOLLAZO_Class_Subject_DAL.ct_udateParam(), DateTime.Parse(Request["ct_udate"].ToString().Trim()), JW_DBUtility.OperType.Equals);
        }
    }
}
