/*
 * Loads one student record into the edit form on the first request and, on submit, validates the
 * form, rewrites the record and can replace its photo. The record GUID comes from the "id" query
 * parameter and is kept in ViewState["key"], so the submit handler reloads the same record by that
 * key. Submit runs length checks, then sanitizing, then date parsing, then a student-number
 * uniqueness check, and it returns with a message box at the first failure. On success the page
 * runs script that closes this window and asks the opener to reload.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Jayrock.Json;
using JW_BLL;
using JW_Common;
using JW_DAL;
using JW_Model;

public partial class JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        // Binding only on the first load keeps postbacks from overwriting what the user typed.
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // Stored for btnSubmit_Click, which has no other way to know which record it is
                // editing.
                this.ViewState["key"] = Request["id"].ToString();
                JW_BLL.SOLLAZO_StudentBasic_BLL _SOLLAZO_StudentBasic = new JW_BLL.SOLLAZO_StudentBasic_BLL();
                JW_Model.SOLLAZO_StudentBasic_Model _SOLLAZO_StudentBasicModel = _SOLLAZO_StudentBasic.GetModel(new Guid(this.ViewState["key"].ToString()));
                //绑定数据.
                this.txtsb_lxdh.Text = _SOLLAZO_StudentBasicModel.sb_lxdh == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_lxdh;
                this.txtsb_address.Text = _SOLLAZO_StudentBasicModel.sb_address == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_address;
                this.txtsb_ybyxx.Text = _SOLLAZO_StudentBasicModel.sb_ybyxx == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_ybyxx;
                this.txtsb_year.Text = _SOLLAZO_StudentBasicModel.sb_year == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_year;
                this.txtsb_number.Text = _SOLLAZO_StudentBasicModel.sb_number == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_number;
                this.txtsb_name.Text = _SOLLAZO_StudentBasicModel.sb_name == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_name;
                this.txtsb_sex.Text = _SOLLAZO_StudentBasicModel.sb_sex == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_sex;
                // DateTime.MinValue stands for an unset date here, so it shows as an empty box
                // rather than 0001-01-01.
                this.txtsb_bdate.Text = _SOLLAZO_StudentBasicModel.sb_bdate == DateTime.MinValue ? string.Empty : _SOLLAZO_StudentBasicModel.sb_bdate.ToString("yyyy-MM-dd");
                this.txtsb_rxdate.Text = _SOLLAZO_StudentBasicModel.sb_rxdate == DateTime.MinValue ? string.Empty : _SOLLAZO_StudentBasicModel.sb_rxdate.ToString("yyyy-MM-dd");
                this.txtsb_native.Text = _SOLLAZO_StudentBasicModel.sb_native == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_native;
                this.txtNote.Text = _SOLLAZO_StudentBasicModel.sb_note == null ? string.Empty : _SOLLAZO_StudentBasicModel.sb_note;
            }
            else
            {
                // Without an id there is nothing to edit, and Response.End stops the page here.
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // These limits match the lengths later passed to PageValidate.InputText for the same
        // fields: 50 for the phone number, 255 for the address and 2 for sex.
        if (this.txtsb_lxdh.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "联系电话最多只能填写50个字符！当前" + this.txtsb_lxdh.Text.Length + "字符");
            return;
        }
        if (this.txtsb_address.Text.Length > 255)
        {
            JW_Common.MessageBox.Show(this.Page, "家庭详细地址最多只能填写255个字符！当前" + this.txtsb_address.Text.Length + "字符");
            return;
        }
        if (this.txtsb_ybyxx.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "原毕业学校最多只能填写50个字符！当前" + this.txtsb_ybyxx.Text.Length + "字符");
            return;
        }
        if (this.txtsb_year.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "入学年份最多只能填写50个字符！当前" + this.txtsb_year.Text.Length + "字符");
            return;
        }
        if (this.txtsb_number.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "学号最多只能填写50个字符！当前" + this.txtsb_number.Text.Length + "字符");
            return;
        }
        if (this.txtsb_name.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "姓名最多只能填写50个字符！当前" + this.txtsb_name.Text.Length + "字符");
            return;
        }
        if (this.txtsb_sex.Text.Length > 2)
        {
            JW_Common.MessageBox.Show(this.Page, "性别最多只能填写2个字符！当前" + this.txtsb_sex.Text.Length + "字符");
            return;
        }
        if (this.txtsb_native.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "籍贯最多只能填写50个字符！当前" + this.txtsb_native.Text.Length + "字符");
            return;
        }
        string _sb_lxdh = JW_Common.PageValidate.InputText(this.txtsb_lxdh.Text, 50);
        string _sb_address = JW_Common.PageValidate.InputText(this.txtsb_address.Text, 255);
        string _sb_ybyxx = JW_Common.PageValidate.InputText(this.txtsb_ybyxx.Text, 50);
        string _sb_year = JW_Common.PageValidate.InputText(this.txtsb_year.Text, 50);
        string _sb_number = JW_Common.PageValidate.InputText(this.txtsb_number.Text, 50);
        string _sb_name = JW_Common.PageValidate.InputText(this.txtsb_name.Text, 50);
        string _sb_sex = JW_Common.PageValidate.InputText(this.txtsb_sex.Text, 2);
        DateTime _sb_bdate, _sb_rxdate;
        // Both dates are required, because an empty box fails TryParse. The || short-circuits, so
        // a bad birth date shows the combined message without the entry date being parsed.
        if (!DateTime.TryParse(this.txtsb_bdate.Text, out _sb_bdate) || !DateTime.TryParse(this.txtsb_rxdate.Text, out _sb_rxdate))
        {
            JW_Common.MessageBox.Show(this.Page, "错误！出生年月或入学日期无效的日期格式！");
            return;
        }
        string _sb_native = JW_Common.PageValidate.InputText(this.txtsb_native.Text, 50);

        JW_BLL.SOLLAZO_StudentBasic_BLL _SOLLAZO_StudentBasic_bll = new JW_BLL.SOLLAZO_StudentBasic_BLL();
        // Read again from the store so that fields not on the form, such as sb_id and sb_zp, keep
        // their saved values.
        JW_Model.SOLLAZO_StudentBasic_Model _SOLLAZO_StudentBasicModel = _SOLLAZO_StudentBasic_bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        // The uniqueness lookup runs only when the number has changed, so saving a record with its
        // own unchanged number is not rejected as a duplicate.
        if(_SOLLAZO_StudentBasicModel.sb_number!=_sb_number && _SOLLAZO_StudentBasic_bll.isExist(SOLLAZO_StudentBasic_DAL.sb_number,SOLLAZO_StudentBasic_DAL.sb_numberParam(),_sb_number))
        {
            JW_Common.MessageBox.Show(this.Page, "学号已存在，请重新填写！");
            return;
        }
        _SOLLAZO_StudentBasicModel.sb_lxdh = _sb_lxdh;
        _SOLLAZO_StudentBasicModel.sb_address = _sb_address;
        _SOLLAZO_StudentBasicModel.sb_ybyxx = _sb_ybyxx;
        // sb_cdate is overwritten with the current time on every save, not only when the record is
        // created.
        _SOLLAZO_StudentBasicModel.sb_cdate = DateTime.Now;
        _SOLLAZO_StudentBasicModel.sb_year = _sb_year;
        _SOLLAZO_StudentBasicModel.sb_number = _sb_number;
        _SOLLAZO_StudentBasicModel.sb_name = _sb_name;
        _SOLLAZO_StudentBasicModel.sb_sex = _sb_sex;
        _SOLLAZO_StudentBasicModel.sb_bdate = _sb_bdate;
        _SOLLAZO_StudentBasicModel.sb_rxdate = _sb_rxdate;
        _SOLLAZO_StudentBasicModel.sb_native = _sb_native;
        _SOLLAZO_StudentBasicModel.sb_note = this.txtNote.Text;


        if (this.txtsb_zp.HasFile)
        {
            // The extension check runs before anything on disk is touched; the content check with
            // IsImage comes only after the file is saved.
            if (!JW_Common.StaticOper.IsImageExtension(this.txtsb_zp.FileName))
            {
                JW_Common.MessageBox.Show(this.Page, "照片不是有效的图片格式！");
                return;
            }
            // The previous photo file is deleted before the new one is written.
            if (_SOLLAZO_StudentBasicModel.sb_zp.Trim() != string.Empty)
            {
                System.IO.File.Delete(Server.MapPath(string.Format("~/{0}", _SOLLAZO_StudentBasicModel.sb_zp)));
            }
            int year = System.DateTime.Now.Year;
            string strDir = Server.MapPath(string.Format(@"~/JW/manager/SOLLAZO_StudentBasic/zhaopian/{0}", year));
            string ext = System.IO.Path.GetExtension(this.txtsb_zp.FileName);
            if (!System.IO.Directory.Exists(strDir))
            {
                System.IO.Directory.CreateDirectory(strDir);
            }
            // The file is named with the record's GUID plus the uploaded extension, in a folder
            // for the current year. For example, a .png upload for record G lands at
            // zhaopian/<current year>/G.png.
            string filePath = string.Format(@"{0}/{1}{2}", strDir, _SOLLAZO_StudentBasicModel.sb_id, ext);
            txtsb_zp.SaveAs(filePath);
            if (!JW_Common.StaticOper.IsImage(filePath))
            {
                System.IO.File.Delete(filePath);
                JW_Common.MessageBox.Show(this.Page, "照片不是有效的图片格式！");
                return;
            }
            // The stored path is site-relative, and the delete page maps it back to disk through
            // Server.MapPath.
            _SOLLAZO_StudentBasicModel.sb_zp = string.Format(@"/JW/manager/SOLLAZO_StudentBasic/zhaopian/{0}/{1}{2}", year, _SOLLAZO_StudentBasicModel.sb_id, ext);
        }
        bool _result = _SOLLAZO_StudentBasic_bll.Update(_SOLLAZO_StudentBasicModel);
        if (_result)
        {
            // Closing first and then calling opener.reload refreshes the list that opened this
            // editor.
            JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            JW_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }
}
