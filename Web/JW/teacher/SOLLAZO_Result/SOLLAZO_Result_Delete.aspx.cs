/*
 * Answers delete requests with a JSON object whose "state" is 1 on success or -1 on failure and
 * whose "data" is a message or a count. A single Guid in deleteKey goes to DeleteItem. A
 * comma-separated deleteList goes to DeleteList, and the number it returns is sent back. Each
 * branch writes the JSON and ends the response, so at most one branch runs per request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_BLL;
using Jayrock.Json;

public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Delete : System.Web.UI.Page
{
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        #region 单项删除
        // deleteKey is checked first; when it is present the response is ended, so a deleteList
        // sent alongside it is never read.
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();//成绩信息
            JsonObject jo = new JsonObject();
            try
            {
                // A deleteKey that is not a valid Guid makes the constructor throw, so it lands in
                // the catch and is reported with state -1, like a failed delete.
                bool isok = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (isok)
                {
                    jo.Accumulate("state", 1);
                    jo.Accumulate("data", "已删除该项!");
                }
                else
                {
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            // Response.End stops the page here, so only the JSON text reaches the client.
            Response.Write(jo);
            Response.End();


            return;
        }
        #endregion
        #region 多项删除
        if (Request["deleteList"] != null)
        {

            SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();
            JsonObject jo = new JsonObject();
            string items = Request["deleteList"].ToString().Trim();
            // A blank or whitespace-only list is rejected before the BLL is called.
            if (items.Trim() == string.Empty) { jo.Accumulate("state", -1); jo.Accumulate("data", "抱歉 无效的参数！"); }
            else
            {
                try
                {
                    // Split keeps empty entries, so "a,,b" yields three items, one of them empty,
                    // and all three are passed as they are to DeleteList.
                    string[] itemarr = items.Split(',');
                    int count = bll.DeleteList(itemarr);
                    jo.Accumulate("state", 1);
                    // On success "data" carries the count returned by DeleteList, not a message.
                    jo.Accumulate("data", count);
                }
                catch (Exception)
                {
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(jo);
            Response.End();

            return;
        }
        #endregion
    }
}
