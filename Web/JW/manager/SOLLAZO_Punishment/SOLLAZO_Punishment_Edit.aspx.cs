/*
 * Edit form for one punishment record. On first load it stores the record id from the query string
 * in ViewState, loads the record, and fills the title, content and date boxes. It then fills the
 * student dropdown from the record's class and selects the record's student. On submit it
 * validates the inputs, reloads the record by the stored key, overwrites title, content, student
 * and date, and calls Update. On success it sends script that closes the window and reloads the
 * opener.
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

public partial class JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {


            if (Request["id"] != null)
            {
                // Kept in ViewState because btnSubmit_Click runs on a postback and reads the key
                // from there, not from the query string.
                this.ViewState["key"] = Request["id"].ToString();
            }
            else
            {
                Response.Write("无效参数！");
                Response.End(); return;
            }


            SOLLAZO_Punishment_BLL bll = new SOLLAZO_Punishment_BLL();
            SOLLAZO_Punishment_Model myModel = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

            txtp_title.Text = myModel.p_title != null ? myModel.p_title.ToString() : "";
            txtp_content.Text = myModel.p_content != null ? myModel.p_content.ToString() : "";
            // DateTime.MinValue is treated as no date and shown as an empty box. Otherwise the
            // value is rendered as year-month-day.
            txtp_cdate.Text = myModel.p_cdate != DateTime.MinValue ? myModel.p_cdate.ToString("yyyy-MM-dd"): "";

            SOLLAZO_Class_Student_BLL csBll = new SOLLAZO_Class_Student_BLL();
            System.Data.DataTable dt = csBll.GetClassStudent(myModel.p_cid);

            // The list has to be filled before Text is set below, so that an item with the stored
            // student id exists to be selected.
            StaticOper.FillDwList(dt, ddlp_csid, true);

            ddlp_csid.Text = myModel.p_sbid.ToString();

        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Length is checked before InputText so an over-long title is rejected with its current
        // length rather than cut to 150.
        if (txtp_title.Text.Length > 150)
        {
            MessageBox.Show(this.Page, "标题最多只能填写150个字符！当前" + txtp_title.Text.Length + "字符");
            return;
        }

        string p_title = PageValidate.InputText(txtp_title.Text, 150);
        string p_content = txtp_content.Text;
        string p_sbid = ddlp_csid.Text;
        // An empty selected value means no student was chosen.
        if (p_sbid == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择学生！");
            return;
        }
        DateTime p_cdate;
        if (!DateTime.TryParse(txtp_cdate.Text, out p_cdate))
        {
            MessageBox.Show(this.Page, "错误！日期无效的日期格式！");
            return;
        }


        SOLLAZO_Punishment_BLL bll = new SOLLAZO_Punishment_BLL();
        // The record is reloaded rather than rebuilt, so fields not on this form, such as p_sort
        // and p_cid, keep their stored values.
        SOLLAZO_Punishment_Model myModel = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

				
		myModel.p_title = p_title;
		myModel.p_content = p_content;
		// The selected value must be a GUID string, or the constructor throws.
		myModel.p_sbid = new Guid(p_sbid);
		myModel.p_cdate = p_cdate;

        bool isok = bll.Update(myModel);

        if (isok)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
            MessageBox.Show(this, "错误！保存失败");
    }

}
