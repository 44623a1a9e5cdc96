/*
 * Serves delete requests for subject records and answers with a JSON object whose state is 1 on
 * success or -1 on failure, and whose data holds a message or a count. A deleteKey parameter
 * removes one record by its Guid through SOLLAZO_Subject_BLL.DeleteItem. A deleteList parameter
 * passes comma-separated keys to DeleteList. If both are sent, only deleteKey is handled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_Common;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_Delete : System.Web.UI.Page
{
    /// <summary>
    /// 页面初始化代码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before either branch, so every request passes SOLLAZO_TeacherBasic_BLL.NotLoginBack
        // with the Admin value first.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        //确认删除处理
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();
            JsonObject jb = new JsonObject();

            try
            {
                // A key that is not a valid Guid makes the Guid constructor throw; that lands in
                // the catch below and reports the same text as a database failure.
                bool result = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (result)
                {
                    jb.Accumulate("state", 1);
                    jb.Accumulate("data", "已删除该项!");
                    
                }
                else
                {
                    jb.Accumulate("state", -1);
                    jb.Accumulate("data", "删除操作失败！");
                }

            }
            catch (Exception)
            {

                jb.Accumulate("state", -1);
                jb.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }

            Response.Write(jb);
            // Ending the response keeps the page markup from being written after the JSON.
            Response.End();


             
        }
        else if (Request["deleteList"] != null)
        {
            SOLLAZO_Subject_BLL bll = new SOLLAZO_Subject_BLL();
            JsonObject jb = new JsonObject();
            string deleteKeyList = Request["deleteList"].ToString().Trim();
            if (deleteKeyList.Trim() == string.Empty)
            {
                jb.Accumulate("state", -1);
                jb.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // The list is split on commas only, so "k1,k2" gives two string keys; the
                    // integer DeleteList returns is sent back as data.
                    string[] deletekeys = deleteKeyList.Split(',');
                    int result = bll.DeleteList(deletekeys);
                    jb.Accumulate("state", 1);
                    jb.Accumulate("data", result);
                }
                catch (Exception)
                {
                    jb.Accumulate("state", -1);
                    jb.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }

            Response.Write(jb);
            Response.End();
            
        }
    }
     
    
}
