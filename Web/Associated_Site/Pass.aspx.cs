/*
 * Writes four newly generated GUIDs, each wrapped in braces, on every page load; each button shows
 * the text-box input beside the output of EncryptString.Encrypt, with btnSubmit using defaultKey
 * and Button1 using passKey.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Common;

public partial class Pass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        for (int i = 0; i < 4; i++)
        {
            Response.Write("{" + Guid.NewGuid() + "}"); Response.Write("<br/>");
        }

        Response.Write(EncryptString.Decrypt("a74384b503d6d160",EncryptString.passKey));

    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        labText.Text = string.Format("{0} 加密码 = {1} <Br/>", txtPass.Text, EncryptString.Encrypt(txtPass.Text,EncryptString.defaultKey));
    }
    /// <summary>
    /// Same as btnSubmit_Click except that passKey is passed in place of defaultKey.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        labText.Text = string.Format("{0} 加密码 = {1} <Br/>", txtPass.Text, EncryptString.Encrypt(txtPass.Text, EncryptString.passKey));
    }
}
