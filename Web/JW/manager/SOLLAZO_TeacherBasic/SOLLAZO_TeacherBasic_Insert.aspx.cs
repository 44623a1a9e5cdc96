/*
 * Creates one teacher record from the admin form. Save checks field lengths and numeric and date
 * formats, then rejects a duplicate teacher name or user name before calling bll.Add. It reports 1
 * for saved, 2 for a failed insert and 3 for a validation failure. The two buttons share Save and
 * differ only in whether the popup closes after the opener's reload('last') call.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Common;
using JW_BLL;
using JW_DAL;
using JW_Model;

public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);

    }
    /// <summary>
    /// Code 3 needs no message here because Save has already shown one before returning it.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();

        if (result == 1)
        {
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
    /// <summary>
    /// Same flow as btnSubmit_Click, except that a successful save also closes this window.
    /// </summary>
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

    /// <summary>
    /// 返回保存结果，1保存成功，2保存失败，3验证失败
    /// </summary>
    private int Save()
    {
        //职称
        if (this.txttb_title.Text.Length > 50)
        {
            // The length checks compare the raw text against fixed limits and stop at the first
            // field over its limit, e.g. a 51-character title returns 3 with a message giving the
            // current length of 51.
            MessageBox.Show(this.Page, "职称最多只能填写50个字符！当前" + this.txttb_title.Text.Length + "字符");
            return 3;
        }
        //职务
        if (this.txttb_post.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "职务最多只能填写50个字符！当前" + this.txttb_post.Text.Length + "字符");
            return 3;
        }
        //教龄
        int tb_eageTemp = 0;
        // Teaching years and head-teacher years must be whole numbers; blank input fails as well.
        if (!(int.TryParse(this.txttb_eage.Text, out tb_eageTemp)))
        {
            MessageBox.Show(this.Page, "错误！教龄无效的数值格式！");
            return 3;
        }
        //班主任年限
        int tb_bzrnxTemp = 0;
        if (!(int.TryParse(this.txttb_bzrnx.Text, out tb_bzrnxTemp)))
        {
            MessageBox.Show(this.Page, "错误！班主任年限无效的数值格式！");
            return 3;
        }
        //任教年级
        if (this.txttb_grade.Text.Length > 10)
        {
            MessageBox.Show(this.Page, "任教年级最多只能填写10个字符！当前" + this.txttb_grade.Text.Length + "字符");
            return 3;
        }
        //备注
        if (this.txttb_note.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "备注最多只能填写255个字符！当前" + this.txttb_note.Text.Length + "字符");
            return 3;
        }
        //职工号
        if (this.txttb_number.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "职工号最多只能填写50个字符！当前" + this.txttb_number.Text.Length + "字符");
            return 3;
        }
        //姓名
        if (this.txttb_name.Text.Length > 10)
        {
            MessageBox.Show(this.Page, "姓名最多只能填写10个字符！当前" + this.txttb_name.Text.Length + "字符");
            return 3;
        }
        //籍贯
        if (this.txttb_native.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "籍贯最多只能填写50个字符！当前" + this.txttb_native.Text.Length + "字符");
            return 3;
        }
        //民族
        if (this.txttb_nation.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "民族最多只能填写50个字符！当前" + this.txttb_nation.Text.Length + "字符");
            return 3;
        }
        //政治面貌
        if (this.txttb_zzmm.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "政治面貌最多只能填写50个字符！当前" + this.txttb_zzmm.Text.Length + "字符");
            return 3;
        }
        //最后学历
        if (this.txttb_degree.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "最后学历最多只能填写50个字符！当前" + this.txttb_degree.Text.Length + "字符");
            return 3;
        }

        //职称
        string tb_titleTemp = PageValidate.InputText(this.txttb_title.Text, 50);
        //职务
        string tb_postTemp = PageValidate.InputText(this.txttb_post.Text, 50);
        //教龄
        int tb_eageTemp2 = 0;
        // This Parse reads the same text that TryParse accepted above, so it cannot throw here.
        tb_eageTemp2 = int.Parse(this.txttb_eage.Text);
        //班主任年限
        int tb_bzrnxTemp2 = 0;
        tb_bzrnxTemp2 = int.Parse(this.txttb_bzrnx.Text);
        //任教年级
        string tb_gradeTemp = PageValidate.InputText(this.txttb_grade.Text, 10);
        //备注
        string tb_noteTemp = PageValidate.InputText(this.txttb_note.Text, 255);
        //职工号
        string tb_numberTemp = PageValidate.InputText(this.txttb_number.Text, 50);
        //姓名
        string tb_nameTemp = PageValidate.InputText(this.txttb_name.Text, 10);
        //出生年月
        DateTime tb_bdateTemp;
        // Birth date is required here, unlike the Excel import, where a blank date is allowed; it
        // is checked only after all length and number checks have passed.
        if (!DateTime.TryParse(this.txttb_bdate.Text, out tb_bdateTemp))
        {
            MessageBox.Show(this.Page, "错误！出生年月无效的日期格式！");
            return 3;
        }
        //籍贯
        string tb_nativeTemp = PageValidate.InputText(this.txttb_native.Text, 50);
        //民族
        string tb_nationTemp = PageValidate.InputText(this.txttb_nation.Text, 50);
        //政治面貌
        string tb_zzmmTemp = PageValidate.InputText(this.txttb_zzmm.Text, 50);
        //最后学历
        string tb_degreeTemp = PageValidate.InputText(this.txttb_degree.Text, 50);

        // User name and password get no length message above; they are passed to
        // PageValidate.InputText with 50 like the other 50-character fields.
        string tb_userTemp = PageValidate.InputText(this.txttb_user.Text, 50);
        string tb_passTemp = PageValidate.InputText(this.txttb_pass.Text, 50);

        SOLLAZO_TeacherBasic_Model model = new SOLLAZO_TeacherBasic_Model();
        SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();

        // The name is checked for duplicates before the user name, so when both clash only the
        // name message appears.
        if (bll.isExist(SOLLAZO_TeacherBasic_DAL.tb_name, SOLLAZO_TeacherBasic_DAL.tb_nameParam(), tb_nameTemp))
        {
            MessageBox.Show(this.Page, "教师名称不能重复，请重新填写！");
            return 3;
        }

        if (bll.isExist(SOLLAZO_TeacherBasic_DAL.tb_user, SOLLAZO_TeacherBasic_DAL.tb_userParam(), tb_userTemp))
        {
            MessageBox.Show(this.Page, "用户名已存在，请重新填写！");
            return 3;
        }

        // A new GUID becomes the id; sex is stored as entered, without the InputText step the
        // other text fields go through.
        model.tb_id = Guid.NewGuid();
        model.tb_title = tb_titleTemp;
        model.tb_post = tb_postTemp;
        model.tb_eage = tb_eageTemp2;
        model.tb_bzrnx = tb_bzrnxTemp2;
        model.tb_grade = tb_gradeTemp;
        model.tb_sex = this.txttb_sex.Text;
        model.tb_note = tb_noteTemp;
        model.tb_number = tb_numberTemp;
        model.tb_name = tb_nameTemp;
        model.tb_bdate = tb_bdateTemp;
        model.tb_native = tb_nativeTemp;
        model.tb_nation = tb_nationTemp;
        model.tb_zzmm = tb_zzmmTemp;
        model.tb_degree = tb_degreeTemp;
        model.tb_cdate = DateTime.Now;
        model.tb_user = tb_userTemp;
        model.tb_pass = tb_passTemp;

        // A false result from bll.Add maps to 2, the only code for which the buttons show the save
        // error.
        bool result = bll.Add(model);

        if (!result)
            return 2;

        return 1;
    }
}
