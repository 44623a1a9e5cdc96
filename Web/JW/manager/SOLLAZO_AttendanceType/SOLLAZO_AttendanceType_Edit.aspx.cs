/*
 * Edits one attendance-type record in a popup window. On the first request it loads the record
 * named by the "id" query value and keeps that key in ViewState. The submit handler reads the key
 * back, fetches the record again, overwrites its sort, name and at_cdate fields, and saves it. On
 * success, a script closes the popup and reloads the opener.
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

public partial class JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // ViewState carries the key across the postback, so btnSubmit_Click relies on this
                // having run on the first request.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL();
                // An "id" that is not a GUID throws here.
                SOLLAZO_AttendanceType_Model model = BLL.GetModel(new Guid(this.ViewState["key"].ToString()));

                txtat_sort.Text =  model.at_sort.ToString();
                // A null name is shown as an empty box.
                txtat_name.Text =  model.at_name==null ? string.Empty : model.at_name.ToString();
                 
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
        int tempsortvalue = 0;
        //检查是否有效
        if (! int.TryParse(txtat_sort.Text,out tempsortvalue))
        {
            MessageBox.Show(this.Page,"错误！排序无效的数值格式！");
            return ;
        }

        //检查字符长度
        if (txtat_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "考勤类型最多只能填写50个字符！当前" + txtat_name.Text.Length + "字符");
            return;
        }

        // TryParse has already succeeded, so this Parse cannot fail.
        int at_sort = int.Parse(txtat_sort.Text);
        String at_name =  PageValidate.InputText(txtat_name.Text, 50);
             
        SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL();

        SOLLAZO_AttendanceType_Model model = BLL.GetModel(new Guid(this.ViewState["key"].ToString()));
         
        model.at_sort = at_sort;
        model.at_name = at_name;
        
        // at_cdate is overwritten with the time of each edit, so it does not keep the first save
        // time.
        model.at_cdate = System.DateTime.Now;
       
        bool result = BLL.Update(model);

        if (result)
        {
             
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");

        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
}
