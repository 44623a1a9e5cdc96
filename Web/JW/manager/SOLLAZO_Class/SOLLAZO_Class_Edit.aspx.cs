/*
 * Edits one existing class record in a form page. On the first load, the id from the query string
 * is kept in ViewState, and the record's term, name, sort and grade are copied into the controls.
 * On submit, the inputs are checked and the record is read again by that stored key. It is then
 * changed and saved, and the opener window is reloaded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_Common;
using JW_Model;
using JW_BLL;
using JW_DAL;
public partial class JW_manager_SOLLAZO_Class_SOLLAZO_Class_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {

            if (Request["id"] != null)
            {
                // ViewState keeps the key across postbacks, where btnSubmit_Click reads it to
                // fetch the record again.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Class_BLL sollazo_Class_Bll = new SOLLAZO_Class_BLL();
                JW_Model.SOLLAZO_Class_Model SOLLAZO_ClassInfo = sollazo_Class_Bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                ddlc_tid.Text=SOLLAZO_ClassInfo.c_tid.ToString() ;
                
                txtc_name.Text = SOLLAZO_ClassInfo.c_name.ToString();
                txtc_sort.Text = SOLLAZO_ClassInfo.c_sort.ToString();

                //加载年级数据
                SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
                // The grade list is filled before ddlc_gid.Text is set, so the stored grade Guid
                // can be matched to a loaded item.
                StaticOper.FillDwList(bll.GetDwData(), ddlc_gid, true);
                ddlc_gid.Text = SOLLAZO_ClassInfo.c_grade.ToString();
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
            // The checks run in this order: name length, sort format, then term and grade
            // selection. The first failure shows a message and stops the save.
            if (txtc_name.Text.Length > 50) {
                MessageBox.Show(this.Page, "班级名称最多只能填写50个字符！当前"+txtc_name.Text.Length+"字符");
                return ;
            }
            int sortValue = 0;
            if (!int.TryParse(txtc_sort.Text, out sortValue)) {
                MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
                return;
            }
            string c_tid = this.ddlc_tid.Text;
            if (c_tid == string.Empty || ddlc_gid.Text == string.Empty)
            {
                MessageBox.Show(this.Page, "请选择学期和年级！");
                return;
            }
            string c_name = PageValidate.InputText(this.txtc_name.Text, 50);
            // This cannot throw, because TryParse above already accepted the same text.
            int c_sort = int.Parse(this.txtc_sort.Text);
        JW_BLL.SOLLAZO_Class_BLL sollazo_class_bll = new SOLLAZO_Class_BLL();
        // The record is reloaded rather than built new, so fields the form does not show keep
        // their stored values. c_cdate is overwritten with the current time on every edit.
        JW_Model.SOLLAZO_Class_Model SOLLAZO_ClassInfo = sollazo_class_bll.GetModel(new Guid(ViewState["key"].ToString()));
            SOLLAZO_ClassInfo.c_tid =new Guid(c_tid);
            SOLLAZO_ClassInfo.c_name= c_name;
            SOLLAZO_ClassInfo.c_sort = c_sort;
            SOLLAZO_ClassInfo.c_cdate = DateTime.Now;
            SOLLAZO_ClassInfo.c_grade = new Guid(ddlc_gid.Text);
            bool isSuccess = sollazo_class_bll.Update(SOLLAZO_ClassInfo);
            if (isSuccess)
            {
                // Closes this window and calls the opener's reload with the term Guid followed by
                // "#t", for example reload('<term guid>#t').
                MessageBox.ResponseScript(this, String.Format("window.close();window.opener.reload('{0}#t');", SOLLAZO_ClassInfo.c_tid));
            }
            else
            {
                MessageBox.Show(this, "错误！保存失败");
            }   
    }
}
