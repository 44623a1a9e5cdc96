/*
 * Shows one teacher record for editing and saves the changes, with the record chosen by the "id"
 * query value. On first load, Page_Load reads the record by that key, keeps the key in ViewState
 * and fills the form. On postback, btnSubmit_Click checks the inputs, loads the record again by
 * the same key, applies the form values and calls Update. The login and password boxes are not
 * filled on load, so leaving them empty keeps the stored values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_Common;

public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before any record is read.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            // A request without "id" gets an error text and Response.End, so nothing below runs.
            if (Request["id"] != null)
            {
                //重复加载
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();
                // The key is kept in ViewState because btnSubmit_Click needs it to reload the same
                // record on postback. A value that is not a GUID makes new Guid throw.
                SOLLAZO_TeacherBasic_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                // Null strings are shown as empty boxes. The sex and political-status controls are
                // DropDownLists, so setting Text selects the item with that value.
                this.txttb_degree.Text = model.tb_degree != null ? model.tb_degree : string.Empty;
                this.txttb_title.Text = model.tb_title != null ? model.tb_title : string.Empty;
                this.txttb_post.Text = model.tb_post != null ? model.tb_post : string.Empty;
                this.txttb_eage.Text = model.tb_eage.ToString();
                this.txttb_bzrnx.Text = model.tb_bzrnx.ToString();
                this.txttb_grade.Text = model.tb_grade != null ? model.tb_grade : string.Empty;
                this.txttb_note.Text = model.tb_note != null ? model.tb_note : string.Empty;
                this.txttb_number.Text = model.tb_number != null ? model.tb_number : string.Empty;
                this.txttb_name.Text = model.tb_name != null ? model.tb_name : string.Empty;
                this.txttb_sex.Text = model.tb_sex != null ? model.tb_sex : string.Empty;
                // DateTime.MinValue stands for no birth date and shows as empty. Any other date
                // shows as, for example, "1980-05-03".
                this.txttb_bdate.Text = (model.tb_bdate != DateTime.MinValue) ? model.tb_bdate.ToString("yyyy-MM-dd") : string.Empty;
                this.txttb_native.Text = model.tb_native != null ? model.tb_native : string.Empty;
                this.txttb_nation.Text = model.tb_nation != null ? model.tb_nation : string.Empty;
                this.txttb_zzmm.Text = model.tb_zzmm != null ? model.tb_zzmm : string.Empty;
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
        //验证
        if (this.txttb_title.Text.Length > 50)
        {
            // Each check returns after its message, so only the first failing field is reported
            // and nothing is saved. For example, an 11-character name reaches the check at 91 and
            // shows "当前11字符".
            MessageBox.Show(this.Page, "职称最多只能填写50个字符！当前" + this.txttb_title.Text.Length + "字符");
            return;
        }
        if (this.txttb_post.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "职务最多只能填写50个字符！当前" + this.txttb_post.Text.Length + "字符");
            return;
        }
        int ieage;
        // Teaching years and head-teacher years must parse as whole numbers. "3.5" or an empty box
        // stops the save here.
        if (!int.TryParse(this.txttb_eage.Text, out ieage))
        {
            MessageBox.Show(this.Page, "错误！教龄无效的数值格式！");
            return;
        }
        int ibzrnx;
        if (!int.TryParse(this.txttb_bzrnx.Text, out ibzrnx))
        {
            MessageBox.Show(this.Page, "错误！班主任年限无效的数值格式！");
            return;
        }
        if (this.txttb_grade.Text.Length > 10)
        {
            MessageBox.Show(this.Page, "任教年级最多只能填写10个字符！当前" + this.txttb_grade.Text.Length + "字符");
            return;
        }
        if (this.txttb_note.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "备注最多只能填写255个字符！当前" + this.txttb_note.Text.Length + "字符");
            return;
        }
        if (this.txttb_number.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "职工号最多只能填写50个字符！当前" + this.txttb_number.Text.Length + "字符");
            return;
        }
        if (this.txttb_name.Text.Length > 10)
        {
            MessageBox.Show(this.Page, "姓名最多只能填写10个字符！当前" + this.txttb_name.Text.Length + "字符");
            return;
        }
        if (this.txttb_native.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "籍贯最多只能填写50个字符！当前" + this.txttb_native.Text.Length + "字符");
            return;
        }
        if (this.txttb_nation.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "民族最多只能填写50个字符！当前" + this.txttb_nation.Text.Length + "字符");
            return;
        }
        if (this.txttb_zzmm.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "政治面貌最多只能填写50个字符！当前" + this.txttb_zzmm.Text.Length + "字符");
            return;
        }
        if (this.txttb_degree.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "最后学历最多只能填写50个字符！当前" + this.txttb_degree.Text.Length + "字符");
            return;
        }
        // The limits passed to InputText match the length checks above.
        string vtb_title = PageValidate.InputText(this.txttb_title.Text, 50);
        string vtb_post = PageValidate.InputText(this.txttb_post.Text, 50);
        int vtb_eage = int.Parse(this.txttb_eage.Text);
        int vtb_bzrnx = int.Parse(this.txttb_bzrnx.Text);
        string vtb_grade = PageValidate.InputText(this.txttb_grade.Text, 10);
        string vtb_note = PageValidate.InputText(this.txttb_note.Text, 255);
        string vtb_number = PageValidate.InputText(this.txttb_number.Text, 50);
        string vtb_name = PageValidate.InputText(this.txttb_name.Text, 10);
        DateTime vtb_bdate;
        // The birth date is checked only after all the length and number checks have passed.
        if (!DateTime.TryParse(this.txttb_bdate.Text, out vtb_bdate))
        {
            MessageBox.Show(this.Page, "错误！出生年月无效的日期格式！");
            return;
        }
        string vtb_native = PageValidate.InputText(this.txttb_native.Text, 50);
        string vtb_nation = PageValidate.InputText(this.txttb_nation.Text, 50);
        string vtb_zzmm = PageValidate.InputText(this.txttb_zzmm.Text, 50);
        string vtb_degree = PageValidate.InputText(this.txttb_degree.Text, 50);

        // These boxes start empty on each edit because Page_Load never fills them.
        string vtb_user = PageValidate.InputText(this.txttb_user.Text, 50);
        string vtb_pass = PageValidate.InputText(this.txttb_pass.Text, 50);

        SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();

        // The stored record is read again, so fields not on the form keep their stored values when
        // Update writes the model back.
        SOLLAZO_TeacherBasic_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        //判断名称是否存在
        if (model.tb_name != vtb_name && bll.isExist(SOLLAZO_TeacherBasic_DAL.tb_name, SOLLAZO_TeacherBasic_DAL.tb_nameParam(), vtb_name))
        {

            MessageBox.Show(this.Page, "教师名称不能重复，请重新填写！");
            return;
        }
        // Name and login uniqueness are checked only when the value differs from the stored one,
        // so saving an unchanged name or login does not clash with the record itself.
        if (model.tb_user != vtb_user && bll.isExist(SOLLAZO_TeacherBasic_DAL.tb_user, SOLLAZO_TeacherBasic_DAL.tb_userParam(), vtb_user))
        {

            MessageBox.Show(this.Page, "用户名已存在，请重新填写！");
            return;
        }

        model.tb_title = vtb_title;
        model.tb_post = vtb_post;
        model.tb_eage = vtb_eage;
        model.tb_bzrnx = vtb_bzrnx;
        model.tb_grade = vtb_grade;
        // Sex comes straight from the dropdown and has no length check.
        model.tb_sex = this.txttb_sex.Text;
        model.tb_note = vtb_note;
        model.tb_number = vtb_number;
        model.tb_name = vtb_name;
        model.tb_bdate = vtb_bdate;
        model.tb_native = vtb_native;
        model.tb_nation = vtb_nation;
        model.tb_zzmm = vtb_zzmm;
        model.tb_degree = vtb_degree;
        // The record's date is reset to the current time on every successful edit.
        model.tb_cdate = DateTime.Now;
        // An empty login box keeps the stored login, and an empty password box keeps the stored
        // encrypted password. A new password is stored only after encryption with
        // EncryptString.passKey.
        if (vtb_user != String.Empty)
            model.tb_user = vtb_user;
        if (vtb_pass != String.Empty)
            model.tb_pass = EncryptString.Encrypt(vtb_pass, EncryptString.passKey);

        //保存
        bool isok = bll.Update(model);
        // On success, the script closes this window and calls reload on the window that opened it.
        // On failure, the form stays open with its values.
        if (isok)
        {
            //保存成功
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");

        }
        else
        {
            MessageBox.Show(this.Page, "错误！保存失败");

        }

    }
}
