/*
 * Adds attendance records for one class. The first load requires an id parameter holding the class
 * Guid, keeps it in ViewState, fills the type and student dropdowns for that class and defaults
 * the date to today. Both buttons call Save, which returns 1 after a successful insert, 2 when the
 * BLL reports failure and 3 when validation stopped it with a message already shown. The handlers
 * react to 1 and 2 only.
 */
using System;
using System.Data;
using JW_BLL;
using JW_Common;
using JW_DAL;
using JW_DBUtility;
using JW_Model;

public partial class JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            MyFrom from = new MyFrom(SOLLAZO_AttendanceType_DAL.TableName);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_id);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_name);
            SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
            DataTable dt = bll.Query(query);
            StaticOper.FillDwList(dt, ddla_atid, true);
            #region
            Guid classID = Guid.Empty;
            // Without an id the page writes an error and ends the response, so the student list
            // below is never loaded for an empty class.
            if (Request["id"] != null)
            {
                classID = new Guid(Request["id"].ToString());
                ViewState["classID"] = classID;
            }
            else
            {
                Response.Write("无效的参数！");
                Response.End();
            }
            SOLLAZO_Class_Student_BLL csBll = new SOLLAZO_Class_Student_BLL();
            DataTable csdt = csBll.GetClassStudent(classID);
            StaticOper.FillDwList(csdt, ddla_csid, true);
            #endregion
            #region  设置默认值
            // Today's date in yyyy-MM-dd form, which DateTime.TryParse in Save reads back.
            txta_date.Text = DateTime.Now.ToString("yyyy-MM-dd");

            #endregion
        }
    }
    #region 保存实体
    /// <summary>
    /// 点击保存提交按钮
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
        {
            // The popup stays open for the next entry while the opener reloads with 'last'.
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
    /// <summary>
    /// 点击保存并关闭按钮
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //存库
        int result = Save();
        if (result == 1)
        {
            // Same as submit, but the popup also closes after a successful save.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
    private int Save()
    {
        // Result 3 means nothing was saved and the reason was already shown, so the callers add no
        // message.
        if (this.txta_note.Text.Length > 500)
        {
            MessageBox.Show(Page, "备注最多只能填写500个字符！当前" + this.txta_note.Text.Length + "字符");
            return 3;
        }
        #region  获取参数
	    string ddla_atid = this.ddla_atid.Text;
	    string ddla_csid = this.ddla_csid.Text;
	    string txta_note = PageValidate.InputText(this.txta_note.Text, 500);
        if (ddla_atid == string.Empty || ddla_csid == string.Empty)
        {
            MessageBox.Show(Page, "请选择考勤类型和学生！");
            return 3;
        }
        DateTime a_date;
        if (!DateTime.TryParse(txta_date.Text, out a_date))
        {
            MessageBox.Show(Page, "错误！日期无效的日期格式！");
            return 3;
        }
        #endregion
        #region  保存
        SOLLAZO_Attendance_Model model = new SOLLAZO_Attendance_Model();
        SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
        #region  设置Model
        // Each insert gets a fresh Guid and a fixed sort value of 100; the class comes from
        // ViewState, not from the form.
        model.a_id = Guid.NewGuid();
        model.a_sort = 100;
	model.a_atid = new Guid(ddla_atid);
	model.a_sbid = new Guid(ddla_csid);
	model.a_note = txta_note;
	model.a_date = a_date;
        model.a_cid = new Guid(ViewState["classID"].ToString());
        #endregion
        bool isSuccess = bll.Add(model);
        if (!isSuccess)
        {
            return 2;
        }
        else
        {
            return 1;
        }
        #endregion
    }
    #endregion
    
}
