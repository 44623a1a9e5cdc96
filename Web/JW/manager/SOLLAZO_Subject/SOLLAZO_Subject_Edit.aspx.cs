/*
 * Edits one existing subject record. The first GET loads the record named by the id parameter into
 * the name, sort and note boxes and keeps the id in ViewState. The submit postback validates the
 * boxes, reads the record again by that stored id, applies the new values and saves them through
 * SOLLAZO_Subject_BLL.Update. Without an id the page writes an error text and stops.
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

public partial class JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_Edit : System.Web.UI.Page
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
             
             
            if (Request["id"] != null)
            {
                // ViewState carries the key across the postback, because btnSubmit_Click reads it
                // from there rather than from the query string.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();
                SOLLAZO_Subject_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

            

                  this.txts_name.Text=model.s_name;
                  this.txts_sort.Text=model.s_sort.ToString();
                 
                 
                
                  this.txts_note.Text=model.s_note;
                                    
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }

        
    }
    /// <summary>
    /// 提交保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Validation stops at the first failure and shows one message: the name and note allow at
        // most 50 characters, and the sort must be an integer.
        if (this.txts_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "科目名称最多只能填写50个字符！当前" + this.txts_name.Text.Length + "字符");
            return;
        }


        int s_sort = 0;
        if (!int.TryParse(this.txts_sort.Text, out s_sort))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return;
        }


        if (this.txts_note.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "备注最多只能填写50个字符！当前" + this.txts_note.Text.Length + "字符");
            return;
        }




         string  changed_s_name=PageValidate.InputText(this.txts_name.Text, 50);
        // TryParse above has already succeeded on the same text, so this Parse yields the same
        // value and does not throw.
        int  changed_s_sort=int.Parse(this.txts_sort.Text);
        // s_cdate is overwritten with the current time on every save, so it holds the time of the
        // latest edit.
        DateTime  changed_s_cdate= DateTime.Now;
        string  changed_s_note= PageValidate.InputText(this.txts_note.Text, 50);


        SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();

        SOLLAZO_Subject_Model  model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

        // The uniqueness check runs only when the name changed, so saving a record under its own
        // name does not match itself as a duplicate.
        if (changed_s_name != model.s_name && bll.isExist( SOLLAZO_Subject_DAL.s_name, SOLLAZO_Subject_DAL.s_nameParam(), changed_s_name))
        {
            MessageBox.Show(this.Page, "科目名称已存在请重新填写！");
            return;
        }

        model.s_name = changed_s_name;
        model.s_sort = changed_s_sort;
        model.s_cdate = changed_s_cdate;
        model.s_note = changed_s_note;


        bool  result = bll.Update(model);
        if (result)
	    {
		    // On success the script closes this window and calls reload on the opening window so
		    // its list reflects the change.
		    MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
	    }
         else
	    {
		    MessageBox.Show(this, "错误！保存失败");
	    }
    }
}
