/*
 * Edits one score record. On the first load, the id from the query string is kept in ViewState and
 * the record is loaded. The score is shown, and three dropdowns are filled: the subjects of the
 * record's class, all test items, and the students of that class. Each dropdown is then set to the
 * record's current value. On submit, the record is reloaded by the ViewState key and its student,
 * subject, test item, score and update time are overwritten. Update is then called, and on success
 * the popup closes and its opener reloads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_DBUtility;
using JW_Common;

public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Edit : System.Web.UI.Page
{
    #region 页面加载
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            //判读传值
            if (Request["id"] != null)
            {
                // The id is kept in ViewState because btnSubmit_Click runs on a postback and
                // reloads the record by this key instead of reading the query string again.
                this.ViewState["key"] = Request["id"].ToString();

                SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();
                SOLLAZO_Result_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                // r_score is nullable; null shows an empty box, and a stored 85.5 shows as
                // "85.50".
                txtr_score.Text = model.r_score == null ? string.Empty : model.r_score.Value.ToString("0.00");

                //绑定科目，考试类型
                SOLLAZO_Class_Subject_BLL csbll = new SOLLAZO_Class_Subject_BLL();
                SOLLAZO_Class_Subject_Model csmodel = csbll.GetModel(model.r_ctid);
                // The class id comes from the record's class-subject link and scopes both the
                // subject list and the student list below.
                Guid cid = csmodel.ct_cid;
                MyFrom cstmfrom = new MyFrom(SOLLAZO_Class_Subject_DAL.TableName);
                // Class_Subject is joined to Subject on ct_sid = s_id, so each row pairs ct_id
                // with the subject's s_name.
                cstmfrom.InnerJoin(SOLLAZO_Class_Subject_DAL.TableName, SOLLAZO_Subject_DAL.TableName, SOLLAZO_Class_Subject_DAL.ct_sid, SOLLAZO_Subject_DAL.s_id);
                MyQuery cstmq = new MyQuery(cstmfrom);
                cstmq.AddColumn(SOLLAZO_Class_Subject_DAL.ct_id);
                cstmq.AddColumn(SOLLAZO_Subject_DAL.s_name);
                // Only the subjects linked to this record's class are listed.
                cstmq.AddParam(SOLLAZO_Class_Subject_DAL.ct_cidParam(), cid, OperType.Equals);//班级ID
                SOLLAZO_Result_BLL rbll = new SOLLAZO_Result_BLL();
                StaticOper.FillDwList(rbll.Query(cstmq), ddlr_ctid, true);
                MyQuery tsmq = new MyQuery(new MyFrom(SOLLAZO_TestItem_DAL.TableName));
                tsmq.AddColumn(SOLLAZO_TestItem_DAL.ti_id);
                tsmq.AddColumn(SOLLAZO_TestItem_DAL.ti_name);
                SOLLAZO_TestItem_BLL tibll = new SOLLAZO_TestItem_BLL();
                StaticOper.FillDwList(tibll.Query(tsmq), ddlr_tiid, true);

                //学生班级
                SOLLAZO_Class_Student_BLL studentbll = new SOLLAZO_Class_Student_BLL();
                DataTable dt = studentbll.GetClassStudent(cid);
                StaticOper.FillDwList(dt, ddlr_csid, true);

                // Setting Text selects the item whose value matches, so this must come after the
                // lists are filled.
                ddlr_csid.Text = model.r_sbid.ToString();
                ddlr_ctid.Text = model.r_ctid.ToString();
                ddlr_tiid.Text = model.r_tiid.ToString();
                return;
            }
            // Reached only on a first load without an id.
            Response.Write("无效参数！");
            Response.End();

        }
    }
    #endregion

    #region 保存
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string sbid = ddlr_csid.Text;//学生班级ID
        string ctid = ddlr_ctid.Text;//班级科目ID
        string tiid = ddlr_tiid.Text;//考试类型ID
        // The save is refused if any of the three dropdowns is left empty.
        if (sbid == string.Empty || ctid == string.Empty || tiid == string.Empty)
        {
            JW_Common.MessageBox.Show(this, "请选择学生、科目和考试类型！");
            return;
        }
        decimal score;
        // TryParse uses the current culture; "92.5" gives 92.5, while "abc" is refused with a
        // message.
        if (!decimal.TryParse(txtr_score.Text, out score))
        {
            JW_Common.MessageBox.Show(this, "错误！成绩无效的数值格式！");
            return;
        }
        SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();//成绩BLL
        // The record is loaded fresh, so any columns not on the form keep their stored values;
        // only the fields set below change.
        SOLLAZO_Result_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        model.r_sbid = new Guid(sbid);
        model.r_ctid = new Guid(ctid);
        model.r_tiid = new Guid(tiid);
        model.r_score = score;
        // The update time is stamped with the server's local time on every save.
        model.r_udate = DateTime.Now;
        bool isok = bll.Update(model);
        if (isok)
        { JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload();"); return; }
        JW_Common.MessageBox.Show(this, "错误！保存失败");

    }
    #endregion
}
