/*
 * Returns one page of attendance records as JSON for a grid. When both rows and page are sent, it
 * joins attendance to attendance type and student, selects the shown columns, orders by a_index
 * then a_id, adds filters from BuildQuery and the optional class id, and asks PageingQuery for
 * that page plus the total count. The result is an object with total and a rows array of flat
 * records.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Jayrock.Json;
using JW_BLL;
using JW_DAL;
using JW_DBUtility;

public partial class JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_dataview : System.Web.UI.Page
{
    #region  页面载入
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        // Without both paging parameters nothing is written and the page renders normally; both
        // must parse as integers or int.Parse throws.
        if (Request["rows"] != null && Request["page"] != null)
        {
            #region  获取传过来的数据
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject json = new JsonObject();
            int total = 0;
            #endregion
            SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
            MyFrom from = new MyFrom(SOLLAZO_Attendance_DAL.TableName);
            // Inner joins leave out attendance rows whose type or student has no match.
            from.InnerJoin(SOLLAZO_Attendance_DAL.TableName, SOLLAZO_AttendanceType_DAL.TableName, SOLLAZO_Attendance_DAL.a_atid, SOLLAZO_AttendanceType_DAL.at_id);
            from.InnerJoin(SOLLAZO_Attendance_DAL.TableName, SOLLAZO_StudentBasic_DAL.TableName, SOLLAZO_Attendance_DAL.a_sbid, SOLLAZO_StudentBasic_DAL.sb_id);
            //获取需要返回的字段
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Attendance_DAL.a_id);
            query.AddColumn(SOLLAZO_Attendance_DAL.a_index);
            query.AddColumn(SOLLAZO_Attendance_DAL.a_sort);
            query.AddColumn(SOLLAZO_Attendance_DAL.a_atid);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_number);
            query.AddColumn(SOLLAZO_Attendance_DAL.a_note);
            query.AddColumn(SOLLAZO_Attendance_DAL.a_date);
            //按序号排列
            query.AddOrder(SOLLAZO_Attendance_DAL.a_index);
            // a_id breaks ties between equal a_index values, so the order across pages stays
            // fixed.
            query.AddOrder(SOLLAZO_Attendance_DAL.a_id);
            #region 生成查询条件
            BuildQuery(query);
            // The id parameter is the class Guid; a blank value means no class filter, while a
            // malformed one throws.
            if (Request["id"] != null && Request["id"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_Attendance_DAL.a_cidParam(), new Guid(Request["id"].ToString().Trim()), OperType.Equals);
            }
            #endregion
            DataTable dt = bll.PageingQuery(page, rows, query, out total);
            json.Accumulate("total", total);
            JsonArray ja = new JsonArray();
            // Rows are walked from last to first, so the JSON array holds the page in reverse:
            // with three rows it lists rows 2, 1 and 0 in that order.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow rvi = dt.Rows[i];
                JsonObject co = new JsonObject();

	            co.Accumulate("id", rvi[SOLLAZO_Attendance_DAL.a_id].ToString());
	            co.Accumulate("a_index", rvi[SOLLAZO_Attendance_DAL.a_index].ToString());
	            co.Accumulate("at_name", rvi[SOLLAZO_AttendanceType_DAL.at_name].ToString());
	            co.Accumulate("sb_name", rvi[SOLLAZO_StudentBasic_DAL.sb_name].ToString());
	            co.Accumulate("sb_number", rvi[SOLLAZO_StudentBasic_DAL.sb_number].ToString());
	            co.Accumulate("a_note",rvi[SOLLAZO_Attendance_DAL.a_note].ToString());
	            // Keeps only the text before the first space of the date's string form, dropping
	            // the time part.
	            co.Accumulate("a_date", rvi[SOLLAZO_Attendance_DAL.a_date].ToString().Split(' ')[0]);
                ja.Add(co);
            }
            json.Accumulate("rows", ja);
            Response.Write(json.ToString());
            Response.End();
        }
    }
    #endregion

    #region 生成查询条件
    /// <summary>
    /// Adds a filter for each request parameter that is present and not blank. Student name and
    /// number match by Contains, every other field by Equals, a_note included. Guid fields throw
    /// FormatException on malformed text and a_index and a_sort throw when the text is not a
    /// number, so callers must send valid values.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["sb_name"]!=null && Request["sb_name"].ToString().Trim()!=string.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nameParam(), Request["sb_name"].ToString().Trim(), OperType.Contains);
        }
        if (Request["sb_number"]!=null && Request["sb_number"].ToString().Trim()!=string.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_numberParam(), Request["sb_number"].ToString().Trim(), OperType.Contains);
        }
	if (Request["a_sbid"] != null && Request["a_sbid"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Attendance_DAL.a_sbidParam(), new Guid(Request["a_sbid"].ToString().Trim()), OperType.Equals);
		}
	if (Request["a_id"] != null && Request["a_id"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Attendance_DAL.a_idParam(), new Guid(Request["a_id"].ToString().Trim()), OperType.Equals);
		}
	if (Request["a_index"] != null && Request["a_index"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Attendance_DAL.a_indexParam(), Convert.ToInt32(Request["a_index"].ToString().Trim()), OperType.Equals);
		}
	if (Request["a_sort"] != null && Request["a_sort"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Attendance_DAL.a_sortParam(), Convert.ToInt32(Request["a_sort"].ToString().Trim()), OperType.Equals);
		}

	if (Request["a_atid"] != null && Request["a_atid"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Attendance_DAL.a_atidParam(), new Guid(Request["a_atid"].ToString().Trim()), OperType.Equals);
		}

	if (Request["a_note"] != null && Request["a_note"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Attendance_DAL.a_noteParam(), Request["a_note"].ToString().Trim(), OperType.Equals);
		}
    }
    #endregion
}
