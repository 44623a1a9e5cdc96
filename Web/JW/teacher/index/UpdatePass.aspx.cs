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
    
    
    #line 1 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class JW_teacher_index_UpdatePass : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        #line 16 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        
        #line 17 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvdf_name;
        
        #line 22 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.TextBox txtPass;
        
        #line 23 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        #line 28 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.TextBox txtNewPass;
        
        #line 29 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        
        #line 34 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.TextBox txtNewPass2;
        
        #line 35 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        
        #line 43 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        
        #line 15 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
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
        
        #line 10 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected void Page_Load(object sender, System.EventArgs e) {
#line default
#line hidden
            
            #line 12 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
             

            JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);
            
            #line default
            #line hidden
        }
        
        #line 46 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
        protected void btnSubmit_Click(object sender, System.EventArgs e) {
#line default
#line hidden
            
            #line 48 "D:\brarelin\JW\JW\teacher\index\UpdatePass.aspx"
             
            string username = txtUserName.Text.Trim();
            string oldPass = txtPass.Text.Trim();
            string newPass = txtNewPass.Text.Trim();
            string newPass2 = txtNewPass2.Text.Trim();


            JW_BLL.SOLLAZO_TeacherBasic_BLL bll = new JW_BLL.SOLLAZO_TeacherBasic_BLL();
            JW_Model.SOLLAZO_TeacherBasic_Model model = bll.Login(username, oldPass);

            if (model == null)
            {
                MessageBox.Show(this.Page, "用户名和密码错误！");
                return;
            }

            if (newPass.Length < 5)
            {
                MessageBox.Show(this.Page, "密码最少5位!");
                return;
            }
            if (newPass != newPass2)
            {
                MessageBox.Show(this.Page, "两次新密码输入不一致！");
                return;
            }
            model.tb_pass = JW_Common.EncryptString.Encrypt(newPass, JW_Common.EncryptString.passKey);
            bool flag = bll.Update(model);
            if (flag)
            {
                MessageBox.Show(this.Page, "密码修改成功！");
            }
            
            #line default
            #line hidden
        }
    }
}
