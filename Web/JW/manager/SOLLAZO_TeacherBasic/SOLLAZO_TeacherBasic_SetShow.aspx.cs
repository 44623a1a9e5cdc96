/*
 * Sets a flag on one teacher record for an admin grid and replies with JSON state 1 or -1. It
 * loads the record by id, sets tb_isUse when column names that field, and writes the whole model
 * back with bll.Update.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_DBUtility;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_SetShow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["id"] != null && Request["show"] != null && Request["column"] != null)
        {

            JsonObject j = new JsonObject();

            // Only the exact lowercase text "true" turns the flag on; "True", "1" or anything else
            // sets it false.
            bool show = Request["show"].ToString() == "true";
            string column = Request["column"].ToString();

            SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();
            SOLLAZO_TeacherBasic_Model model = bll.GetModel(new Guid(Request["id"].ToString()));

            // Any other column leaves the model unchanged, yet Update still runs and its result
            // decides the reply.
            if (column == "tb_isUse")
            {
                model.tb_isUse = show;
            }

            bool bRet = bll.Update(model);

            if (bRet)
            {
                j.Accumulate("state", 1);
                j.Accumulate("data", "已保存设置！");
            }
            else
            {
                j.Accumulate("state", -1);
                j.Accumulate("data", "保存设置失败！");
            }

            Response.Write(j);
            Response.End();
        }
    }
}
