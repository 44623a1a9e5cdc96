/*
 * Handles delete requests for teacher records and replies with a JSON object whose state is 1 on
 * success or -1 on failure, with a message or result under data. A single deleteKey is tried
 * first. Only when deleteKey is absent is a comma-separated deleteList used, so a request carrying
 * both deletes just the single key.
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

public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin check runs before either delete path reads its parameters.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();
            JsonObject j = new JsonObject();
            try
            {
                // A deleteKey that is not a valid GUID makes the Guid constructor throw, which
                // lands in the catch below and returns the same failure message as a database
                // error.
                bool delResult = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (delResult)
                {
                    j.Accumulate("state", 1);
                    j.Accumulate("data", "已删除该项!");
                }
                else
                {
                    j.Accumulate("state", -1);
                    j.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                j.Accumulate("state", -1);
                j.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }

            // Response.Write and Response.End sit outside the try, so the JSON is written on every
            // path and the rest of the page is not rendered after it.
            Response.Write(j);
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();
            JsonObject j = new JsonObject();

            // Ids are split on commas with no further checks, so "a,,b" passes an empty string
            // among the ids; data then carries whatever int DeleteList returns.
            string idlist = Request["deleteList"].ToString().Trim();
            if (idlist.Trim() == string.Empty)
            {
                j.Accumulate("state", -1);
                j.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    string[] idarr = idlist.Split(',');
                    int ret = bll.DeleteList(idarr);
                    j.Accumulate("state", 1);
                    j.Accumulate("data", ret);
                }
                catch (Exception)
                {
                    j.Accumulate("state", -1);
                    j.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(j);
            Response.End();
        }
    }
}
