/*
 * Serves one page of teacher records as JSON, with a total count and a rows array, for a paged
 * admin grid. Page_Load builds a MyQuery over the teacher table with the listed columns and
 * ordering. BuildQuery adds filters taken from the request, and a condition that tb_isAdmin equals
 * false is then added for every request. bll.PageingQuery runs it with the page number and size,
 * and each returned DataRow becomes a JSON object keyed by column name, with the record id under
 * "id".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_DBUtility;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        // Both rows (the page size) and page must be sent; without them nothing is written and the
        // page renders normally. Int32.Parse throws on non-numeric values.
        if (Request["rows"] != null && Request["page"] != null)
        {
            int pageSize = Int32.Parse(Request["rows"].ToString());

            int pageNumber = Int32.Parse(Request["page"].ToString());

            JsonObject j = new JsonObject();

            // Set by PageingQuery through its out parameter and sent back as total.
            int recordCount = 0;

            SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();
            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_TeacherBasic_DAL.TableName));
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_id);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_index);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_number);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_name);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_sex);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_bdate);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_native);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_nation);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_zzmm);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_degree);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_title);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_post);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_eage);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_bzrnx);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_grade);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_cdate);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_note);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_user);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_pass);
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_isUse);

            // Rows are ordered by tb_index, with tb_id as a second key so equal tb_index values
            // still come out in a fixed order.
            query.AddOrder(SOLLAZO_TeacherBasic_DAL.tb_index);
            query.AddOrder(SOLLAZO_TeacherBasic_DAL.tb_id);
            BuildQuery(query);
            // Added after BuildQuery, on every request, whatever filters the request supplied.
            query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_isAdminParam(), false, OperType.Equals);


            DataTable dt = bll.PageingQuery(pageNumber, pageSize, query, out recordCount);
            j.Accumulate("total", recordCount);
            JsonArray arr = new JsonArray();
            // The loop walks the table from its last row to its first, so the JSON rows come out
            // in reverse of the order PageingQuery returned, e.g. rows A, B, C become [C, B, A].
            for (int i = dt.Rows.Count -1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                JsonObject o = new JsonObject();
                o.Accumulate("id", dr[SOLLAZO_TeacherBasic_DAL.tb_id].ToString());
                o.Accumulate("tb_index", dr[SOLLAZO_TeacherBasic_DAL.tb_index].ToString());
                o.Accumulate("tb_number", dr[SOLLAZO_TeacherBasic_DAL.tb_number].ToString());
                o.Accumulate("tb_name", dr[SOLLAZO_TeacherBasic_DAL.tb_name].ToString());
                o.Accumulate("tb_sex", dr[SOLLAZO_TeacherBasic_DAL.tb_sex].ToString());
                // Only the text before the first space is kept, which drops the time part of a
                // string such as "1980/5/1 0:00:00"; the exact format follows the server culture.
                o.Accumulate("tb_bdate", dr[SOLLAZO_TeacherBasic_DAL.tb_bdate].ToString().Split(' ')[0]);
                o.Accumulate("tb_native", dr[SOLLAZO_TeacherBasic_DAL.tb_native].ToString());
                o.Accumulate("tb_nation", dr[SOLLAZO_TeacherBasic_DAL.tb_nation].ToString());
                o.Accumulate("tb_zzmm", dr[SOLLAZO_TeacherBasic_DAL.tb_zzmm].ToString());
                o.Accumulate("tb_degree", dr[SOLLAZO_TeacherBasic_DAL.tb_degree].ToString());
                o.Accumulate("tb_title", dr[SOLLAZO_TeacherBasic_DAL.tb_title].ToString());
                o.Accumulate("tb_post", dr[SOLLAZO_TeacherBasic_DAL.tb_post].ToString());
                o.Accumulate("tb_eage", dr[SOLLAZO_TeacherBasic_DAL.tb_eage].ToString());
                o.Accumulate("tb_bzrnx", dr[SOLLAZO_TeacherBasic_DAL.tb_bzrnx].ToString());
                o.Accumulate("tb_grade", dr[SOLLAZO_TeacherBasic_DAL.tb_grade].ToString());
                o.Accumulate("tb_cdate", dr[SOLLAZO_TeacherBasic_DAL.tb_cdate].ToString());
                o.Accumulate("tb_note", dr[SOLLAZO_TeacherBasic_DAL.tb_note].ToString());
                o.Accumulate("tb_user", dr[SOLLAZO_TeacherBasic_DAL.tb_user].ToString());
                // The flag is sent as the text ToString gives for the column value, e.g. "True" or
                // "False" for a bool.
                o.Accumulate("tb_isUse", dr[SOLLAZO_TeacherBasic_DAL.tb_isUse].ToString());

                arr.Add(o);
            }
            j.Accumulate("rows", arr);
            Response.Write(j);
            Response.End();
        }
    }

    /// <summary>
    /// Adds one filter for each request parameter that is not blank after trimming. The staff
    /// number (request key number) and the name match with Contains, and the other text fields with
    /// Equals. The two year counts are added only when they parse as int, so non-numeric text is
    /// silently ignored.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
               if (Request["number"] != null && Request["number"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_numberParam(), Request["number"].ToString().Trim(), OperType.Contains);
        }
        if (Request["tb_name"] != null && Request["tb_name"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_nameParam(), Request["tb_name"].ToString().Trim(), OperType.Contains);
        }
        if (Request["tb_degree"] != null && Request["tb_degree"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_degreeParam(), Request["tb_degree"].ToString().Trim(), OperType.Equals);
        }
        if (Request["tb_title"] != null && Request["tb_title"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_titleParam(), Request["tb_title"].ToString().Trim(), OperType.Equals);
        }
        if (Request["tb_post"] != null && Request["tb_post"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_postParam(), Request["tb_post"].ToString().Trim(), OperType.Equals);
        }
        if (Request["tb_eage"] != null && Request["tb_eage"].ToString().Trim() != string.Empty)
        {
        int tb_eage = 0;
        if (Int32.TryParse(Request["tb_eage"].ToString(), out tb_eage))
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_eageParam(), tb_eage, OperType.Equals);
        }
        }
        if (Request["tb_bzrnx"] != null && Request["tb_bzrnx"].ToString().Trim() != string.Empty)
        {
        int tb_bzrnx = 0;
        if (Int32.TryParse(Request["tb_bzrnx"].ToString(), out tb_bzrnx))
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_bzrnxParam(), tb_bzrnx, OperType.Equals);
        }
        }
        if (Request["tb_grade"] != null && Request["tb_grade"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_gradeParam(), Request["tb_grade"].ToString().Trim(), OperType.Equals);
        }
        if (Request["tb_cdate"] != null && Request["tb_cdate"].ToString().Trim() != string.Empty)
        {
        // Unlike the integer filters, this date goes through DateTime.Parse, so unreadable text
        // throws instead of being skipped; a date without a time parses as midnight of that day.
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_cdateParam(), DateTime.Parse(Request["tb_cdate"].ToString().Trim()), OperType.Equals);
        }
        if (Request["tb_note"] != null && Request["tb_note"].ToString().Trim() != string.Empty)
        {
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_noteParam(), Request["tb_note"].ToString().Trim(), OperType.Equals);
        }
        if (Request["importKey"] != null && Request["importKey"].ToString().Trim() != string.Empty)
        {
        // tb_importKey is set by the Excel import to one shared GUID string per batch, so this
        // filter limits the grid to a single imported batch.
        query.AddParam(SOLLAZO_TeacherBasic_DAL.tb_importKeyParam(), Request["importKey"].ToString().Trim(), OperType.Equals);
        }
    }

}
