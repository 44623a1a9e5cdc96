/*
 * Handles delete requests for comment records and answers with a JSON object holding a state of 1
 * or -1 plus a message or a count. A deleteKey parameter removes one record by its Guid, and a
 * deleteList parameter removes many by a comma-separated list of ids. When deleteKey is present,
 * Response.End ends the request, so a deleteList sent in the same request is never handled.
 */
using System;

public partial class JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_Delete : System.Web.UI.Page
{
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Admin, JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["deleteKey"] != null)
        {
            JW_BLL.SOLLAZO_Comment_BLL BLL = new JW_BLL.SOLLAZO_Comment_BLL();
            Jayrock.Json.JsonObject RtnObj = new Jayrock.Json.JsonObject();

            try
            {

                // A malformed deleteKey makes the Guid constructor throw, and the catch below
                // turns that into the same failure reply as a database error.
                bool Success = BLL.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (Success)
                {
                    RtnObj.Accumulate("state", 1);
                    RtnObj.Accumulate("data", "已删除该项!");
                }
                else
                {
                    RtnObj.Accumulate("state", -1);
                    RtnObj.Accumulate("data", "删除操作失败！");
                }

            }
            catch (Exception)
            {
                RtnObj.Accumulate("state", -1);
                RtnObj.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }

            Response.Write(RtnObj);


            Response.End();
            return;
        }

        if (Request["deleteList"] != null)
        {
            JW_BLL.SOLLAZO_Comment_BLL BLL = new JW_BLL.SOLLAZO_Comment_BLL();
            Jayrock.Json.JsonObject RtnObj = new Jayrock.Json.JsonObject();

            // Example: "a, b" splits into "a" and " b"; only the outer string is trimmed, so each
            // piece goes to DeleteList as it stands.
            string IdList = Request["deleteList"].ToString().Trim();


            if (IdList.Trim() == string.Empty)
            {
                RtnObj.Accumulate("state", -1);
                RtnObj.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    string[] IdArr = IdList.Split(',');
                    int rtn = BLL.DeleteList(IdArr);
                    RtnObj.Accumulate("state", 1);
                    // On success the data field carries the number returned by DeleteList rather
                    // than a message.
                    RtnObj.Accumulate("data", rtn);

                }
                catch (Exception)
                {
                    RtnObj.Accumulate("state", -1);
                    RtnObj.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }

            }

            Response.Write(RtnObj);
            Response.End();
        }
    }
}
