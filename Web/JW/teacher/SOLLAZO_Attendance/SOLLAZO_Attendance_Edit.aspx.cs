/*
 * Edits one attendance record in a popup. The first load stores the record id in ViewState, fills
 * the attendance-type and class-student dropdowns and shows the record's current values. The
 * submit handler validates the form, reloads the same record by that ViewState key, overwrites
 * type, student, note and date, and updates it. On success the popup closes and the opener
 * reloads.
 */
using System;
using System.Data;
using JW_BLL;
using JW_Common;
using JW_DAL;
using JW_DBUtility;
using JW_Model;

public partial class JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_Edit : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        // Runs on first load only, so a postback keeps the user's selections instead of resetting
        // them to the stored values; the id parameter must be present and a valid Guid.
        if (!IsPostBack)
        {
            ViewState["key"] = Request["id"].ToString();
            MyFrom from = new MyFrom(SOLLAZO_AttendanceType_DAL.TableName);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_id);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_name);
            SOLLAZO_Attendance_BLL at_bll = new SOLLAZO_Attendance_BLL();
            DataTable datadt = at_bll.Query(query);
            StaticOper.FillDwList(datadt, ddla_atid, true);
            #region
            SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
            SOLLAZO_Attendance_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
            // Each dropdown is filled before its Text is set, so the stored id is among the items
            // when it is selected.
            ddla_atid.Text = model.a_atid.ToString();
            txta_note.Text = model.a_note != null ? model.a_note : string.Empty;
            txta_date.Text = (model.a_date!=DateTime.MinValue) ? model.a_date.ToString("yyyy-MM-dd") : string.Empty;
            SOLLAZO_Class_Student_BLL csBll = new SOLLAZO_Class_Student_BLL();
            // Students come from the record's own class, a_cid, which this page never changes.
            DataTable csdt = csBll.GetClassStudent(model.a_cid);
            StaticOper.FillDwList(csdt, ddla_csid, true);
            ddla_csid.Text = model.a_sbid.ToString();
            #endregion
        }
    }
    #region 保存实体
    /// <summary>
    /// 点击保存按钮
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The length is checked on the raw text before InputText processes it.
        if (this.txta_note.Text.Length > 500)
        {
            MessageBox.Show(Page, "备注最多只能填写500个字符！当前" + this.txta_note.Text.Length + "字符");
            return;
        }
        string ddla_atid = this.ddla_atid.Text;
        string ddla_csid = this.ddla_csid.Text;
        string txta_note = PageValidate.InputText(this.txta_note.Text, 500);
        if (ddla_atid == string.Empty || ddla_csid == string.Empty)
        {
            MessageBox.Show(Page, "请选择考勤类型和学生！");
            return;
        }
        DateTime a_date;
        if (!DateTime.TryParse(txta_date.Text, out a_date))
        {
            MessageBox.Show(Page, "错误！日期无效的日期格式！");
            return;
        }
        SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
        // Reloading the stored model keeps the fields the form does not show, such as class and
        // sort, unchanged.
        SOLLAZO_Attendance_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
		model.a_atid = new Guid(ddla_atid);
		model.a_sbid = new Guid(ddla_csid);
 		model.a_note = txta_note;
		model.a_date = a_date;
        bool isSuccess = bll.Update(model);
        if (isSuccess)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
            return;
        }
    }
    #endregion
}
