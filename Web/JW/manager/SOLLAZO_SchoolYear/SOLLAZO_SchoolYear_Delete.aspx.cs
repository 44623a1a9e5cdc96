/*
 * Answers AJAX delete requests for school years with a JSON object holding state and data, then
 * ends the response. A deleteKey value removes one record: only the text before the first '#' is
 * read as a Guid, and a year that still has terms is refused. A deleteList value holds
 * comma-separated Guids deleted in order, and the first year that still has terms stops the loop.
 * That reply names the year and the count already removed, and those earlier deletions stay done.
 * State 1 means success and -1 means a refusal or failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Admin);
        //删除单条数据
        if (Request["deleteKey"] != null)
        {
            JW_BLL.SOLLAZO_SchoolYear_BLL bll = new JW_BLL.SOLLAZO_SchoolYear_BLL();
            JsonObject jo = new JsonObject();

            try
            {
                string keystr= Request["deleteKey"].ToString();
                // For a value such as 'key#extra', only 'key' is parsed; a value with no '#' is
                // used whole.
                string key = keystr.Split('#')[0];
                // Text that is not a valid Guid throws here and reaches the catch below.
                Guid deleteKey = new Guid(key);

                //检测该学年下是否存在学期
                JW_BLL.SOLLAZO_Term_BLL termBll = new JW_BLL.SOLLAZO_Term_BLL();
                if (termBll.isExistTerm(deleteKey))
                {
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "该学年存在学期无法删除！");
                    Response.Write(jo);
                    // Ends the response here so that the delete below is not reached for a year
                    // that still has terms.
                    Response.End();
                }

                if (bll.DeleteItem(deleteKey))
                {
                    jo.Accumulate("state", 1);
                    jo.Accumulate("data", "已删除该项!");
                }
                else
                {

                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(jo);
            Response.End();
            return;
        }
        //删除批量数据
        if (Request["deleteList"] != null)
        {
            JW_BLL.SOLLAZO_SchoolYear_BLL bll = new JW_BLL.SOLLAZO_SchoolYear_BLL();
            JsonObject jo = new JsonObject();
            string deleteList = Request["deleteList"].ToString().Trim();

            // The list was trimmed when read, so input made only of whitespace counts as empty.
            if (deleteList.Trim() == string.Empty)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    string[] deleteKeys = deleteList.Split(',');

                    //检测该学年下是否存在学期
                    JW_BLL.SOLLAZO_Term_BLL termBll = new JW_BLL.SOLLAZO_Term_BLL();
                    int delRows = 0;
                    bool deleted = false;
                    foreach (string key in deleteKeys)
                    {
                        // Each entry must be a bare Guid; unlike the single delete, no '#' suffix
                        // is stripped.
                        Guid deleteKey = new Guid(key);
                        if (termBll.isExistTerm(deleteKey))
                        {

                            var syModel = bll.GetModel(deleteKey);
                            jo.Accumulate("state", -1);
                            // The count covers only keys deleted before this one; for example, if
                            // the third key is blocked after two successes, the reply reports 2.
                            jo.Accumulate("data", String.Format("{0}学年存在学期无法删除！已删除{1}项", syModel.sy_name, delRows));
                            Response.Write(jo);
                            Response.End();
                        }

                        deleted= bll.DeleteItem(deleteKey);
                        if (deleted)
                        {
                            // A key whose DeleteItem returns false is passed over without stopping
                            // the loop, so the count can be lower than the number of keys.
                            delRows++;
                        }
                    }
                    jo.Accumulate("state", 1);
                    // On success, data holds the number of deleted rows rather than a text
                    // message.
                    jo.Accumulate("data", delRows);
                }
                catch (Exception)
                {
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(jo);
            Response.End();
        }
    }
}
