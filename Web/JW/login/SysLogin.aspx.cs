/*
 * Logs a user in and redirects by role: a valid login stores the user's id in an encrypted cookie
 * under the admin or teacher name, then sends the user to that role's index page.
 */
using System;
using System.Web.UI;
using JW_BLL;
using JW_Common;
using JW_Model;

public partial class JW_login_SysLogin : System.Web.UI.Page
{
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_Model model = new SOLLAZO_TeacherBasic_BLL().Login(txtUser.Text.Trim(), txtPass.Text.Trim());
        if (model == null)
        {
            MessageBox.Show(this, "用户名或密码错误！");
            return;
        }
        if (model.tb_isAdmin)
        {
            CookieEncrypt.SetEncryptedCookieValue(SOLLAZO_TeacherBasic_BLL.Admin, model.tb_id.ToString());
            // Redirect ends the response, so the cookie has to be added before it.
            Response.Redirect("~/JW/manager/index.aspx");
        }
        else
        {
            CookieEncrypt.SetEncryptedCookieValue(SOLLAZO_TeacherBasic_BLL.Teacher, model.tb_id.ToString());
            Response.Redirect("~/JW/teacher/index/index.aspx");
        }
    }
}
