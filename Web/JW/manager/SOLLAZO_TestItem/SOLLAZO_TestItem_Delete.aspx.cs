/*
 * Handles admin-only AJAX requests that delete test items and answers with a JSON object whose
 * "state" is 1 on success or -1 on failure and whose "data" holds a message or count. A single id
 * arrives in deleteKey and a comma-separated id list in deleteList. When both are sent, deleteKey
 * is handled and deleteList is ignored. Each branch writes its JSON and ends the response, while a
 * request with neither parameter writes no JSON.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_Model;

using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before either branch, so the Admin check covers both delete paths.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
            JsonObject obj = new JsonObject();
            try
            {
                // new Guid throws on a malformed key, so a bad id ends in the catch below rather
                // than reaching DeleteItem.
                bool ret = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (ret)
                {
                    obj.Accumulate("state", 1);
                    obj.Accumulate("data", "已删除该项!");
                }
                else
                {
                    obj.Accumulate("state", -1);
                    obj.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                // Any exception, whether from a bad GUID or from inside DeleteItem, gets this
                // message, which asks whether related records exist.
                obj.Accumulate("state", -1);
                obj.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(obj);
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
            JsonObject obj = new JsonObject();
            // Trimmed once here, so a value of only spaces, such as "   ", becomes empty and takes
            // the invalid-parameter branch.
            string items=Request["deleteList"].ToString().Trim();
            if (items.Trim() == string.Empty)
            {
                obj.Accumulate("state", -1);
                obj.Accumulate("data", "抱歉 无效的参数！");
                
            }
            else
            {
                try
                {
                    // Split keeps empty entries, so "a,,b" yields three keys with an empty middle
                    // one, and all are passed to DeleteList unchanged.
                    string[] keys = items.Split(new char[] { ',' });
                    int ret = bll.DeleteList(keys);

                    obj.Accumulate("state", 1);
                    // On success "data" is the number returned by DeleteList, not a message, so
                    // the client receives a number here.
                    obj.Accumulate("data", ret);
                }
                catch (Exception)
                {
                    obj.Accumulate("state", -1);
                    obj.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(obj);
            Response.End();
        }
    }
}
