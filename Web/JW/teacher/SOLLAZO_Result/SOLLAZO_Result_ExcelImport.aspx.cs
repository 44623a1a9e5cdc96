/*
 * Imports exam scores for one class from an uploaded spreadsheet. Page_Load keeps the class id
 * from the query string in ViewState and fills the test item list. The submit handler first checks
 * the test item and the file and reads the sheet into a DataTable. It then replaces each subject
 * heading with its class course key and each student number with the student key. Only after every
 * heading and row passes does it insert the scores inside one SQL transaction. A duplicate score
 * or a failed insert stops the import before Commit.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using JW_DBUtility;
using JW_BLL;
using JW_Model;
using JW_DAL;

public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_ExcelImport : System.Web.UI.Page
{
    /// <summary>
    /// 班级id
    /// </summary>
    public string cid = string.Empty;
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before any other page work.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (!IsPostBack)
        {
            //判读传值
            if (Request["id"] != null)
            {
                // The submit handler reads the class id back from ViewState, not from the request.
                // The public cid field is set only here, on the first load.
                this.ViewState["id"] = Request["id"].ToString();
                cid = this.ViewState["id"].ToString();
            }
            else
            {
                Response.Write("无效的参数！");
                // Response.End stops the page here, so nothing below runs without an id.
                Response.End();
            }

            #region 绑定考试类型
            MyQuery mq = new MyQuery(new MyFrom(SOLLAZO_TestItem_DAL.TableName));
            mq.AddColumn(SOLLAZO_TestItem_DAL.ti_id);
            mq.AddColumn(SOLLAZO_TestItem_DAL.ti_name);
            SOLLAZO_TestItem_BLL bll = new SOLLAZO_TestItem_BLL();
            // The leading blank entry lets btnSubmit_Click detect that no test item was chosen.
            JW_Common.StaticOper.FillDwList(bll.Query(mq), ddlr_tiid, true);
            #endregion
        }
    }

    /// <summary>
    /// Excel 凡例
    /// 第一列 学籍号 第二列 学生姓名 其他为科目信息 1 列头必须为科目名称
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        #region 判断考试类型
        if (ddlr_tiid.Text.Trim() == string.Empty)
        {
            JW_Common.MessageBox.Show(this.Page, "错误 请选择考试类型 ！");
            return;
        }
        #endregion

        HttpPostedFile postedFile = FileUpload.PostedFile;

        #region 判断文件是否为空
        if (!FileUpload.HasFile)
        {
            JW_Common.MessageBox.LoadShow(this.Page, "请选择Excel文件！");
            return;
        }

        if (postedFile.ContentLength == 0)
        {
            JW_Common.MessageBox.LoadShow(this.Page, "该文件没有任何内容可读取！");
            return;
        }

        // 4 * 1024 * 1024 is 4,194,304 bytes.
        if (postedFile.ContentLength > 4 * 1024 * 1024)
        {
            JW_Common.MessageBox.LoadShow(this.Page, "最大只能上传4M的Excel文件！");
            return;
        }
        #endregion
        #region 获得Excel中对应的列
        DataTable dt = JW_Common.NewNPOI.RenderDataTableFromExcel(postedFile.InputStream, 0, 0);
        if (dt.Rows.Count == 0)
        {
            JW_Common.MessageBox.Show(this.Page, "错误 Excel中没有可读取的信息 ！");
            return;
        }
        #endregion
        #region 对成绩表中错误进行判断 包括科目存在性判断 学生信息判断
        //得到考试类型
        Guid tiid = new Guid(ddlr_tiid.Text);
        SOLLAZO_TestItem_BLL tibll = new SOLLAZO_TestItem_BLL();
        SOLLAZO_TestItem_Model tiModel = tibll.GetModel(tiid);
        if (tiModel == null)
        {
            JW_Common.MessageBox.Show(this.Page, "错误 该考试类型已不存在 ！");
            return;
        }
        //数据合法性处理
        //科目名称有效性
        SOLLAZO_Class_Subject_BLL cbll = new SOLLAZO_Class_Subject_BLL();
        SOLLAZO_Class_Student_BLL csbll = new SOLLAZO_Class_Student_BLL();
        int j = 1;
        // This local Guid hides the cid field. new Guid throws if the ViewState value is not a
        // Guid.
        Guid cid = new Guid(this.ViewState["id"].ToString());

        // Columns 0 and 1 hold the student number and name, so exactly two columns means there are
        // no subject columns.
        if (dt.Columns.Count == 2)
        {
            JW_Common.MessageBox.Show(this.Page, "错误 没有科目 ！");
            return;
        }
        string ctid;
        string sbid;
        for (int i = 0; i < dt.Columns.Count - 2; i++)
        {
            ctid = cbll.GetNameKey(cid, dt.Columns[i + 2].ColumnName.Trim());
            if (ctid == null || ctid == string.Empty)
            {
                JW_Common.MessageBox.LoadShow(this.Page, string.Format("第{0}行 当前班级不存在课程{1} ！", j, dt.Columns[i + 2].ColumnName));
                return;
            }
            // Renaming each subject column to its course key lets the save loop parse the key
            // straight from ColumnName. For example, a third column headed by a course name
            // becomes that course's key string.
            dt.Columns[i + 2].ColumnName = ctid;
        }
        string stuNum;
        string stuName;
        foreach (DataRow dr in dt.Rows)
        {
            //学生存在性判断
            stuNum = dr[0].ToString();
            stuName = dr[1].ToString();
            sbid = csbll.GetNumberNameKey(cid, stuNum, stuName);
            if (sbid == null || sbid == string.Empty)
            {
                JW_Common.MessageBox.LoadShow(this.Page, string.Format("第{0}行 学生{1}_{2}在存在与当前班级 请确定学籍号与名称是否正确 ！", j, stuNum, stuName));
                return;
            }
            // Column 0 is overwritten with the student key, so the save loop can build r_sbid from
            // it. j counts the 1-based data row for messages.
            dr[0] = sbid;
            j++;
        }
        #endregion

        #region 合法性判断完成 对数据进行保存
        j = 1;
        SOLLAZO_Result_BLL rbll = new SOLLAZO_Result_BLL();
        using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
        {
            conn.Open();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // One timestamp is shared by every score in this import.
                    DateTime upDate = DateTime.Now;
                    bool isok = false;
                    foreach (DataRow dr in dt.Rows)
                    {
                        for (int i = 0; i < dt.Columns.Count - 2; i++)
                        {
                            SOLLAZO_Result_Model model = new SOLLAZO_Result_Model();
                            model.r_id = Guid.NewGuid();
                            //考过了没有成绩
                            if (dr[i + 2].ToString().Trim() != string.Empty)
                            {
                                // Blank cells are skipped. A non-numeric cell makes
                                // Convert.ToDecimal throw, and the catch below rolls back and
                                // rethrows.
                                model.r_score = Convert.ToDecimal(dr[i + 2].ToString());
                                model.r_ctid = new Guid(dt.Columns[i + 2].ColumnName);
                                model.r_sbid = new Guid(dr[0].ToString());
                                model.r_udate = upDate;
                                model.r_tiid = tiModel.ti_id;
                                //判断是否重复
                                if (rbll.isExistScore(model.r_sbid, model.r_ctid, model.r_tiid, tran))
                                {
                                    // The duplicate check runs on the same transaction, so it also
                                    // sees scores inserted earlier in this import. i + 3 is the
                                    // 1-based spreadsheet column; for example, i = 0 is column 3.
                                    tran.Rollback();
                                    JW_Common.MessageBox.LoadShow(this.Page, string.Format("错误！第{0}行 科目{1}的成绩已存在 ！", j, i + 3));
                                    return;
                                }
                                //添加
                                isok = rbll.Add(model, tran);
                                // Returning here skips Commit. Disposing the uncommitted
                                // transaction at the end of the using block rolls it back.
                                if (!isok)
                                { JW_Common.MessageBox.LoadShow(this.Page, string.Format("错误！第{0}行 科目{1}的成绩保存失败 ！", j, i + 3)); return; }
                            }
                        }
                        //数据信息对应的行
                        j++;
                    }
                    tran.Commit();
                    JW_Common.MessageBox.LoadShow(this.Page, "Excel导入成功 ！");
                }
                catch (Exception)
                { try { tran.Rollback(); } catch { } throw; }
            }
        }
        #endregion
    }
}
