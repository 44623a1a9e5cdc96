/*
 * Form for adding a punishment record to a class. On first load it reads the class id from the
 * query string into ViewState and fills the student dropdown with that class's students. Both
 * buttons call Save, which validates the inputs and builds a new model with a fresh id, sort 100
 * and the stored class id, then passes it to Add. Save returns 1 on success, 2 when Add fails, and
 * 3 when validation failed and a message is already shown. The two handlers differ only in whether
 * the window closes after the opener is reloaded with 'last'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_Model;
using JW_Common;
using Jayrock.Json;
public partial class JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            // Stays Guid.Empty when no id was passed.
            Guid classID = Guid.Empty;
            if (Request["id"] != null)
            {
                classID = new Guid(Request["id"].ToString());
                // Saved in ViewState because Save runs on a postback and reads the class id back
                // from there to set p_cid.
                this.ViewState["classID"] = classID;
            }
            else
            {
                Response.Write("无效的参数！");
                Response.End();
            }

            //填充学生列表
            SOLLAZO_Class_Student_BLL csBll = new SOLLAZO_Class_Student_BLL();
            // The dropdown lists students of the given class only, so the chosen student always
            // comes from that class's list.
            System.Data.DataTable dt = csBll.GetClassStudent(classID);
            StaticOper.FillDwList(dt, ddlp_csid, true);
        }
    }

    /// <summary>
    /// 保存并返回按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int ret = Save();
        // Result 3 is ignored here because Save has already shown its validation message.
        if (ret == 1)
        {
            // Keeps this window open for another entry while the opener refreshes.
            MessageBox.ResponseScript(this, "window.opener.reload('last');");            
        }
        else if (ret == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// 保存并关闭按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int ret = Save();
        if (ret == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (ret == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// 保存方法
    /// </summary>
    /// <returns></returns>
    private int Save()
    {
        // Checked before InputText so an over-long title is refused with its current length
        // instead of being cut to 150.
        if (txtp_title.Text.Length > 150)
        {
            MessageBox.Show(this.Page, "标题最多只能填写150个字符！当前" + txtp_title.Text.Length + "字符");
            return 3;
        }

        // Every record added here gets sort value 100.
        int p_sort = 100;
        string p_title = PageValidate.InputText(txtp_title.Text, 150);
        string p_content = txtp_content.Text;
        string p_sbid = ddlp_csid.Text;
        if (p_sbid == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择学生！");
            // Returning 3 tells both callers that a message is already on screen.
            return 3;
        }
        DateTime p_cdate;
        if (!DateTime.TryParse(txtp_cdate.Text, out p_cdate))
        {
            MessageBox.Show(this.Page, "错误！日期无效的日期格式！");
            return 3;
        }

        SOLLAZO_Punishment_Model myModel = new SOLLAZO_Punishment_Model();
        SOLLAZO_Punishment_BLL bll = new SOLLAZO_Punishment_BLL();

				
		// A new id is generated for each save, so pressing a button twice adds two records.
		myModel.p_id = Guid.NewGuid();
		myModel.p_sort = p_sort;
		myModel.p_title = p_title;
		myModel.p_content = p_content;
		myModel.p_sbid = new Guid(p_sbid);
		myModel.p_cdate = p_cdate;
        // The ViewState value was stored as a Guid; it is turned into a string and parsed back
        // here.
        myModel.p_cid = new Guid(this.ViewState["classID"].ToString());

        bool isok = bll.Add(myModel);

        if (!isok)
        {
            return 2;
        }
        else
        {
            return 1;
        }
 
    }
}
