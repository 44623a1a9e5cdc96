/*
 * Deletes teacher-class records and answers with JSON {state, data}, where state is 1 for success
 * and -1 for failure. A single deleteKey GUID is handled first. Otherwise a comma-separated
 * deleteList is handled. With neither parameter, nothing is written and the page renders normally.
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
using JW_DBUtility;
using JW_DAL;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_Delete : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
		if(Request["deleteKey"]!=null)
        {
			SOLLAZO_TeacherClass_BLL bll = new SOLLAZO_TeacherClass_BLL();
            JsonObject jo = new JsonObject();
            try
            {
                // A malformed deleteKey makes new Guid throw; the catch reports that as the same
                // failure as a delete error.
                bool result = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));

                if (result)
                {
                    //返回1表示成功！
                    jo.Accumulate("state", 1);
                    jo.Accumulate("data", "已删除该项!");
                }
                else
                {
                    //返回-1表示失败！
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                //返回-1表示失败！
                jo.Accumulate("state", -1);
                // Every exception lands here with one message, whether the key was malformed or
                // the delete itself failed.
                jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(jo);
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            SOLLAZO_TeacherClass_BLL bll = new SOLLAZO_TeacherClass_BLL();
            JsonObject jo = new JsonObject();

            string deleteList = Request["deleteList"].ToString().Trim();
            if (deleteList.Trim() == string.Empty)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Each entry is trimmed and rewritten in standard GUID text. One malformed or
                    // empty entry, as from a trailing comma in "a,b,", throws before DeleteList
                    // runs, so nothing in the batch is deleted.
                    string[] ids = deleteList.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        ids[i] = new Guid(ids[i].Trim()).ToString();
                    }
                    int count = bll.DeleteList(ids);

                    //返回1表示成功！
                    jo.Accumulate("state", 1);
                    // On success data holds the count returned by DeleteList rather than a
                    // message.
                    jo.Accumulate("data", count);
                }
                catch (Exception)
                {
                    //返回-1表示失败！
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            
            }
            Response.Write(jo);
            Response.End();
        }
	}
}
