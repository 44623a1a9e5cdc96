/*
 * Edits one school year. On first load it stores the id from the request in ViewState and fills
 * the name and sort boxes from the stored record; with no id it writes a plain error text and
 * ends. Submit repeats the length and number checks used when adding, reloads the record by the
 * stored key, and refuses a new name that another record already uses. It then updates only the
 * name and sort, and closes the window and refreshes the opener on success.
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

public partial class JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // Kept in ViewState because the id is read from the request only on first load,
                // and the submit handler reloads the record with it.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_SchoolYear_BLL bll = new SOLLAZO_SchoolYear_BLL();
                SOLLAZO_SchoolYear_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

      txtsy_name.Text =model.sy_name.ToString();
      txtsy_sort.Text =model.sy_sort.ToString();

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
        if (txtsy_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, ("学年名称最多只能填写50个字符！当前" + txtsy_name.Text.Length + "字符"));
            return ;
        }

        int sortValue = 0;
        if (!int.TryParse(txtsy_sort.Text, out sortValue))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return ;
        }
        string _name = PageValidate.InputText(txtsy_name.Text, 50); 

        int _sort = int.Parse(txtsy_sort.Text);

        SOLLAZO_SchoolYear_BLL bll = new SOLLAZO_SchoolYear_BLL();
        SOLLAZO_SchoolYear_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

        //判断是否存在
        if (_name!=model.sy_name &&  bll.isExist(SOLLAZO_SchoolYear_DAL.sy_name, SOLLAZO_SchoolYear_DAL.sy_nameParam(), _name))
        {
            MessageBox.Show(this.Page, "添加失败 该学年名称已存在！");
            return ;
        }

        model.sy_name = _name;
        // The id and creation time keep the values loaded from the record.
        model.sy_sort = _sort; 
        
        bool result = bll.Update(model);
        if (result)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('-1');");
        }
        else
        {
            MessageBox.Show(this, ("错误！保存失败"));
        }
    }
}
