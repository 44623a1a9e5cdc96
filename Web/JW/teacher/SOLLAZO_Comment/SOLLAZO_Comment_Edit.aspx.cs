/*
 * Edits one comment record. The first GET loads the record by the id query parameter, fills the
 * text box and a dropdown of students from the record's class, and keeps the id in ViewState. On
 * submit the record is read again by that stored id, and its content, student, date and sort are
 * overwritten before Update saves it. The class id itself is never changed here, so the student
 * list stays bound to the original class.
 */
using System;
using System.Data;

public partial class JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_Edit : System.Web.UI.Page
{
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlc_csid;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    
    protected global::System.Web.UI.WebControls.TextBox txtc_content;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvc_content;
    
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    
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
            if (Request["id"] != null)
            {
                // The id is kept as a string across the postback; a malformed value makes the Guid
                // constructor below throw, and nothing here catches it.
                ViewState["key"] = Request["id"].ToString();

                JW_BLL.SOLLAZO_Comment_BLL BLL = new JW_BLL.SOLLAZO_Comment_BLL();

                JW_Model.SOLLAZO_Comment_Model Model = BLL.GetModel(new Guid(ViewState["key"].ToString()));


                txtc_content.Text = Model.c_content != null ? Model.c_content : string.Empty;

                //加载下拉列表框
                JW_BLL.SOLLAZO_Class_Student_BLL SBLL = new JW_BLL.SOLLAZO_Class_Student_BLL();
            
                DataTable dt = SBLL.GetClassStudent(Model.c_cid);
          
                JW_Common.StaticOper.FillDwList(dt, ddlc_csid, true);
         
                // Selects the record's current student by matching its Guid text against the
                // dropdown values.
                ddlc_csid.Text = Model.c_sbid.ToString();
            

            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtc_content.Text.Length > 2000)
        {
            JW_Common.MessageBox.Show(this.Page, "评语最多只能填写2000个字符！当前" + txtc_content.Text.Length+"字符");
            return;
        }
        //防SQL注入的问题  重要！ 
        string v_content = JW_Common.PageValidate.InputText(txtc_content.Text, 2000);
        string v_sbid = ddlc_csid.Text;
        DateTime v_cdate = DateTime.Now;
        JW_BLL.SOLLAZO_Comment_BLL BLL = new JW_BLL.SOLLAZO_Comment_BLL();

        JW_Model.SOLLAZO_Comment_Model Model = BLL.GetModel(new Guid(ViewState["key"].ToString()));
        // Every save resets the sort value to 100, whatever it held before.
        Model.c_sort = 100;
        Model.c_content = v_content;
        Model.c_sbid = new Guid(v_sbid);
        Model.c_cdate = v_cdate;
        
        bool Success = BLL.Update(Model);
        if (Success)
        {
           // On success the popup closes and asks its opener window to reload.
           JW_Common.MessageBox.ResponseScript(this,"window.close();window.opener.reload();");
        }
        else
        {         
           JW_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }
}
