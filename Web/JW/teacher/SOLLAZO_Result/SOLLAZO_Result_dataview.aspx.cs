/*
 * Serves one page of exam score records as JSON for a grid. Page_Load responds only when rows and
 * page are supplied. It joins results to student, class course, class, term, school year, test
 * item and subject, and selects the display columns. It orders by an optional requested column,
 * then r_index and r_id, lets BuildQuery add filters from request fields, and writes {total,
 * rows}. BuildQuery turns each non-blank request field into one parameterized condition on the
 * shared MyQuery.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Jayrock.Json;


using JW_Common;
using JW_BLL;
using JW_Model;
using JW_DAL;
using JW_DBUtility;
public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws for values that are not whole numbers.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());

            JsonObject res = new JsonObject();
            int count = 0;
            SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();
            // All seven joins are inner joins. A score row without a match in any joined table is
            // left out of both the rows and the total.
            MyFrom from = new MyFrom("\r\n((((((SOLLAZO_Result as rt inner join SOLLAZO_StudentBasic as sb on rt.r_sbid = sb.sb_id)"
                + "\r\ninner join SOLLAZO_Class_Subject as st on rt.r_ctid = st.ct_id)"
                + "\r\ninner join SOLLAZO_Class as cls on st.ct_cid = cls.c_id)"
                + "\r\ninner join SOLLAZO_Term as tm on cls.c_tid = tm.t_id)"
                + "\r\ninner join SOLLAZO_SchoolYear as sy on sy.sy_id = tm.t_syid)"
                + "\r\ninner join SOLLAZO_TestItem as ti on rt.r_tiid = ti.ti_id)"
                + "\r\ninner join SOLLAZO_Subject as subt on  st.ct_sid = subt.s_id");

            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
            query.AddColumn(SOLLAZO_Term_DAL.t_name);
            query.AddColumn(SOLLAZO_Class_DAL.c_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(SOLLAZO_Subject_DAL.s_name);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_name);
            query.AddColumn(SOLLAZO_TestItem_DAL.ti_index);
            query.AddColumn(SOLLAZO_Result_DAL.r_score);
            query.AddColumn(SOLLAZO_Result_DAL.r_udate);
            query.AddColumn(SOLLAZO_Result_DAL.r_index);
            query.AddColumn(SOLLAZO_Result_DAL.r_id);

            // The requested sort column goes into the SQL text as is. It is accepted only when it
            // matches the identifier pattern: letters, digits, underscores and dots, not starting
            // with a digit or a dot. The order is DESC only when it is exactly "desc".
            if (Request["sort"] != null && Request["order"] != null && Regex.IsMatch(Request["sort"], "^[A-Za-z_][A-Za-z0-9_.]*$"))
            {
                query.AddOrder(Request["sort"], Request["order"] == "desc" ? true : false);
            }
            // r_index and then r_id follow any requested column as tie-breakers, which gives a
            // fixed row order across pages.
            query.AddOrder(SOLLAZO_Result_DAL.r_index);
            query.AddOrder(SOLLAZO_Result_DAL.r_id);

            BuildQuery(query);
            if (Request["id"] != null && Request["id"].ToString().Trim() != string.Empty)
            {
                // If c_idParam returns the parameter name BuildQuery already used for c_id,
                // AddParam ignores this call and the earlier c_id value stays.
                query.AddParam(SOLLAZO_Class_DAL.c_idParam(), new Guid(Request["id"].ToString()), OperType.Equals);
            }
            DataTable dt = new SOLLAZO_Result_BLL().PageingQuery(page, rows, query, out count);

            res.Accumulate("total", count);
            JsonArray array = new JsonArray();
            // Rows are walked from last to first, so the JSON array lists them in reverse of the
            // query's order.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow rec = dt.Rows[i];
                JsonObject rel = new JsonObject();
                rel.Accumulate("sy_name", rec[SOLLAZO_SchoolYear_DAL.sy_name].ToString());
                rel.Accumulate("t_name", rec[SOLLAZO_Term_DAL.t_name].ToString());
                rel.Accumulate("id", rec[SOLLAZO_Result_DAL.r_id].ToString());
                rel.Accumulate("sb_name", rec[SOLLAZO_StudentBasic_DAL.sb_name].ToString());
                rel.Accumulate("s_name", rec[SOLLAZO_Subject_DAL.s_name].ToString());
                rel.Accumulate("ti_name", rec[SOLLAZO_TestItem_DAL.ti_name].ToString());
                rel.Accumulate("c_name", rec[SOLLAZO_Class_DAL.c_name].ToString());
                // The "0.00" format always gives two decimals; for example, 85.5 becomes "85.50".
                string r_score = Convert.ToDecimal(rec[SOLLAZO_Result_DAL.r_score]).ToString("0.00");
                rel.Accumulate("r_score", r_score);
                rel.Accumulate("r_udate", rec[SOLLAZO_Result_DAL.r_udate].ToString());
                array.Add(rel);
            }
            res.Accumulate("rows", array);
            // Response.End stops processing once the JSON is written, so the page markup is not
            // rendered after it.
            Response.Write(res);
            Response.End();
        }

    }
    /// <summary>
    /// Each filter is added only when its request field is present and non-blank after trimming.
    /// Malformed ids, numbers or dates make new Guid, Convert or DateTime.Parse throw.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        // 学生姓名
        if (Request["sb_name"] != null && Request["sb_name"].ToString().Trim() != string.Empty)
        {
            // Contains wraps the trimmed name in wildcards; for example, "Li" becomes "%Li%", so
            // any student whose name includes it matches.
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nameParam(), Request["sb_name"].ToString().Trim(), OperType.Contains);
        }
        // 学年id
        if (Request["sy_id"] != null && Request["sy_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_SchoolYear_DAL.sy_idParam(), new Guid(Request["sy_id"].ToString().Trim()), OperType.Equals);
        }
        // 学期id
        if (Request["t_id"] != null && Request["t_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Term_DAL.t_idParam(), new Guid(Request["t_id"].ToString().Trim()), OperType.Equals);
        }
        // 班级id
        if (Request["c_id"] != null && Request["c_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Class_DAL.c_idParam(), new Guid(Request["c_id"].ToString().Trim()), OperType.Equals);
        }
        // 测试项目id
        if (Request["ti_id"] != null && Request["ti_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_TestItem_DAL.ti_idParam(), new Guid(Request["ti_id"].ToString().Trim()), OperType.Equals);
        }
        // 年级
        if (Request["c_grade"] != null && Request["c_grade"].ToString().Trim() != string.Empty)
        {
            // c_grade is parsed as a Guid, like the id filters.
            query.AddParam(SOLLAZO_Class_DAL.c_gradeParam(), new Guid(Request["c_grade"].ToString().Trim()), OperType.Equals);
        }
        // 科目id
        if (Request["s_id"] != null && Request["s_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Subject_DAL.s_idParam(), new Guid(Request["s_id"].ToString().Trim()), OperType.Equals);
        }
        //学生id
        if (Request["r_sbid"] != null && Request["r_sbid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Result_DAL.r_sbidParam(), new Guid(Request["r_sbid"].ToString().Trim()), OperType.Equals);
        }
        //课程班级科目id
        if (Request["r_ctid"] != null && Request["r_ctid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Result_DAL.r_ctidParam(), new Guid(Request["r_ctid"].ToString().Trim()), OperType.Equals);
        }
        //成绩批次
        if (Request["r_index"] != null && Request["r_index"].ToString().Trim() != string.Empty)
        {
            // Conditions are joined with AND, so every supplied filter must hold at once.
            query.AddParam(SOLLAZO_Result_DAL.r_indexParam(), Convert.ToInt32(Request["r_index"].ToString().Trim()), OperType.Equals);
        }
        //成绩
        if (Request["r_score"] != null && Request["r_score"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Result_DAL.r_scoreParam(), Convert.ToDecimal(Request["r_score"].ToString().Trim()), OperType.Equals);
        }
        //更新时间
        if (Request["r_udate"] != null && Request["r_udate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse reads the text using the server's current culture.
            query.AddParam(SOLLAZO_Result_DAL.r_udateParam(), DateTime.Parse(Request["r_udate"].ToString().Trim()), OperType.Equals);
        }
    }
}
