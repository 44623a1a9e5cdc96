/*
 * Edits one existing award record in a popup form. The first GET needs an id, keeps it in
 * ViewState, and fills the title, content, date and a student dropdown drawn from the award's
 * class. The submit handler validates the form, reloads the stored record by that same key,
 * overwrites only title, content, student and date, and saves. Success closes the popup and
 * reloads its opener.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_DBUtility;
using JW_Common;
using JW_BLL;
using JW_DAL;
using JW_Model;

public partial class JW_manager_SOLLAZO_Award_SOLLAZO_Award_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // Kept in ViewState so btnSubmit_Click can reload the same record on postback.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Award_BLL bll = new SOLLAZO_Award_BLL();
                SOLLAZO_Award_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                txta_title.Text = model.a_title != null ? model.a_title.ToString() : string.Empty;
                txta_content.Text = model.a_content != null ? model.a_content.ToString() : string.Empty;
                // A DateTime.MinValue date is treated as unset and shown blank, and other dates
                // show as yyyy-MM-dd.
                txta_cdate.Text = model.a_cdate == DateTime.MinValue ? string.Empty : model.a_cdate.ToString("yyyy-MM-dd");

                SOLLAZO_Class_Student_BLL classBLL = new SOLLAZO_Class_Student_BLL();
                DataTable dt = classBLL.GetClassStudent(model.a_cid);
                // The list must be filled before its Text is set, otherwise there is no item to
                // select for a_sbid.
                StaticOper.FillDwList(dt, ddla_csid, true);
                ddla_csid.Text = model.a_sbid.ToString();
            }
            else
            {
                // Without an id there is no record to edit, so the request stops after the
                // message.
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Checked before InputText cuts the title to 150, so an over-long title is refused with
        // its current length instead of being shortened.
        if (txta_title.Text.Length > 150)
        {
            MessageBox.Show(this.Page, "标题最多只能填写150个字符！当前" + txta_title.Text.Length + "字符");
            return;
        }
        string _a_title = PageValidate.InputText(txta_title.Text, 150);
        string _a_content = txta_content.Text;
        string _a_sbid = ddla_csid.Text;
        if (_a_sbid == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择学生！");
            return;
        }
        DateTime _a_cdate;
        if (!DateTime.TryParse(txta_cdate.Text, out _a_cdate))
        {
            MessageBox.Show(this.Page, "错误！日期无效的日期格式！");
            return;
        }

        SOLLAZO_Award_BLL bll = new SOLLAZO_Award_BLL();
        // Reloading the stored record keeps fields the form does not show, such as a_cid and
        // a_sort, unchanged by Update.
        SOLLAZO_Award_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

        model.a_title = _a_title;
        model.a_content = _a_content;
        model.a_sbid = new Guid(_a_sbid);
        model.a_cdate = _a_cdate;

        bool updated = bll.Update(model);
        if (updated)
        {
            // The script closes this popup and asks the opening window to reload.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
}
