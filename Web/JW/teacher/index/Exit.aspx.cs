/*
 * Runs one business-layer call when the page loads: the static Teacher member of
 * SOLLAZO_TeacherBasic_BLL is passed to its static Exit method. The page has no controls or click
 * handlers of its own.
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
    public class JW_teacher_index_Exit : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile, so the cast throws if the context holds a
        /// profile of another type.
        /// </summary>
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
            
             

            // There is no IsPostBack check, so this call runs on every request to the page.
            JW_BLL.SOLLAZO_TeacherBasic_BLL.Exit(JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);

        }
    }
}
