/*
 * Deletes class records on an AJAX-style request and replies with a JSON object holding a numeric
 * state and a data value, then ends the response. A deleteKey parameter deletes one record by
 * Guid, and a deleteList parameter deletes several keys in one call. With neither parameter, no
 * JSON is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_Common;
using JW_Model;
using JW_BLL;
using JW_DAL;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_Class_SOLLAZO_Class_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before either branch, so every request passes through NotLoginBack with the Admin
        // value first.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Class_BLL sollazo_Class_bll = new SOLLAZO_Class_BLL();
            JsonObject dataJson = new JsonObject();
            try
            {
                // A deleteKey that is not a valid Guid throws here and is caught below, so it gets
                // the same failure message as any other exception.
                bool isSuccess = sollazo_Class_bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (isSuccess)
                {
                    dataJson.Accumulate("state", 1);
                    dataJson.Accumulate("data", "已删除该项!");
                }
                else
                {
                    dataJson.Accumulate("state", -1);
                    dataJson.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                dataJson.Accumulate("state", -1);
                dataJson.Accumulate("data", "删除操作失败！请先删除该班级学生信息？");
            }

            // Written outside the try, so the thread abort from Response.End is not caught as a
            // failure.
            Response.Write(dataJson);
            Response.End();
        }
        else if (Request["deleteList"] != null) //批量操作
        {
            SOLLAZO_Class_BLL sollazo_Class_bll = new SOLLAZO_Class_BLL();
            JsonObject dataJson = new JsonObject();
            string dataList = Request["deleteList"].ToString().Trim();
            if (dataList.Trim() == string.Empty)
            {
                dataJson.Accumulate("state", -1);
                dataJson.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {

                try
                {
                    // Keys are split only on commas and not trimmed one by one, so "a,,b" passes
                    // an empty middle key to DeleteList. On success, data holds the count from
                    // DeleteList rather than a text message.
                    string[] Keys=dataList.Split(',');
                    int count= sollazo_Class_bll.DeleteList(Keys);
                    dataJson.Accumulate("state", 1);
                    dataJson.Accumulate("data", count );
                   
                }
                catch (Exception) {
                    dataJson.Accumulate("state", -1);
                    dataJson.Accumulate("data", "删除操作失败！请先删除该班级学生信息？"); 
                }
            }

            Response.Write(dataJson);
            Response.End();

        }
    }
}
