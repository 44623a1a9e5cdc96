/*
 * Checks the admin login, then copies the optional id request value into the public id field; id
 * stays an empty string when the value is absent.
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
using JW_DBUtility;
using JW_DAL;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_DataGrid : System.Web.UI.Page
{
    public string id = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["id"] != null)
        {
            this.id = Request["id"].ToString();
        }
    }
}
