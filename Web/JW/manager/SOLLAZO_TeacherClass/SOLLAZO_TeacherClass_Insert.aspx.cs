/*
 * Adds a teacher to the class whose id arrives in the request; that id is kept in
 * ViewState["key"]. Save validates the input, rejects an existing class/teacher pair and adds a
 * new record. It returns 1 on success, 2 when Add fails, and 3 when validation stopped it after
 * showing its own message. Submit reloads the opener with 'last' and keeps the window open. Close
 * does the same and then closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_Model;
using JW_Common;

public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
                SOLLAZO_Class_Model model = bll.GetModel(new Guid(Request["id"].ToString()));
                labText.Text = model.c_name;
                ViewState["key"] = Request["id"].ToString();
            }
            //班主任下拉列表
            SOLLAZO_TeacherBasic_BLL STbll = new SOLLAZO_TeacherBasic_BLL();
            // The teacher list is filled on every first load, even when no class id was given.
            StaticOper.FillDwList(STbll.getDwData(), ddltc_tbid, true);
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        // A result of 3 needs no handling here because Save has already shown its message.
        if (result == 1)
        {
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    private int Save()
    {
        // ViewState["key"] is null when the page was first opened without an id.
        if (this.ViewState["key"] == null)
        {
            MessageBox.Show(this, "无效的参数！");
            return 3;
        }
        if (ddltc_tbid.Text == string.Empty)
        {
            MessageBox.Show(this, "请选择教师！");
            return 3;
        }
        string strID = this.ViewState["key"].ToString();
        string tc_tbid = ddltc_tbid.Text;
        DateTime tc_cdate = DateTime.Now;

        SOLLAZO_TeacherClass_Model model = new SOLLAZO_TeacherClass_Model();
        SOLLAZO_TeacherClass_BLL bll = new SOLLAZO_TeacherClass_BLL();
        // Runs before the model is built, so a duplicate pair leaves nothing to add.
        if (bll.isExistClassTeacher(new Guid(strID), new Guid(tc_tbid)))
        {
            MessageBox.Show(this, "该班级已存在该管理教师！");
            return 3;
        }
        // Each record gets a fresh GUID and a fixed tc_sort of 100; the creation date is the
        // server's current time.
        model.tc_id = Guid.NewGuid();
        model.tc_sort = 100;
        model.tc_cid = new Guid(strID);
        model.tc_tbid = new Guid(tc_tbid);
        model.tc_cdate = tc_cdate;

        bool result = bll.Add(model);
        if (!result)
        {
            return 2;
        }
        return 1;
    }
}
