/*
 * Imports teacher records from an uploaded Excel file inside one SQL transaction, so either every
 * row is saved or none is. The upload is size-checked, turned into a DataTable by NewNPOI, and
 * each row is validated and mapped column by column onto a model that bll.Add writes through the
 * shared transaction. The first bad row rolls the batch back and reports its row number. On
 * success every row shares one import key, which is handed to the opener window's importLoad.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using JW_Common;

using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_DBUtility;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_ExcelImport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);

    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (excelFile.PostedFile.ContentLength == 0)
        {
            MessageBox.Show(this.Page, "该文件没有任何内容可读取，或数据被拦截无法读取！");
            return;
        }
        // 4 * 1024 * 1024 is 4,194,304 bytes; a file of exactly that size is still accepted.
        if (excelFile.PostedFile.ContentLength > 4 * 1024 * 1024) //限制文件
        {
            MessageBox.Show(this.Page, "最大只能上传4M的EXCEL文件！");
            return;
        }

        DataTable dataTable = NewNPOI.RenderDataTableFromExcel(excelFile.PostedFile.InputStream, 0, 0);
        if (dataTable.Rows.Count == 0)
        {
            MessageBox.Show(this.Page, "错误 EXCEL中没有可读取的信息 ！");
            return;
        }

        //开启事务
        string key = Guid.NewGuid().ToString();
        // The key generated above is written to every row's tb_importKey, and the dataview handler
        // can filter on it through its importKey parameter.
        using (SqlConnection con = new SqlConnection(WebConnection.ConnectionString))
        {
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            SOLLAZO_TeacherBasic_BLL bll = new SOLLAZO_TeacherBasic_BLL();
            // i starts at 1 for the first DataTable row and is declared outside the try so the
            // catch can name the row that failed.
            int i = 0;
            try
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    //判断是否导入数据
                    i++;
                    SOLLAZO_TeacherBasic_Model model = new SOLLAZO_TeacherBasic_Model();

                    // An empty staff number rejects the whole import. Every early exit in this
                    // loop rolls back explicitly before returning, so no row from the batch stays
                    // written.
                    if (dataRow["职工号"].ToString() == string.Empty)
                    {
                        trans.Rollback();
                        MessageBox.Show(this.Page, string.Format("第{0}行 职工号未填写！", i));
                        return;
                    }
                    #region 赋值
                    model.tb_number = dataRow["职工号"].ToString();
                    model.tb_user = model.tb_number;
                    model.tb_pass = model.tb_pass;
                    model.tb_name = dataRow["姓名"].ToString();
                    model.tb_sex = dataRow["性别"].ToString();

                    DateTime tb_bdate = DateTime.MinValue;
                    // A blank birth date is allowed and leaves tb_bdate as the model has it; only
                    // non-empty text that DateTime.TryParse cannot read fails the row.
                    if (DateTime.TryParse(dataRow["出生年月"].ToString(), out tb_bdate))
                    {
                        model.tb_bdate = tb_bdate;
                    }
                    else if (dataRow["出生年月"].ToString() != string.Empty)
                    {
                        trans.Rollback();
                        MessageBox.Show(this.Page, string.Format("第{0}行 出生年月的格式不正确！", i));
                        return;
                    }
                    model.tb_native = dataRow["籍贯"].ToString();
                    model.tb_nation = dataRow["民族"].ToString();
                    model.tb_zzmm = dataRow["政治面貌"].ToString();
                    model.tb_degree = dataRow["最后学历"].ToString();

                    model.tb_title = dataRow["职称"].ToString();
                    model.tb_post = dataRow["职务"].ToString();

                    int tb_eage = 0;
                    // Teaching years must parse as an int, and unlike the birth date a blank cell
                    // fails here too, e.g. both "" and "5.5" roll back.
                    if (int.TryParse(dataRow["教龄"].ToString(), out tb_eage))
                    {
                        model.tb_eage = tb_eage;
                    }
                    else
                    {
                        trans.Rollback();
                        MessageBox.Show(this.Page, string.Format("第{0}行 教龄请输入数值！", i));
                        return;
                    }

                    int tb_bzrnx = 0;
                    if (int.TryParse(dataRow["班主任年限"].ToString(), out tb_bzrnx))
                    {
                        model.tb_bzrnx = tb_bzrnx;
                    }
                    else
                    {
                        trans.Rollback();
                        MessageBox.Show(this.Page, string.Format("第{0}行 班主任年限请输入数值！", i));
                        return;
                    }


                    model.tb_grade = dataRow["任教年级"].ToString();
                    model.tb_note = dataRow["备注"].ToString();

                    model.tb_cdate = DateTime.Now;
                    model.tb_importKey = key;
                    // Each row gets a fresh GUID as its id, and tb_cdate is read from DateTime.Now
                    // separately for each row.
                    model.tb_id = Guid.NewGuid();
                    #endregion

                    // The insert runs on trans, so the row stays uncommitted until Commit after
                    // the loop.
                    bool ret = bll.Add(model, trans);
                    if (!ret)
                    {
                        trans.Rollback();
                        MessageBox.Show(this.Page, string.Format("第{0}行 保存失败！", i));
                        return;
                    }
                }//end foreach
                trans.Commit();
            }
            catch
            {
                // Rollback is wrapped because it can itself throw when the transaction is already
                // finished; that error is swallowed so the row message is still shown.
                try
                {
                    trans.Rollback();
                }
                catch
                {
                }
                // Any exception, including a column name missing from the sheet, ends up here and
                // is reported against the current row number.
                MessageBox.Show(this.Page, string.Format("第{0}行 保存失败！", i));
                return;
            }
        }

        // Reached only after Commit: closes this popup and passes the import key to the opener's
        // importLoad.
        MessageBox.ResponseScript(this, "window.close();window.opener.importLoad('" + key + "');");
    }
}
