/*
 * Saves selected students into a class over AJAX on the first GET, and otherwise exposes the class
 * id to the page markup. When setList is present, its comma-separated ids and the classID Guid go
 * to Adds, and a JSON state and data reply ends the response. Nothing here runs on postbacks.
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
using JW_DBUtility;
using JW_Common;
using JW_DAL;

public partial class JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_Select : System.Web.UI.Page
{
    /// <summary>
    /// Public, so the page markup can emit it; it stays empty when no id is passed.
    /// </summary>
    public string id = string.Empty;

    /// <summary>
    /// 页面加载时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            if (Request["setList"] != null)
            {   
                JsonObject resObj = new JsonObject();

                string setList =Request["setList"].ToString();
                // classID must come with setList: a missing value throws at ToString and a
                // malformed one throws at the Guid parse, and neither is caught here.
                string classID=Request["classID"].ToString();

                SOLLAZO_Class_Student_BLL bll = new SOLLAZO_Class_Student_BLL();

                bool res = bll.Adds(setList.Split(','), new Guid(classID));

                if (res)
                {
                    resObj.Accumulate("state", 1);
                    resObj.Accumulate("data", "保存成功！");
                }
                else
                {
                    resObj.Accumulate("state", -1);
                    resObj.Accumulate("data", "错误 保存失败了！");
                }

                Response.Write(resObj);
                Response.End();
            }

            if (Request["id"] != null)
            {
                id = Request["id"].ToString();
            }

        }
    }
}
