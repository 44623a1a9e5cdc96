/*
 * NotLoginBack with SOLLAZO_TeacherBasic_BLL.Admin is the only call made when the page loads. No
 * fields or request values are used.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Common;
using JW_Model;
using JW_BLL;
public partial class JW_manager_SOLLAZO_TestItem : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
      
    }
}
