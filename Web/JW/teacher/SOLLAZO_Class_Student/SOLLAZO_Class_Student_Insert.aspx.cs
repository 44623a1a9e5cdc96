/*
 * Serves a popup that adds students to a class, with an AJAX lookup by student number and a
 * postback that saves the chosen students. A request with key returns JSON holding the matching
 * student's id, number and name, or state -1 when no student matches, and then ends the response.
 * A request with id stores that class id in ViewState. On the later postback, btnSubmit_Click
 * reads it back and passes it to Adds together with the comma-separated student ids from hflist.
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
using JW_Common;
using Jayrock.Json;

public partial class JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_Insert : System.Web.UI.Page
{
    #region HTML控件
    protected Button btnSubmit;
    protected HiddenField hflist;
    protected HtmlForm form1;
    #endregion
   
    /// <summary>
    /// 页面加载时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        // Response.End in both branches stops the request, so the id handling below only runs when
        // key is absent.
        if (Request["key"] != null)  //添加学生页面  学号查询
        {
            string number = Request["key"].ToString();

            SOLLAZO_StudentBasic_BLL bll = new SOLLAZO_StudentBasic_BLL();

            SOLLAZO_StudentBasic_Model model = bll.GetNumberModel(number);

            if (model != null)
            {
                JsonObject res = new JsonObject();

                res.Accumulate("state", 1);
                res.Accumulate("id", model.sb_id);
                res.Accumulate("number", model.sb_number);
                res.Accumulate("name", model.sb_name);

                Response.Write(res);
                Response.End();
            }
            else
            {
                JsonObject res = new JsonObject();

                res.Accumulate("state", -1);
                res.Accumulate("data", "该学籍号不存在对应学生！");

                Response.Write(res);
                Response.End();
            }
        }

        if (Request["id"] != null)
        {
            // ViewState keeps the class id across the postback; if it was never set, the Guid
            // built in btnSubmit_Click throws.
            ViewState["id"] = Request["id"].ToString();
        }

    }
    /// <summary>
    /// 提交数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string list = hflist.Value;
        // An empty or whitespace-only hidden field skips saving and shows no message.
        if (list.Trim() != String.Empty)
        {
            SOLLAZO_Class_Student_BLL bll = new SOLLAZO_Class_Student_BLL();

            // For "a,b" Adds receives two id strings plus the class Guid and reports overall
            // success as a single bool.
            bool res = bll.Adds(list.Split(','), new Guid(ViewState["id"].ToString()));

            if (res)
            {
                // On success the script closes the popup and calls reload on the window that
                // opened it.
                MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
            }
            else
            {
                MessageBox.Show(this, "错误！保存失败"); //保存失败时提示！
            }
        }
    }
}
