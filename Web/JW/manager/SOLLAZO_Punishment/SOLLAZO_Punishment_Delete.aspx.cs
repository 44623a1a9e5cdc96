/*
 * Handles delete requests for punishment records and answers with JSON. NotLoginBack is called
 * first with the Admin and Teacher values. A deleteKey parameter removes one record, and a
 * deleteList parameter removes a comma-separated batch. Each branch writes an object whose state
 * is 1 on success or -1 on failure, with data holding a message or a count, then ends the
 * response. The deleteKey branch is checked first and returns, so a request carrying both
 * parameters only deletes the single item.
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
public partial class JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_Delete : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);

        #region 操作 删除一条数据

        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Punishment_BLL bll = new SOLLAZO_Punishment_BLL();
            JsonObject ret = new JsonObject();
            try
            {
                // A malformed key makes the Guid constructor throw, so that case lands in the
                // catch and reports the related-data message rather than the plain failure
                // message.
                bool isok = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));

                if (isok == true)
                {
                    ret.Accumulate("state", 1);
                    ret.Accumulate("data", "已删除该项!");
                }
                else
                {
                    // DeleteItem returned false without throwing, which is kept apart from the
                    // exception case below.
                    ret.Accumulate("state", -1);
                    ret.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                ret.Accumulate("state", -1);
                ret.Accumulate("data", "删除操作失败！是否存在关联信息！");

            }
            Response.Write(ret.ToString());
            Response.End();
            return;
        }
        #endregion

        #region 操作 删除选中的数据

        if (Request["deleteList"] != null)
        {
            SOLLAZO_Punishment_BLL bll = new SOLLAZO_Punishment_BLL();
            JsonObject ret = new JsonObject();

            string delList = Request["deleteList"].ToString().Trim();
            if (delList.Trim() == string.Empty)
            {
                ret.Accumulate("state", -1);
                ret.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {

                try
                {
                    // Split without options keeps empty entries, so "a,,b" yields three ids, the
                    // middle one empty, and all of them are passed to DeleteList.
                    string[] ids = delList.Split(new char[] { ',' });
                    int count = bll.DeleteList(ids);
                    ret.Accumulate("state", 1);
                    // On success data is the number DeleteList returned, not a text message as in
                    // the single-item branch.
                    ret.Accumulate("data", count);
                }
                catch (Exception)
                {
                    ret.Accumulate("state", -1);
                    ret.Accumulate("data", "删除操作失败！是否存在关联信息！");

                }
            }

            Response.Write(ret.ToString());
            Response.End();
        }
        #endregion

    }

}
