/*
 * Serves the page for adding a school year. On first load it fills the sort box with the largest
 * stored sort value plus one. Both buttons run Save, which checks the name length and the sort
 * format, rejects a name already stored, then inserts a record with a new Guid and the current
 * time. Save returns 1 on success, 2 when the insert fails, and 3 when it has already shown its
 * own message, so the handlers react only to 1 and 2.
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
using System.Data.SqlClient;

public partial class JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check with the Admin value runs before any other page work, on every request
        // including postbacks.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            //设置初始排序号
            setMaxSort();
        }
    }

    /// <summary>
    /// 设置排序号
    /// </summary>
    private void setMaxSort()
    { 
        SOLLAZO_SchoolYear_BLL syBll = new SOLLAZO_SchoolYear_BLL();
        // If the largest stored sort is 7, the box shows 8.
        txtsy_sort.Text = (syBll.GetMaxSort() + 1).ToString();
    } 

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //保存
        int ret = Save();
        if (ret == 1)
        {
            //显示添加成功
            setMaxSort(); //设置初始排序号

            // Asks the opening window to reload its list without closing this one, unlike the
            // close button.
            MessageBox.ResponseScript(this, "window.opener.reload('-1');");
        }
        else if (ret == 2)
        {
                //显示错误
            MessageBox.Show(this, ("错误！保存失败"));
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //保存
        int ret = Save();
        if (ret == 1)
        { 
            //关闭并刷新
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('-1');"); 
        }
        else if(ret==2)
        {
            MessageBox.Show(this, ("错误！保存失败")); 
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <returns></returns>
    private int Save()
    {
        if (txtsy_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, ("学年名称最多只能填写50个字符！当前" + txtsy_name.Text.Length + "字符"));
            // Code 3 means the message is already shown, and neither button handler does anything
            // more with it.
            return 3;
        }

        int sortValue = 0;
        if (!int.TryParse(txtsy_sort.Text, out sortValue))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return 3;
        }

        // The name is passed through InputText with a limit of 50 before the duplicate check, so
        // the check and the stored record both use the processed text.
        string _name = PageValidate.InputText(txtsy_name.Text, 50); 

        // This parse cannot throw, because TryParse above accepted the same text.
        int _sort = int.Parse(txtsy_sort.Text);
   

        //保存
        SOLLAZO_SchoolYear_Model model = new SOLLAZO_SchoolYear_Model();
        SOLLAZO_SchoolYear_BLL bll = new SOLLAZO_SchoolYear_BLL();

        //判断是否存在
        if (bll.isExist(SOLLAZO_SchoolYear_DAL.sy_name, SOLLAZO_SchoolYear_DAL.sy_nameParam(), _name))
        {
            MessageBox.Show(this.Page, "添加失败 该学年名称已存在！");
            return 3;
        }

        model.sy_id = Guid.NewGuid();
        model.sy_name = _name;
        model.sy_sort = _sort;
        model.sy_cdate = DateTime.Now; 
        
        bool result = bll.Add(model);
        if (!result)
        {
            return 2;
        }

        return 1;
    }
}
