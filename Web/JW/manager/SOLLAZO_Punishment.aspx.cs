/*
 * Calls NotLoginBack, then takes c_id from the request's id and, when sb_id is present, looks up
 * the student so sb_name can be shown. The fields default to empty strings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Common;
using JW_BLL;
using JW_Model;
public partial class JW_manager_SOLLAZO_Punishment : System.Web.UI.Page
{
    public string c_id = string.Empty;
    public string sb_id = string.Empty;
    public string sb_name = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        //取得班级ID
        if (Request["id"] != null)
        {
            c_id = Request["id"].ToString();
        }

        //取得学生ID
        if (Request["sb_id"] != null)
        {


            SOLLAZO_StudentBasic_BLL bll = new SOLLAZO_StudentBasic_BLL();
            sb_id = Request["sb_id"].ToString();
            // sb_id is stored before the lookup, so it holds the raw value even when no model is
            // found. A non-GUID value throws FormatException at this constructor.
            SOLLAZO_StudentBasic_Model model = bll.GetModel(new Guid(sb_id));
            sb_name = model == null ? string.Empty : model.sb_name;
        }
    }

}
