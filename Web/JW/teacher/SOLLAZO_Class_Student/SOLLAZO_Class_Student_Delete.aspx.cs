/*
 * Handles delete requests for class-student links and answers each one with a JSON object that
 * holds a state of 1 or -1 and a data field. A single key in deleteKey is parsed as a Guid and
 * passed to DeleteItem. A comma-separated deleteList goes to DeleteList, and the count it returns
 * is sent back as data. NotLoginBack with Admin and Teacher runs first on every request, and both
 * branches end the response after writing the JSON.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_Model;
using Jayrock.Json;

public partial class JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_Delete : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);

        // With neither deleteKey nor deleteList present, no JSON is written and the page goes on
        // to render normally.
        if (Request["deleteKey"] != null) //处理单项删除
        {
            SOLLAZO_Class_Student_BLL bll = new SOLLAZO_Class_Student_BLL();
            JsonObject resObj = new JsonObject();

            try
            {
                // A deleteKey that is not a valid Guid makes the constructor throw; the catch
                // below then reports it as a failed delete.
                bool res = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (res)
                {
                    resObj.Accumulate("state", 1);
                    resObj.Accumulate("data", "已删除该项!");
                }
                else
                {
                    resObj.Accumulate("state", -1);
                    resObj.Accumulate("data", "删除操作失败！");
                }
            }
            catch (System.Exception ex)
            {
                resObj.Accumulate("state", -1);
                resObj.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }

            Response.Write(resObj);
            Response.End();

        }
        else if (Request["deleteList"] != null)  //批量删除  
        {SOLLAZO_Class_Student_BLL bll = new SOLLAZO_Class_Student_BLL();
JsonObject resObj = new JsonObject();

string checkID = Request["deleteList"].ToString().Trim();
// Whitespace-only input is rejected here, so DeleteList is only called with a non-blank string.
if (checkID.Trim() == string.Empty)
{
    resObj.Accumulate("state", -1);
    resObj.Accumulate("data", "抱歉 无效的参数！");  //如果没有选中项，则显示不能删除
}
else
{
try
{
    string[] array = checkID.Split(',');
    // For "a,b,c" the array holds three strings; on success data carries the integer DeleteList
    // returns instead of a message.
    int result = bll.DeleteList(array);
    resObj.Accumulate("state", 1);
    resObj.Accumulate("data", result);  //提示删除的项数
}
catch (System.Exception ex)
{
    resObj.Accumulate("state", -1);
    resObj.Accumulate("data", "删除操作失败！是否存在关联信息！");
}       
}
 
         // This runs for both the rejected and the attempted case; Response.End stops the page so
         // nothing renders after the JSON.
         Response.Write(resObj);
           Response.End();  

        }




    }
}
