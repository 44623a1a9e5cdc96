/*
 * Serves delete requests for award records and answers with a JSON object whose state is 1 on
 * success or -1 on failure and whose data holds a message or a count. A deleteKey parameter
 * removes one record by Guid, and a deleteList parameter removes several comma-separated ids. When
 * both are sent only deleteKey is handled. With neither, the page writes nothing of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_DBUtility;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_Common;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_Award_SOLLAZO_Award_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Award_BLL bll = new SOLLAZO_Award_BLL();
            JsonObject _rv = new JsonObject();
            try
            {
                // A malformed Guid throws here inside the try, so it is reported the same way as a
                // failed delete.
                bool deleted = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (deleted)
                {
                    _rv.Accumulate("state", 1);
                    _rv.Accumulate("data", "已删除该项!");
                }
                else
                {
                    _rv.Accumulate("state", -1);
                    _rv.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                // Any exception, such as a bad key or a failing delete, gets the message asking
                // whether related records exist.
                _rv.Accumulate("state", -1);
                _rv.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(_rv);
            // Ending the response keeps page markup out of the JSON body.
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            SOLLAZO_Award_BLL bll = new SOLLAZO_Award_BLL();
            JsonObject _rv = new JsonObject();
            string _deleteList = Request["deleteList"].ToString().Trim();
            // A list made only of spaces is refused before any database call.
            if (_deleteList.Trim() == string.Empty)
            {
                _rv.Accumulate("state", -1);
                _rv.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // The pieces are passed to DeleteList exactly as split, without trimming, and
                    // its returned count becomes the data field.
                    string[] ids = _deleteList.Split(',');
                    int count = bll.DeleteList(ids);
                    _rv.Accumulate("state", 1);
                    _rv.Accumulate("data", count);
                }
                catch (Exception)
                {
                    _rv.Accumulate("state", -1);
                    _rv.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(_rv);
            Response.End();
        }
    }
}
