/*
 * Adds new subject records. The first load fills the sort box with one more than the largest
 * existing sort value. Both buttons run Save, which validates the boxes, builds a model with a new
 * Guid and calls SOLLAZO_Subject_BLL.Add. Save returns 1 on success, 2 when Add fails and 3 when
 * validation fails. The two buttons differ only in whether the window closes afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_Common;


public partial class JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_Insert : System.Web.UI.Page
{
    /// <summary>
    /// 页面初始化代码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            SetMaxSort();
            
        }
        
        
    } 

    /// <summary>
    /// 设置顺序号
    /// </summary>
    private void SetMaxSort()
    {
        SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();
        // For example, if GetMaxSort returns 7, the box shows 8.
        this.txts_sort.Text =(bll.GetMaxSort()+1).ToString();
    }
    /// <summary>
    /// 保存并继续录入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
        {
            // The sort box is refilled after a successful save, so the next entry starts from the
            // new maximum plus one.
            SetMaxSort();
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if(result==2)
        {
            // Result 3 needs no handling here because Save has already shown the validation
            // message.
            MessageBox.Show(this, "错误！保存失败");
        }
    }
    /// <summary>
    /// 保存并关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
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
    /// 新添加记录
    /// </summary>
    private int Save()
    {
        if (this.txts_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "科目名称最多只能填写50个字符！当前" + this.txts_name.Text.Length + "字符");
            // Returning 3 rather than 2 lets the callers tell an already shown validation message
            // apart from a failed insert.
            return 3;
        }


        int s_sort = 0;
        if (!int.TryParse(this.txts_sort.Text, out s_sort))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return 3;
        }


        if (this.txts_note.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "备注最多只能填写50个字符！当前" + this.txts_note.Text.Length + "字符");
            return 3;
        }




         // Text is passed through PageValidate.InputText with the same 50-character limit used in
         // the checks above.
         string  s_name=PageValidate.InputText(this.txts_name.Text, 50);
        s_sort=int.Parse(this.txts_sort.Text);
        DateTime  s_cdate= DateTime.Now;
        string  s_note= PageValidate.InputText(this.txts_note.Text, 50);

        SOLLAZO_Subject_Model model = new SOLLAZO_Subject_Model();
        // Each record gets a fresh Guid key here, and s_cdate is set to the time of the save.
        model.s_id = Guid.NewGuid();
        model.s_name = s_name;
        model.s_sort = s_sort;
        model.s_cdate = s_cdate;
        model.s_note = s_note;

        SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();
        bool  result = bll.Add(model);
        if (!result)
	    {
            return 2;
	    }
        return 1;
    }
}
