/*
 * Handles delete requests for student records and replies with a JSON object holding "state" (1
 * for success, -1 for failure) and "data" (a message or a count). A "deleteKey" parameter removes
 * one record by its GUID, and a "deleteList" parameter removes several, given as comma-separated
 * GUIDs. In both modes the record is loaded before it is deleted so its photo path is still known.
 * The photo file is removed only after the business layer reports the row deleted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Jayrock.Json;
using JW_BLL;
using JW_Common;

public partial class JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only admin or teacher logins get past this check, so no deletion runs before it.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        #region 删除表单数据

        if (Request["deleteKey"] != null)
        {
            JW_BLL.SOLLAZO_StudentBasic_BLL _SOLLAZO_StudentBasic = new JW_BLL.SOLLAZO_StudentBasic_BLL();
            JsonObject jsonData = new JsonObject();
            
            Guid _deleteKey = new Guid(Request["deleteKey"].ToString());
            // Loaded before DeleteItem because the photo path in sb_zp can no longer be read once
            // the row is gone.
            JW_Model.SOLLAZO_StudentBasic_Model _SOLLAZO_StudentBasicModel = _SOLLAZO_StudentBasic.GetModel(_deleteKey);
            try
            {
                bool _result = _SOLLAZO_StudentBasic.DeleteItem(_deleteKey);
                if (_result)
                {
                    if (_SOLLAZO_StudentBasicModel.sb_zp.Trim() != string.Empty)
                    {
                        System.IO.File.Delete(Server.MapPath(string.Format("~/{0}", _SOLLAZO_StudentBasicModel.sb_zp)));
                    }
                    jsonData.Accumulate("state", 1);
                    jsonData.Accumulate("data", "已删除该项!");
                }
                else
                {
                    jsonData.Accumulate("state", -1);
                    jsonData.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                jsonData.Accumulate("state", -1);
                jsonData.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(jsonData);
            // Ends the response so no page markup is written after the JSON.
            Response.End();
            return;

           
        }
        if (Request["deleteList"] != null)
        {
            JW_BLL.SOLLAZO_StudentBasic_BLL _SOLLAZO_StudentBasic = new JW_BLL.SOLLAZO_StudentBasic_BLL();
            JsonObject jsonData = new JsonObject();
            string sb_ids = Request["deleteList"].ToString().Trim();
            if (sb_ids.Trim() == string.Empty)
            {
                jsonData.Accumulate("state", -1);
                jsonData.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Each piece must parse as a GUID; an empty piece, such as one left by a
                    // trailing comma, throws and falls to the catch. Rows deleted earlier in the
                    // loop stay deleted.
                    string[] items = sb_ids.Split(',');
                    bool _result = false;
                    JW_Model.SOLLAZO_StudentBasic_Model _SOLLAZO_StudentBasicModel = null;
                    int count = 0;
                    foreach (string key in items)
                    {

                        Guid _deleteKey = new Guid(key);
                        _SOLLAZO_StudentBasicModel = _SOLLAZO_StudentBasic.GetModel(_deleteKey);
                        _result = _SOLLAZO_StudentBasic.DeleteItem(_deleteKey);
                        if (_result)
                        {
                            count++;
                            if (_SOLLAZO_StudentBasicModel.sb_zp.Trim() != string.Empty)
                            {
                                System.IO.File.Delete(Server.MapPath(string.Format("~/{0}", _SOLLAZO_StudentBasicModel.sb_zp)));
                            }
                        }
                    }
                    jsonData.Accumulate("state", 1);
                    // data is the number of rows actually deleted. For example, with "a,b" where
                    // DeleteItem returns false for b, the reply is state 1 with data 1.
                    jsonData.Accumulate("data", count);
                }
                catch (Exception)
                {
                    jsonData.Accumulate("state", -1);
                    jsonData.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }

            Response.Write(jsonData);
            Response.End();
            return;
        }

        #endregion
    }
}
