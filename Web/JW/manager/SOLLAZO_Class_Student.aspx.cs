/*
 * Calls NotLoginBack on load, then stores the request's id in c_id. When no id is supplied, c_id
 * stays an empty string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Common;
using JW_Model;
using JW_BLL;
public partial class JW_manager_SOLLAZO_Class_Student : System.Web.UI.Page
{
    public string c_id = string.Empty;


    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        //取得班级ID
        if (Request["id"] != null)
        {
            c_id = Request["id"].ToString();
        }
    }
}
