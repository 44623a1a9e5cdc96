/*
 * Adds comments for one class in a popup window. The class id arrives as the id query parameter on
 * the first load, is kept in ViewState, and fills the student dropdown. Both buttons run Save,
 * which builds a new record with a fresh Guid and that class id. The submit button leaves the
 * popup open for the next entry, while the close button also closes it; both ask the opener to
 * reload with 'last'.
 */
using System;
using System.Data;

public partial class JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_Insert : System.Web.UI.Page
{
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlc_csid;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    
    protected global::System.Web.UI.WebControls.TextBox txtc_content;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvc_content;
    
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    
    protected global::System.Web.UI.WebControls.Button btnClose;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    #region 元数据
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Admin, JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            Guid ClassID = Guid.Empty;
            if (Request["id"] != null)
            {
                ClassID = new Guid(Request["id"].ToString());
                ViewState["classID"] = ClassID;
            }
            else
            {
                Response.Write("无效的参数！");
                // Response.End stops the request, so the student list is never loaded for an empty
                // class id.
                Response.End();
            }

            JW_BLL.SOLLAZO_Class_Student_BLL BLL = new JW_BLL.SOLLAZO_Class_Student_BLL();
            DataTable dt = BLL.GetClassStudent(ClassID);
            JW_Common.StaticOper.FillDwList(dt, ddlc_csid, true);
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // A result of 3 needs no branch here because Save has already shown the length message.
        int rtn = Save();

        if (rtn == 1)
        {
            JW_Common.MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (rtn == 2)
        {
            JW_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int rtn = Save();
        if (rtn == 1)
        {
            JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (rtn == 2)
        {
            JW_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// Returns 1 when Add succeeds, 2 when it fails, and 3 when the text exceeds 2000 characters;
    /// the callers act only on 1 and 2.
    /// </summary>
    private int Save()
    {
        if (txtc_content.Text.Length > 2000)
        {
            JW_Common.MessageBox.Show(this.Page, "评语最多只能填写2000个字符！当前" + txtc_content.Text.Length + "字符");
            return 3;
        }
        string v_content = JW_Common.PageValidate.InputText(txtc_content.Text, 2000);
        string v_sbid = ddlc_csid.Text;
        DateTime v_cdate = DateTime.Now;
        JW_Model.SOLLAZO_Comment_Model Model = new JW_Model.SOLLAZO_Comment_Model();
        JW_BLL.SOLLAZO_Comment_BLL BLL = new JW_BLL.SOLLAZO_Comment_BLL();
        Model.c_id = Guid.NewGuid();
        Model.c_sort = 100;
        Model.c_content = v_content;
        // The dropdown value is parsed as a student Guid; a value that is not a Guid throws here.
        Model.c_sbid = new Guid(v_sbid);
        Model.c_cdate = v_cdate;
        Model.c_cid = new Guid(ViewState["classID"].ToString());

        bool Success = BLL.Add(Model);
        if (!Success)
        {
            return 2;
        }

        return 1;
    }
}
