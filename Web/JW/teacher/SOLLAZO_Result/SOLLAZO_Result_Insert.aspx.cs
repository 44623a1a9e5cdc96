/*
 * Adds one score record. On the first load, the class id from the query string fills three
 * dropdowns: the subjects of that class, the test items, and the students of that class. Both
 * buttons call Save, which returns 1 when the record is saved, 2 when Add fails, or 3 when input
 * was refused and a message was already shown. btnSubmit_Click reloads the opener and keeps the
 * window open for the next entry; btnClose_Click also closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using JW_BLL;
using JW_DBUtility;
using JW_Model;
using JW_DAL;

public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Insert : System.Web.UI.Page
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
            //判断传值
            Guid cid = Guid.Empty;
            if (Request["id"] != null)
            {
                // An id that is not a valid Guid throws here.
                cid = new Guid(Request["id"].ToString());
            }
            else
            {
                Response.Write("无效参数");
                // Response.End ends the request, so the bindings below never run with Guid.Empty.
                Response.End();
            }
            //绑定科目数据
            MyFrom mfrom = new MyFrom(SOLLAZO_Class_Subject_DAL.TableName);
            // Class_Subject is joined to Subject so each option pairs ct_id with the subject name,
            // limited to this class by the parameter below.
            mfrom.InnerJoin(SOLLAZO_Class_Subject_DAL.TableName, SOLLAZO_Subject_DAL.TableName, SOLLAZO_Class_Subject_DAL.ct_sid, SOLLAZO_Subject_DAL.s_id);
            MyQuery mq = new MyQuery(mfrom);
            mq.AddColumn(SOLLAZO_Class_Subject_DAL.ct_id);
            mq.AddColumn(SOLLAZO_Subject_DAL.s_name);
            mq.AddParam(SOLLAZO_Class_Subject_DAL.ct_cidParam(), cid, OperType.Equals);//班级ID
            SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();
            JW_Common.StaticOper.FillDwList(bll.Query(mq), ddlr_ctid, true);

            //绑定考试类型
            SOLLAZO_TestItem_BLL tibll = new SOLLAZO_TestItem_BLL();
            JW_Common.StaticOper.FillDwList(tibll.FillDwData(), ddlr_tiid, true);

            //绑定学生
            SOLLAZO_Class_Student_BLL csbll = new SOLLAZO_Class_Student_BLL();
            DataTable dt = csbll.GetClassStudent(cid);
            // Only students of this class are offered, which keeps the student and subject choices
            // within the same class.
            JW_Common.StaticOper.FillDwList(dt, ddlr_csid, true);

        }
    }
    #endregion

    #region 保存并返回刷新
    /// <summary>
    /// 保存并返回刷新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        // Code 1 reloads the opener with 'last' while this window stays open.
        if (result == 1)
        { JW_Common.MessageBox.ResponseScript(this, "window.opener.reload('last');"); return; }
        // Code 3 needs no branch because Save has already shown its message.
        if (result == 2)
        { JW_Common.MessageBox.Show(this, "错误！保存失败"); return; }
    }
    #endregion

    #region 保存并 返回刷新关闭当前窗口
    /// <summary>
    /// 保存并 返回刷新关闭当前窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
       // Same codes as btnSubmit_Click, except that a successful save also closes this window.
       int result= Save();
       if (result == 1)
        { JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');"); return; }
         if (result == 2)
        { JW_Common.MessageBox.Show(this, "错误！保存失败"); return; }
    }
    #endregion
    #region 保存
    /// <summary>
    /// 保存
    /// </summary>
    private int Save()
    {
        // Validates the form and inserts a new record. It returns 1 when saved, 2 when Add returns
        // false, and 3 for empty selections, an unparsable score, or a duplicate.
        string sbid = ddlr_csid.Text;//学生班级ID
        string ctid = ddlr_ctid.Text;//班级科目ID
        string tiid = ddlr_tiid.Text;//考试类型ID
        if (sbid == string.Empty || ctid == string.Empty || tiid == string.Empty)
        {
            JW_Common.MessageBox.Show(this, "请选择学生、科目和考试类型！");
            return 3;
        }
        decimal score;
        // The score is parsed with the current culture and has no range limit here; "abc" returns
        // 3.
        if (!decimal.TryParse(txtr_score.Text, out score))
        {
            JW_Common.MessageBox.Show(this, "错误！成绩无效的数值格式！");
            return 3;
        }
        SOLLAZO_Result_Model model = new SOLLAZO_Result_Model();//成绩Model
        SOLLAZO_Result_BLL bll = new SOLLAZO_Result_BLL();//成绩BLL
        // The same student, class-subject and test item may hold only one score; an existing one
        // returns 3 before anything is inserted.
        if (bll.isExistScore(new Guid(sbid),new Guid(ctid),new Guid(tiid)))
        {
            JW_Common.MessageBox.Show(this, "错误：该学生已有该科目的成绩！"); return 3;
        }
        // Each insert gets a new Guid, so the record's key never comes from the form.
        model.r_id = Guid.NewGuid();
        model.r_sbid = new Guid(sbid);
        model.r_ctid = new Guid(ctid);
        model.r_tiid = new Guid(tiid);
        model.r_score = score;
        // The update time is stamped with the server's local time at creation.
        model.r_udate = DateTime.Now;
        bool isok = bll.Add(model);
        if (!isok)
        { return 2; }
        return 1;
    }
    #endregion
}
