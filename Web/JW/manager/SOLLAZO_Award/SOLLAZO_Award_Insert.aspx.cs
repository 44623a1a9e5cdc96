/*
 * Adds award records for one class through a popup form. Page_Load requires the class id, keeps it
 * in ViewState and fills the student dropdown from that class. Both buttons call Save, which
 * validates the form and inserts a new record. The submit button leaves the popup open for another
 * entry, while the close button also closes it. Both then ask the opener to reload with 'last'.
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

public partial class JW_manager_SOLLAZO_Award_SOLLAZO_Award_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {

            Guid _classID = Guid.Empty;
            if (Request["id"] != null)
            {
                _classID = new Guid(Request["id"].ToString());
                // Stored for Save, which sets a_cid from it on the postback.
                this.ViewState["classID"] = _classID;
            }
            else
            {
                Response.Write("无效的参数！");
                // Response.End stops the request here, so the dropdown below is filled only when a
                // class id was given.
                Response.End();
            }

            SOLLAZO_Class_Student_BLL classBLL = new SOLLAZO_Class_Student_BLL();
            DataTable dt = classBLL.GetClassStudent(_classID);
            StaticOper.FillDwList(dt, ddla_csid, true);
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // A result of 3 needs no action here because Save has already shown its validation
        // message.
        int state = Save();
        if (state == 1)
        {
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
            return;
        }
        if (state == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
            return;
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int state = Save();
        if (state == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
            return;
        }
        if (state == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
            return;
        }
    }

    /// <summary>
    /// Returns 1 when the insert succeeds, 2 when Add reports failure and 3 when validation fails,
    /// with the message for 3 already shown. For example, a blank student selection returns 3
    /// before any database call.
    /// </summary>
    private int Save()
    {
        if (txta_title.Text.Length > 150)
        {
            MessageBox.Show(this.Page, "标题最多只能填写150个字符！当前" + txta_title.Text.Length + "字符");
            return 3;
        }
        // Every new record gets the fixed sort value 100.
        var _a_sort = 100;
        string _a_title = PageValidate.InputText(txta_title.Text, 150);
        string _a_content = txta_content.Text;
        string _a_sbid = ddla_csid.Text;
        if (_a_sbid == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择学生！");
            return 3;
        }
        DateTime _a_cdate;
        if (!DateTime.TryParse(txta_cdate.Text, out _a_cdate))
        {
            MessageBox.Show(this.Page, "错误！日期无效的日期格式！");
            return 3;
        }

        SOLLAZO_Award_Model model = new SOLLAZO_Award_Model();
        // A fresh Guid is made on each save, so pressing submit twice adds two separate records.
        model.a_id = Guid.NewGuid();
        model.a_sort = _a_sort;
        model.a_title = _a_title;
        model.a_content = _a_content;
        model.a_sbid = new Guid(_a_sbid);
        model.a_cdate = _a_cdate;
        model.a_cid = new Guid(this.ViewState["classID"].ToString());
        SOLLAZO_Award_BLL bll = new SOLLAZO_Award_BLL();
        bool added = bll.Add(model);
        if (added)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }
}
