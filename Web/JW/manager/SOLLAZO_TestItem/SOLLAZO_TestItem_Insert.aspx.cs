/*
 * Creates new test items from a popup form. The first load fills the sort box with one more than
 * the current maximum sort. Both buttons call Save, which returns 1 when saved, 2 when Add reports
 * failure, and 3 when validation stopped it after showing its own message. Because of that, the
 * callers act only on 1 and 2. Submit keeps the popup open and proposes the next sort, Close shuts
 * it, and both reload the opener with 'last'.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using JW_BLL;
using JW_Model;
using JW_DAL;
using JW_DBUtility;
using JW_Common;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            SetMaxSort();
        }
    }

    public void SetMaxSort()
    {
        SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
        // For a current maximum sort of 7, the box shows 8.
        txtti_sort.Text = (bll.GetMaxSort() + 1).ToString();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int ret= Save();
        if (ret == 1)
        {
            // Recomputed after a save, so the next entry in the still-open popup starts from the
            // updated maximum.
            SetMaxSort();
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (ret == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        int ret = Save();
        if (ret == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (ret == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }     
    }

    private int Save()
    {
        int sort = 0;
        if (!int.TryParse(txtti_sort.Text, out sort))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            // Returning 3 means a message is already shown, and neither button handler reacts to
            // this code.
            return 3;
        }

        if (txtti_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "测试类型最多只能填写50个字符！当前" + txtti_name.Text.Length + "字符");
            return 3;
        }

        if (txtti_note.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "备注最多只能填写50个字符！当前" + txtti_note.Text.Length + "字符");
            return 3;
        }

        int _ti_sort = int.Parse(txtti_sort.Text);
        string _ti_name = PageValidate.InputText(txtti_name.Text, 50);
        string _ti_note = PageValidate.InputText(txtti_note.Text, 50);

        SOLLAZO_TestItem_Model model = new SOLLAZO_TestItem_Model();
        SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();

        // Unlike the edit page, any existing row with this name blocks the insert, because the new
        // item has no stored name to compare against.
        if (bll.isExist(SOLLAZO_TestItem_DAL.ti_name, SOLLAZO_TestItem_DAL.ti_nameParam(),_ti_name))
        {
            MessageBox.Show(this.Page, "错误 该名称已存在！");
            return 3;
        }

        // The GUID key is created here, and ti_index is not set on the model.
        model.ti_id = Guid.NewGuid();
        model.ti_sort = _ti_sort;
        model.ti_name = _ti_name;
        model.ti_udate = System.DateTime.Now;
        model.ti_note = _ti_note;

        bool result = bll.Add(model);
        if (!result)
        {
            return 2;
        }
        return 1;
    }
}
