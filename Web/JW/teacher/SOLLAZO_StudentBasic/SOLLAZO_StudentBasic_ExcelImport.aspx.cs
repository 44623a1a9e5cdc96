/*
 * Imports student records in bulk from an uploaded Excel file. The file is checked for size and
 * turned into a DataTable by NewNPOI. Each row is then mapped by its Chinese column headers onto a
 * new model and added inside one SQL transaction, so either every row is saved or none is. All
 * rows of one upload share a newly generated import key, which is passed to the opener window's
 * importLoad so it can show the batch just added.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using JW_Model;
using JW_Common;
using JW_BLL;
using JW_DAL;
using System.Data.SqlClient;
using JW_DBUtility;

public partial class JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_ExcelImport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {

        if (excelFile.PostedFile.ContentLength == 0)
        {
            JW_Common.MessageBox.Show(this.Page, "该文件没有任何内容可读取，或数据被拦截无法读取！");
            return;
        }
        // 4 * 1024 * 1024 is 4,194,304 bytes, and a larger upload is refused before any parsing.
        if (excelFile.PostedFile.ContentLength > 4 * 1024 * 1024)
        {
            JW_Common.MessageBox.Show(this.Page, "最大只能上传4M的EXCEL文件！");
            return;
        }
        DataTable dt = JW_Common.NewNPOI.RenderDataTableFromExcel(excelFile.PostedFile.InputStream, 0, 0);
        if (dt.Rows.Count == 0)
        {
            JW_Common.MessageBox.Show(this.Page, "错误 EXCEL中没有可读取的信息 ！");
            return;
        }
        // One key per upload, stamped on every row as sb_importKey.
        string _guid = Guid.NewGuid().ToString();
        //开启事务. 保存.
        using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
        {
            conn.Open();
            SqlTransaction _trans = conn.BeginTransaction();
            JW_BLL.SOLLAZO_StudentBasic_BLL bll = new JW_BLL.SOLLAZO_StudentBasic_BLL();
            int index = 0;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // index counts data rows from 1 in DataTable order, and it is the row number
                    // shown in every error message.
                    index++;
                    JW_Model.SOLLAZO_StudentBasic_Model _model = new JW_Model.SOLLAZO_StudentBasic_Model();
                    _model.sb_year = dr["入学年份"].ToString();
                    _model.sb_number = dr["学籍号"].ToString();
                    _model.sb_name = dr["姓名"].ToString();
                    _model.sb_sex = dr["性别"].ToString();
                    DateTime _temp = DateTime.MinValue;
                    // A blank date cell is allowed and leaves sb_bdate unset. Only a non-empty
                    // value that fails to parse rolls back and aborts the whole import.
                    if (DateTime.TryParse(dr["出生年月"].ToString(), out _temp))
                    {
                        _model.sb_bdate = _temp;
                    }
                    else if (dr["出生年月"].ToString() != string.Empty)
                    {
                        _trans.Rollback();
                        JW_Common.MessageBox.Show(this.Page, string.Format("第{0}行 出生年月的格式不正确！", index));
                        return;
                    }
                    _temp = DateTime.MinValue;
                    if (DateTime.TryParse(dr["入学日期"].ToString(), out _temp))
                    {
                        _model.sb_rxdate = _temp;
                    }
                    else if (dr["入学日期"].ToString() != string.Empty)
                    {
                        _trans.Rollback();
                        JW_Common.MessageBox.Show(this.Page, string.Format("第{0}行 入学日期的格式不正确！", index));
                        return;
                    }
                    _model.sb_native = dr["籍贯"].ToString();
                    _model.sb_lxdh = dr["联系电话"].ToString();
                    _model.sb_address = dr["家庭详细地址"].ToString();
                    _model.sb_ybyxx = dr["原毕业学校"].ToString();
                    _model.sb_importKey=_guid;
                    _model.sb_id = Guid.NewGuid();
                    // Add is given the open transaction, so this insert rolls back together with
                    // all the others.
                    Boolean _result = bll.Add(_model, _trans);
                    if (!_result)
                    {
                        _trans.Rollback();
                        JW_Common.MessageBox.Show(this.Page, string.Format("第{0}行 保存失败！", index));
                        return;
                    }
                }
                _trans.Commit();
            }
            catch
            {
                try
                {
                    // Rollback is guarded because the transaction may already be finished, and its
                    // own exception must not replace the row message.
                    _trans.Rollback();
                }
                catch { }
                JW_Common.MessageBox.Show(this.Page, string.Format("第{0}行 保存失败！", index));
                return;
            }
        }
        // Reached only after Commit; by this point the using block has already closed the
        // connection.
        JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.importLoad('" + _guid + "');");
    }
}
