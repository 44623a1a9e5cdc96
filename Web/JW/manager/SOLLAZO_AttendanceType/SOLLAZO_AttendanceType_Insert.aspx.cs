/*
 * Adds attendance-type records from a popup. On first load, the sort box is prefilled with the
 * current maximum sort value plus one. Save validates the form and builds a model with a new GUID
 * and the current time. It returns 1 when saved, 2 when Add fails, and 3 when validation fails
 * after it has already shown a message. btnSubmit_Click keeps the window open for another entry
 * and refreshes the suggested sort, while btnClose_Click closes the window; both reload the opener
 * with 'last'.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
using JW_DBUtility;
using JW_DAL;
using JW_BLL;
using JW_Model;
using JW_Common;

public partial class JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            //读取当前记录最大的排序值
            SetMaxSort();
        }
    }

    /// <summary>
    /// 生成新条目使用的排序值
    /// 读取当前记录最大的排序值,并加1
    /// </summary>
    public void SetMaxSort()
    {
        //读取当前记录最大的排序值
        SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL();
        // Example: if GetMaxSort returns 7, the box shows 8.
        txtat_sort.Text = (BLL.GetMaxSort() + 1).ToString();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int t = Save();
        // A result of 3 needs nothing here because Save has already shown its message.
        if (t == 1)
        {
            // After a save, the stored maximum may have grown, so the suggestion is read again:
            // saving sort 8 when 7 was the maximum makes the next suggestion 9.
            SetMaxSort();
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (t == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// 保存并关闭窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //执行保存
        int t = Save();
        if (t == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (t == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// 执行保存
    /// </summary>
    /// <returns>1:执行成功,2:执行失败,3:不执行</returns>
    private int Save()
    {
        int tempsortvalue = 0;
        //检查是否有效
        if (!int.TryParse(txtat_sort.Text, out tempsortvalue))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return 3;
        }

        //检查字符长度
        if (txtat_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "考勤类型最多只能填写50个字符！当前" + txtat_name.Text.Length + "字符");
            return 3;
        }

        // TryParse has already succeeded, so this Parse cannot fail.
        int at_sort = int.Parse(txtat_sort.Text);
        String at_name = PageValidate.InputText(txtat_name.Text, 50);
        DateTime at_cdate = DateTime.Now;
         

        SOLLAZO_AttendanceType_Model model = new SOLLAZO_AttendanceType_Model();
        SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL();
        // The primary key is created here and not left to the database.
        model.at_id = Guid.NewGuid();
        model.at_sort = at_sort;
        model.at_name = at_name;
        model.at_cdate = at_cdate;

        bool result = BLL.Add(model);

        if (!result)
        {
            return 2;
        }

        return 1;
    }
}
