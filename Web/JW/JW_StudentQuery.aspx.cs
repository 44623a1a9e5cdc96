/*
 * Handles a student self-service lookup page. The click handler checks a one-time verification
 * code held in session, requires a student number, resolves the student from number plus password,
 * then sends the student's Guid to one of five query methods chosen by the dropdown text. Each
 * query method fetches a DataTable from its business-layer class and binds it to the same
 * ResultDataView grid, so only the latest query's rows are shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_Model;
using JW_Common;
/// <summary>
/// 学生信息查询
/// </summary>
public partial class JW_JW_StudentQuery : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, not on postbacks raised by the query button.
        if (!IsPostBack)
        {
            this.litNav.Text = "成绩查询";
        }
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
            string strXh = this.txtQuery.Text.Trim();
            string strValidCode = this.txtValidCode.Text.Trim();
            string pass = this.txtPass.Text.Trim();
            // The session code is read and cleared before comparing, so each code allows a single
            // attempt, wrong or right, and a missing code, such as after session expiry, always
            // fails. The comparison ignores case, so "aB3x" matches "Ab3X".
            object checkCode = Session["CheckCode"];
            Session["CheckCode"] = null;
            if (checkCode == null || strValidCode.ToLower() != checkCode.ToString().ToLower())
            {
                MessageBox.Show(this.Page, "验证码输入不正确！");
                return;
            }
            // Checked after the verification code, so submitting an empty number still uses up the
            // code.
            if (strXh.Trim() == string.Empty)
            {
                MessageBox.Show(this.Page, "请输入学籍号！");
                return;
            }
            SOLLAZO_StudentBasic_BLL _studentBll = new SOLLAZO_StudentBasic_BLL();
            // A null model means no student matched this number and password pair, and it stops
            // the click before any query runs.
            SOLLAZO_StudentBasic_Model model = _studentBll.GetStudent(strXh, pass);
            if (model == null)
            {
                MessageBox.Show(this.Page, "当前步存在该学籍号与密码的学生！");
                return;
            }
            Guid sb_id = model.sb_id;
            // Matching is on the exact dropdown text; any other value falls to default and binds
            // nothing.
            switch (ddlQueryType.Text)
            {
                case "成绩":
                    this.QueryResult(sb_id);
                    break;
                case "获奖":
                    this.QueryAward(sb_id);
                    break;
                case "处分":
                    this.QueryPunishment(sb_id);
                    break;
                case "评语":
                    this.QueryTermComment(sb_id);
                    break;
                case "考勤":
                    this.QueryAttendance(sb_id);
                    break;
                default:
                    break;
            }
        }

    /// <summary>
    /// 成绩查询
    /// </summary>
    /// <param name="sb_id"></param>
    private void QueryResult(Guid sb_id)
    {
        // Each query method rebinds the shared grid, replacing whatever rows the previous query
        // left.
        SOLLAZO_Result_BLL _resultBll = new SOLLAZO_Result_BLL();
        DataTable dtResult = _resultBll.StudentAllResult(sb_id);
        this.ResultDataView.DataSource = dtResult;
        this.ResultDataView.DataBind();
    }

    /// <summary>
    /// 获奖情况查询
    /// </summary>
    /// <param name="sb_id"></param>
    private void QueryAward(Guid sb_id)
    {
        SOLLAZO_Award_BLL awardBll = new SOLLAZO_Award_BLL();
        DataTable dtAward = awardBll.StudentAllAward(sb_id);
        ResultDataView.DataSource = dtAward;
        ResultDataView.DataBind();
    }

    /// <summary>
    /// 学生评语
    /// </summary>
    /// <param name="sb_id"></param>
    private void QueryTermComment(Guid sb_id)
    {
        SOLLAZO_Comment_BLL commentBll = new SOLLAZO_Comment_BLL();
        DataTable dtComment = commentBll.StudentALLComment(sb_id);
        ResultDataView.DataSource = dtComment;
        ResultDataView.DataBind();
    }

    /// <summary>
    /// 处分情况
    /// </summary>
    /// <param name="sb_id"></param>
    private void QueryPunishment(Guid sb_id)
    {
        SOLLAZO_Punishment_BLL _pBll = new SOLLAZO_Punishment_BLL();
        DataTable dtPunishment = _pBll.StudentAllPunishment(sb_id);
        ResultDataView.DataSource = dtPunishment;
        ResultDataView.DataBind();
    }

    /// <summary>
    /// 考勤情况
    /// </summary>
    /// <param name="sb_id"></param>
    private void QueryAttendance(Guid sb_id)
    {
        SOLLAZO_Attendance_BLL attendanceBll = new SOLLAZO_Attendance_BLL();
        DataTable dtAttendance = attendanceBll.StudentAllAttendance(sb_id);
        ResultDataView.DataSource = dtAttendance;
        ResultDataView.DataBind();
    }
}
