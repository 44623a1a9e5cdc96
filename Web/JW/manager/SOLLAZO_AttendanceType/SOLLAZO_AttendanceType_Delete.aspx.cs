/*
 * Answers admin AJAX delete requests for attendance-type records with a JSON body whose "state" is
 * 1 on success or -1 on failure, and whose "data" holds a message or a count. A single key sent as
 * "deleteKey" goes to DeleteItem. A comma-separated list sent as "deleteList" goes to DeleteList.
 * Each branch writes its JSON and ends the response, so if both parameters are sent, only the
 * single delete runs. A request with neither parameter gets no JSON from this code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
//---自定义 加载
using Jayrock.Json;

using JW_DBUtility;
using JW_DAL;
using JW_BLL;
using JW_Model;

public partial class JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL(); 
            JsonObject json = new JsonObject();

            // A key that is not a GUID makes the Guid constructor throw, so it lands in the catch
            // and gets the same related-records message as a database failure.
            try
            {
                //【删除指定项】
                bool deleted = BLL.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (deleted)
                {
                    //成功 
                    json.Accumulate("state", 1);
                    json.Accumulate("data", "已删除该项!");
                }
                else
                { 
                    // A false return without an exception gets the shorter failure message.
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                //失败 
                json.Accumulate("state", -1);
                json.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }

            // Ending the response here keeps the deleteList branch and the page markup out of the
            // reply.
            Response.Write(json);
            Response.End();
            return;
        }

        if (Request["deleteList"] != null)
        {
            //【删除所有】：此语句根据传来的主键，批量删除相应的记录 
            SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL();
            JsonObject json = new JsonObject();

            String strList = Request["deleteList"].ToString().Trim();
            // A list that is blank after trimming is rejected before the BLL is called.
            if (strList.Trim() == string.Empty)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Only the whole string was trimmed, so the entries are not: "k1, k2" passes
                    // "k1" and " k2".
                    String[] strKey = strList.Split(',');
                    int count = BLL.DeleteList(strKey);
                    json.Accumulate("state", 1);
                    // On success, data carries the count from DeleteList instead of a message.
                    json.Accumulate("data", count);
                }
                catch (Exception)
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(json);
            Response.End();
            return;
        }
     }
}
