/*
 * Runs the teacher login check first. It then copies a class id into a public field for the
 * markup, and, if a student id was sent, that id and the student's name as well.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_Model;

public partial class JW_teacher_SOLLAZO_Attendance : System.Web.UI.Page
{
    public string c_id = string.Empty;
    public string sb_id = string.Empty;
    public string sb_name = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Teacher);

        if (Request["id"] != null)
        {
            // HtmlEncode turns characters such as < into &lt;, so an id of a<b is stored as
            // a&lt;b.
            c_id = HttpUtility.HtmlEncode(Request["id"].ToString());
        }

        if (Request["sb_id"] != null)
        {
            SOLLAZO_StudentBasic_BLL bll = new SOLLAZO_StudentBasic_BLL();
            sb_id = Request["sb_id"].ToString();
            SOLLAZO_StudentBasic_Model model = bll.GetModel(new Guid(sb_id));
            sb_name = model == null ? string.Empty : model.sb_name;
        }
    }
}
