/*
 * Links a subject and its teacher to a class. The first GET reads the class id from the query
 * string, checks that the class exists, shows its name and fills the subject and teacher
 * drop-downs. The id is kept in ViewState so that Save can read it on postback. Both buttons call
 * Save, which refuses a subject the class already has and otherwise inserts a new record, then the
 * opening window is told to reload.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Model;
using JW_BLL;
using JW_DBUtility;
using JW_DAL;
using JW_Common;
using System.Data;

public class JW_teacher_SOLLAZO_Class_Subject_SOLLAZO_Class_Subject_Insert

    : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected Label labClass;
    protected DropDownList ddlct_sid;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList ddlTeacher;
    protected RequiredFieldValidator rfvct_sort;
    protected Button btnSubmit;
    protected Button btnClose;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // Save reads the class only from ViewState, so it must be stored on this first
                // load.
                ViewState["classID"] = Request["id"].ToString();
                SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
                SOLLAZO_Class_Model model = bll.GetModel(new Guid(ViewState["classID"].ToString()));
                if (model == null)
                {
                    // Response.End stops the request here, so the dereference of model below is
                    // reached only when the class was found.
                    Response.Write("该班级已不存在！");
                    Response.End();
                }
                labClass.Text = model.c_name;
            }
            else
            {
                Response.Write("无效的参数！");
                Response.End();
            }

            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Subject_DAL.TableName));
            query.AddColumn(SOLLAZO_Subject_DAL.s_id);
            query.AddColumn(SOLLAZO_Subject_DAL.s_name);
            query.AddOrder(SOLLAZO_Subject_DAL.s_name);
            // The class-subject BLL's Query runs whatever query object it is given, so here it
            // returns subject ids and names; the teacher list below is loaded the same way through
            // the subject BLL.
            SOLLAZO_Class_Subject_BLL csbll = new SOLLAZO_Class_Subject_BLL();
            DataTable dataTable = csbll.Query(query);
            StaticOper.FillDwList(dataTable, ddlct_sid, true);

            MyQuery teacherQuery = new MyQuery(new MyFrom(SOLLAZO_TeacherBasic_DAL.TableName));
            teacherQuery.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_id);
            teacherQuery.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_name);
            teacherQuery.AddOrder(SOLLAZO_TeacherBasic_DAL.tb_name);
            SOLLAZO_Subject_BLL subjectbll = new SOLLAZO_Subject_BLL();
            DataTable teacherTable = subjectbll.Query(teacherQuery);
            StaticOper.FillDwList(teacherTable, ddlTeacher, true);
        
        }
    }
    /// <summary>
    /// Keeps this window open after a successful save and reloads the opener. Result 3 needs no
    /// handling here because Save has already shown its own message.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        else if (result == 2)
            MessageBox.Show(this, "错误！保存失败");
    }
    /// <summary>
    /// Same as submit, except the script closes this window before reloading the opener.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        else if (result == 2)
            MessageBox.Show(this, "错误！保存失败");
    }
    /// <summary>
    /// Returns 1 when Add succeeds, 2 when it fails, and 3 when the class already has the chosen
    /// subject, in which case nothing is inserted.
    /// </summary>
    private int Save()
    {
        string ClassID = this.ViewState["classID"].ToString();
        // DropDownList.Text gives the selected item's value, which is parsed as a GUID below.
        string sid = ddlct_sid.Text;
        string tid = ddlTeacher.Text;

        SOLLAZO_Class_Subject_Model model = new SOLLAZO_Class_Subject_Model();
        SOLLAZO_Class_Subject_BLL bll = new SOLLAZO_Class_Subject_BLL();

        // The duplicate check comes before any field is set, so a repeated subject leaves the
        // table untouched.
        if (bll.isExistSubject(new Guid(ClassID), new Guid(sid)))
        {
            MessageBox.Show(this, "错误！该班级已存在该课程！");
            return 3;
        }

        model.ct_id = Guid.NewGuid();
        // Every new link starts with sort value 100 and the current server time.
        model.ct_sort = 100;
        
        model.ct_cid = new Guid(ClassID);
        model.ct_sid = new Guid(sid);
        model.ct_tbid = new Guid(tid);

        model.ct_udate = DateTime.Now;
        bool isok = bll.Add(model);
        if (!isok)
            return 2;
        else
            return 1;
    }
}
