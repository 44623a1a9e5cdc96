/*
 * Serves one page of student records as JSON to logged-in admins or teachers. Page_Load builds a
 * query over the student table with fixed columns and ordering. BuildQuery then adds filters from
 * the request to that same query object, so it must run before PageingQuery executes it. The
 * result is written as an object holding "total" and "rows". If the request lacks either "rows" or
 * "page", nothing is written by this code.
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
using JW_Model;
using Jayrock.Json;
using JW_DBUtility;
using JW_Common;
using System.Data.SqlClient;

public partial class JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse has no fallback here, so a non-numeric or empty "rows" or "page" value
            // throws a FormatException instead of returning an empty result.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());

            JsonObject container = new JsonObject();
            // PageingQuery fills this through its out parameter, and it is sent as the JSON
            // "total" separately from the rows on this page.
            int total = 0;
            SOLLAZO_StudentBasic_BLL bll = new SOLLAZO_StudentBasic_BLL();

            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_StudentBasic_DAL.TableName));

            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_id);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_index);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_year);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_number);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_sex);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_bdate);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_rxdate);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_native);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_lxdh);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_address);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_ybyxx);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_zp);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_cdate);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_note);

            query.AddOrder(SOLLAZO_StudentBasic_DAL.sb_index);//按序号排序
            // sb_id orders rows that share the same sb_index value.
            query.AddOrder(SOLLAZO_StudentBasic_DAL.sb_id);

            BuildQuery(query);
            // The query already carries BuildQuery's filters, so the page and the total both
            // reflect them.
            DataTable dt = (new SOLLAZO_StudentBasic_BLL()).PageingQuery(page, rows, query, out total);
            container.Accumulate("total", total);
            JsonArray array = new JsonArray();
            // Walking from the last row to the first reverses the DataTable order in the output;
            // for rows 0, 1 and 2 the array holds rows 2, 1 and 0.
            for (int i = dt.Rows.Count - 1; i >= 0; i--) 
            {
                DataRow dr = dt.Rows[i];
                JsonObject jsonobj = new JsonObject();
                // The key is "id" rather than "sb_id", unlike every other field.
                jsonobj.Accumulate("id", dr[SOLLAZO_StudentBasic_DAL.sb_id].ToString());
                jsonobj.Accumulate("sb_index", dr[SOLLAZO_StudentBasic_DAL.sb_index].ToString());
                jsonobj.Accumulate("sb_year", dr[SOLLAZO_StudentBasic_DAL.sb_year].ToString());
                jsonobj.Accumulate("sb_number", dr[SOLLAZO_StudentBasic_DAL.sb_number].ToString());
                jsonobj.Accumulate("sb_name", dr[SOLLAZO_StudentBasic_DAL.sb_name].ToString());
                jsonobj.Accumulate("sb_sex", dr[SOLLAZO_StudentBasic_DAL.sb_sex].ToString());
                // Only the text before the first space is kept, dropping the time part. For
                // example, "2001/5/3 0:00:00" becomes "2001/5/3". A DBNull gives "" because Split
                // on an empty string yields one empty element.
                jsonobj.Accumulate("sb_bdate", dr[SOLLAZO_StudentBasic_DAL.sb_bdate].ToString().Split(' ')[0]);
                jsonobj.Accumulate("sb_rxdate", dr[SOLLAZO_StudentBasic_DAL.sb_rxdate].ToString().Split(' ')[0]);
                jsonobj.Accumulate("sb_native", dr[SOLLAZO_StudentBasic_DAL.sb_native].ToString());
                jsonobj.Accumulate("sb_lxdh", dr[SOLLAZO_StudentBasic_DAL.sb_lxdh].ToString());
                jsonobj.Accumulate("sb_address", dr[SOLLAZO_StudentBasic_DAL.sb_address].ToString());
                jsonobj.Accumulate("sb_ybyxx", dr[SOLLAZO_StudentBasic_DAL.sb_ybyxx].ToString());
                jsonobj.Accumulate("sb_zp", dr[SOLLAZO_StudentBasic_DAL.sb_zp].ToString());
                // Unlike the two dates above, sb_cdate keeps its full text, including any time
                // part.
                jsonobj.Accumulate("sb_cdate", dr[SOLLAZO_StudentBasic_DAL.sb_cdate].ToString());
                jsonobj.Accumulate("sb_note", dr[SOLLAZO_StudentBasic_DAL.sb_note].ToString());

                array.Add(jsonobj);
            }
            container.Accumulate("rows", array);
            Response.Write(container);
            // Ending the response here stops the rest of the page from being rendered, so the
            // client receives only the JSON.
            Response.End();
        }

    }

    /// <summary>
    /// 构建查询条件
    /// </summary>
    /// <param name="query">查询对象</param>
    public void BuildQuery(MyQuery query)
    {
        //年级
        if (Request["sb_year"] != null && Request["sb_year"].ToString().Trim() != String.Empty)
        {
            // Each filter is added only when its trimmed value is non-blank, so whitespace-only
            // input does not narrow the results. The value is matched with Contains, so a partial
            // year, number or name still matches.
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_yearParam(), Request["sb_year"].ToString().Trim(), OperType.Contains);
        }
        //学号
        if (Request["sb_number"] != null && Request["sb_number"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_numberParam(), Request["sb_number"].ToString().Trim(), OperType.Contains);
        }
        //姓名
        if (Request["sb_name"] != null && Request["sb_name"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nameParam(), Request["sb_name"].ToString().Trim(), OperType.Contains);
        }

    }
}
