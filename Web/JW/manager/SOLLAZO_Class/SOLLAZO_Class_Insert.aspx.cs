/*
 * Adds new class records from a form page opened by another window. On the first load, the term
 * comes from the id parameter, the sort box is preset to one above the current maximum, and the
 * grade list is filled. Both buttons share Save, which validates the input and adds the record.
 * One button keeps the window open for more entries, and the other closes it.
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

public partial class JW_manager_SOLLAZO_Class_SOLLAZO_Class_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                ddlc_tid.Text = Request["id"].ToString();
            }
            SetMaxSort();
            //加载年级数据
            SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
            StaticOper.FillDwList(bll.GetDwData(), ddlc_gid, true);
        }
    }
    /// <summary>
    /// 得到最大排序
    /// </summary>
    public void SetMaxSort() {
        SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
        // For example, a current maximum sort of 7 presets the box to 8.
        txtc_sort.Text = (bll.GetMaxSort()+1).ToString() ;
    }


    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int state=this.Save();
        if (state == 1)
        {
            // The window stays open, so the sort box is moved past the record just added before
            // the opener reloads.
            SetMaxSort();
            MessageBox.ResponseScript(this, String.Format("window.opener.reload('{0}#t');", ddlc_tid.Text ));
        }
        else if (state == 2)
            MessageBox.Show(this,"错误！保存失败" );
    }
    /// <summary>
    /// 保存并关闭窗口
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int state=this.Save();
        if (state == 1)
        {
            MessageBox.ResponseScript(this, String.Format("window.close();window.opener.reload('{0}#t');", ddlc_tid.Text));
        }
        else if (state == 2)
            MessageBox.Show(this,"错误！保存失败" );

    }
    /// <summary>
    /// 添加记录
    /// </summary>
    private int Save()
    {
            // Save returns 1 when the record was added, 2 when Add reports failure, and 3 when
            // validation stops it. On 3 the message has already been shown, so the callers show
            // nothing more.
            if (txtc_name.Text.Length > 50) {
                MessageBox.Show(this.Page, "班级名称最多只能填写50个字符！当前"+txtc_name.Text.Length+"字符");
                return 3;
            }
            int sortValue = 0;
            if (!int.TryParse(txtc_sort.Text, out sortValue)) {
                MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
                return 3;
            }
            string c_tid = this.ddlc_tid.Text;
            // An empty term or an unselected grade is refused before either one is turned into a
            // Guid.
            if (c_tid == string.Empty || ddlc_gid.SelectedValue == string.Empty)
            {
                MessageBox.Show(this.Page, "请选择学期和年级！");
                return 3;
            }
            string c_name = PageValidate.InputText(this.txtc_name.Text, 50); 
            int c_sort = int.Parse(this.txtc_sort.Text);

        JW_Model.SOLLAZO_Class_Model SOLLAZO_ClassInfo = new JW_Model.SOLLAZO_Class_Model();
        SOLLAZO_Class_BLL sollazo_class_bll = new SOLLAZO_Class_BLL();

            // A new Guid is made here as the record's key.
            SOLLAZO_ClassInfo.c_id = System.Guid.NewGuid();
            SOLLAZO_ClassInfo.c_tid = new Guid(c_tid);
            SOLLAZO_ClassInfo.c_name= c_name;
            SOLLAZO_ClassInfo.c_sort = c_sort;
            SOLLAZO_ClassInfo.c_cdate = DateTime.Now;
            SOLLAZO_ClassInfo.c_grade = new Guid(ddlc_gid.SelectedValue);
            bool isSuccess = sollazo_class_bll.Add(SOLLAZO_ClassInfo);
            if (isSuccess){
                return 1;
            }else{
                return 2;
            }
    }
}
