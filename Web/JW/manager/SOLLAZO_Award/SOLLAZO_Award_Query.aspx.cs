/*
 * Serves the award query page, whose load does nothing beyond the login check with the Admin and
 * Teacher arguments.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_DBUtility;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_Common;
using System.Data.Common;

public partial class JW_manager_SOLLAZO_Award_SOLLAZO_Award_Query : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
	}
}
