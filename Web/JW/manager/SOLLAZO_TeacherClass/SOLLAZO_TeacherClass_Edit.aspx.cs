/*
 * Changes which teacher is assigned in an existing teacher-class record. The first load requires
 * id, keeps it in ViewState["key"], fills the teacher list and preselects the current teacher. It
 * also shows the class name and keeps the class id in ViewState["classID"]. On submit, the record
 * is reloaded by key and checked for a duplicate class/teacher pair when the teacher changed. It
 * is then saved with the current time, and the popup closes and reloads its opener.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_DBUtility;
using JW_Model;
using JW_DAL;
using Jayrock.Json;
using JW_Common;

public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // Stored in ViewState because btnSubmit_Click reloads the record from this key on
                // postback.
                ViewState["key"] = Request["id"].ToString();
                //班主任下拉列表
                SOLLAZO_TeacherBasic_BLL BLLTB = new SOLLAZO_TeacherBasic_BLL();
                // The list is filled before the current teacher is assigned to its Text, so that
                // value has an item to select.
                StaticOper.FillDwList(BLLTB.getDwData(), ddltc_tbid, true);

                //编辑
                SOLLAZO_TeacherClass_BLL bll = new SOLLAZO_TeacherClass_BLL();
                SOLLAZO_TeacherClass_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));

                this.ddltc_tbid.Text = model.tc_tbid.ToString();

                //班级名称
                SOLLAZO_Class_BLL cBll = new SOLLAZO_Class_BLL();
                var cModel = cBll.GetModel(model.tc_cid);
                this.labText.Text = cModel.c_name;
                // Kept for the duplicate check on submit, which runs against this class id.
                ViewState["classID"] = model.tc_cid;
            }
            else
            {
                // Without an id, only this text is sent and the response ends.
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string strID = ViewState["classID"].ToString();
        string tc_tbid = ddltc_tbid.Text;
        if (tc_tbid == string.Empty)
        {
            MessageBox.Show(this, "请选择教师！");
            return;
        }
        DateTime tc_cdate = DateTime.Now;

        SOLLAZO_TeacherClass_BLL bll = new SOLLAZO_TeacherClass_BLL();

        SOLLAZO_TeacherClass_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
        // The duplicate check runs only when the selected teacher differs from the stored one; an
        // unchanged teacher goes straight to Update with a new date.
        if (model.tc_tbid.ToString() != tc_tbid)
        {
            if (bll.isExistClassTeacher(new Guid(strID), new Guid(tc_tbid)))
            {
                MessageBox.Show(this, "该班级已存在该管理教师！");
                return;
            }
        }

        model.tc_tbid = new Guid(tc_tbid);
        model.tc_cdate = tc_cdate;

        bool result = bll.Update(model);
        if (result)
        {
            // On success the script closes the popup and calls reload on the opener window.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
}
