/*
 * Handles deletion requests for class-subject records and answers with a JSON object that holds a
 * state of 1 or -1 and a data field. A single GUID in deleteKey goes to DeleteItem. A
 * comma-separated deleteList goes to DeleteList, and on success the count it returns becomes the
 * data. When both parameters are sent, deleteKey wins, and each branch ends the response after
 * writing.
 */
using System;
using System.Web;
using System.Web.SessionState;

using JW_Common;
using JW_BLL;
using Jayrock.Json;

public class JW_teacher_SOLLAZO_Class_Subject_SOLLAZO_Class_Subject_Delete

 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before either parameter is read, so no deletion is attempted until this call with
        // the Admin and Teacher values has passed.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);

        if (Request["deleteKey"] != null)
        {
            JW_BLL.SOLLAZO_Class_Subject_BLL bll = new JW_BLL.SOLLAZO_Class_Subject_BLL();
            JsonObject json = new JsonObject();
            try
            {
                bool isok = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (isok)
                {
                    json.Accumulate("state", 1);
                    json.Accumulate("data", "已删除该项!");
                }
                else
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(json);
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            JW_BLL.SOLLAZO_Class_Subject_BLL bll = new JW_BLL.SOLLAZO_Class_Subject_BLL();
            JsonObject json = new JsonObject();
            string deleteKey = Request["deleteList"].ToString().Trim();
            if (deleteKey.Trim() == string.Empty)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Split keeps every piece as it is, so "a,b" gives two keys and "a,,b" gives
                    // three, one of them empty.
                    string[] strArray = deleteKey.Split(',');
                    int result = bll.DeleteList(strArray);
                json.Accumulate("state", 1);
                json.Accumulate("data", result);
                }
                catch (Exception)
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            // Shared by the blank-list error and both try outcomes, so the client gets the same
            // JSON shape either way and no page markup follows.
            Response.Write(json);
            Response.End();
        }
    }
}
