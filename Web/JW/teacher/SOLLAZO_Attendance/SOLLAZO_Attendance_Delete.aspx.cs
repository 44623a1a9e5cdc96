/*
 * Serves delete requests as a JSON endpoint: after the NotLoginBack call, a request with deleteKey
 * removes one attendance record by its Guid, and a request with deleteList removes several
 * comma-separated ids through the BLL. Each branch writes an object with state (1 ok, -1 failed)
 * and data (a message or, for batches, the deleted count), then ends the response so nothing else
 * is rendered.
 */
using System;
using Jayrock.Json;
using JW_BLL;

public partial class JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_Delete : System.Web.UI.Page
{
    #region 删除操作
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        #region 删除操作
        // deleteKey is checked first, so a request carrying both keys only runs the single delete
        // and never reaches the batch branch.
        if (Request["deleteKey"] != null)
        {
            //删除
            SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
            JsonObject json = new JsonObject();
            try
            {
                // The Guid parse sits inside the try, so a malformed key also lands in the catch
                // and gets the same failure message as a blocked delete.
                bool success = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (success)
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
                //关联
                json.Accumulate("state", -1);
                json.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(json);
            Response.End();
            return;
        }
        #endregion
        #region 批量删除
        if (Request["deleteList"]!=null)
        {
            SOLLAZO_Attendance_BLL bll = new SOLLAZO_Attendance_BLL();
            JsonObject json = new JsonObject();
            string arrId = Request["deleteList"].ToString().Trim();
            // An empty or all-blank list is rejected here and never reaches the BLL.
            if (arrId.Trim() == string.Empty)
            {
                //尝试删除为空的数据
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    string[] ids = arrId.Split(',');
                    // The ids go to DeleteList as raw strings, and data carries whatever count it
                    // returns.
                    int count = bll.DeleteList(ids);
                    json.Accumulate("state", 1);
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
        #endregion
    }
    #endregion
}
