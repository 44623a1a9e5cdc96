/*
 * Edits one existing test item in a popup window. The first GET loads the record named by the id
 * query value into the text boxes and stores that id in ViewState for the postback. Without an id
 * it writes an error text and ends the response. On submit it checks that sort is an integer and
 * that name and note are at most 50 characters, and rejects a new name that already exists. It
 * then stamps the update time, saves, and on success closes the popup and reloads the opener.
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

public partial class JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // btnSubmit_Click reads the key back from ViewState, so it has to be stored on
                // this first load.
                this.ViewState["key"] = Request["id"].ToString();

                SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
                SOLLAZO_TestItem_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                // A null name or note shows as an empty box, while ti_sort is printed directly
                // with no null check.
                txtti_name.Text = model.ti_name != null ? model.ti_name.ToString() : string.Empty;
                txtti_note.Text = model.ti_note != null ? model.ti_note.ToString() : string.Empty;
                txtti_sort.Text = model.ti_sort.ToString();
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
        int sort = 0;
        // This TryParse check is what keeps the later int.Parse from throwing: input such as "12a"
        // is stopped here with a message.
        if (!int.TryParse(txtti_sort.Text, out sort))
        {
                         MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return;
        }

        // The length is checked on the raw text before InputText, so input over 50 characters is
        // rejected with its count shown instead of being cut down silently.
        if (txtti_name.Text.Length >50)
        {
            MessageBox.Show(this.Page, "测试类型最多只能填写50个字符！当前" + txtti_name.Text.Length + "字符");
            return;
        }

        if (txtti_note.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "备注最多只能填写50个字符！当前" + txtti_note.Text.Length + "字符");
            return;
        }

        int _ti_sort = int.Parse(txtti_sort.Text);
        string _ti_name = PageValidate.InputText(txtti_name.Text, 50);
        string _ti_note = PageValidate.InputText(txtti_note.Text, 50);

        SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
        // The stored record is reloaded and only the edited fields are overwritten, so ti_id and
        // any other fields the form does not show travel to Update unchanged.
        SOLLAZO_TestItem_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

        // The duplicate lookup runs only when the name actually changed. Renaming "A" to "A" skips
        // it, so an item never collides with itself, while "A" to "B" checks whether "B" exists.
        if (model.ti_name != _ti_name && bll.isExist(SOLLAZO_TestItem_DAL.ti_name, SOLLAZO_TestItem_DAL.ti_nameParam(), _ti_name))
        {
            MessageBox.Show(this.Page, "错误 该名称已存在！");
            return;
        }

        model.ti_sort = _ti_sort;
        model.ti_name = _ti_name;
        model.ti_udate = System.DateTime.Now;
        model.ti_note = _ti_note;

        bool result = bll.Update(model);
        if (result)
        {
            // On success the script closes the popup and calls reload on the page that opened it.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
}
