/*
 * Lets a teacher change a password. Page_Load first passes the shared Teacher member to
 * NotLoginBack. On submit, btnSubmit_Click checks the typed username and old password through
 * Login, validates the new password, and stores its encrypted form through Update. Each failed
 * check shows a message box and returns before anything is saved.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP {
using JW_Common;
using System.Data.SqlClient;
using JW_BLL;
using JW_Model;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class JW_teacher_index_UpdatePass : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvdf_name;
        
        protected global::System.Web.UI.WebControls.TextBox txtPass;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        protected global::System.Web.UI.WebControls.TextBox txtNewPass;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        
        protected global::System.Web.UI.WebControls.TextBox txtNewPass2;
        
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            
             

            // Runs on every request, including the postback that triggers btnSubmit_Click, and
            // runs before that handler.
            JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);
            
        }
        
        protected void btnSubmit_Click(object sender, System.EventArgs e) {
            
             
            // All four inputs are trimmed, so leading or trailing spaces are never part of a
            // checked or stored password.
            string username = txtUserName.Text.Trim();
            string oldPass = txtPass.Text.Trim();
            string newPass = txtNewPass.Text.Trim();
            string newPass2 = txtNewPass2.Text.Trim();


            JW_BLL.SOLLAZO_TeacherBasic_BLL bll = new JW_BLL.SOLLAZO_TeacherBasic_BLL();
            // Calling Login with the typed pair acts as the old-password check, and a null model
            // means the pair did not match. The same model instance is later changed and passed to
            // Update.
            JW_Model.SOLLAZO_TeacherBasic_Model model = bll.Login(username, oldPass);

            if (model == null)
            {
                MessageBox.Show(this.Page, "用户名和密码错误！");
                return;
            }

            // Length is counted after trimming, so "abcd" (4 characters) is rejected and "abcde"
            // (5) passes.
            if (newPass.Length < 5)
            {
                MessageBox.Show(this.Page, "密码最少5位!");
                return;
            }
            // This runs after the length check, so a short password reports its length first even
            // when the two entries differ.
            if (newPass != newPass2)
            {
                MessageBox.Show(this.Page, "两次新密码输入不一致！");
                return;
            }
            // Only tb_pass is replaced, with the new password encrypted under the shared passKey.
            // Every other field keeps the value Login returned.
            model.tb_pass = JW_Common.EncryptString.Encrypt(newPass, JW_Common.EncryptString.passKey);
            bool isok = bll.Update(model);
            // Success is the only outcome of Update that shows a message here.
            if (isok)
            {
                MessageBox.Show(this.Page, "密码修改成功！");
            }
            
        }
    }
}
