/*
 * Sends an Excel score-entry template for the class given by id. It has two fixed columns, student
 * number and student name, followed by one column for each subject of the class, titled with the
 * subject's s_name. Without an id the page writes nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using JW_BLL;
using JW_Model;

/// <summary>
///当前班级科目导入模板
/// </summary>
public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_ExcelTemplate : System.Web.UI.Page
{
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request["id"] != null)//当前班级
        {
            Guid id = new Guid(Request["id"]);

            DataTable template = new DataTable();
            template.Columns.Add(new DataColumn("学籍号"));
            template.Columns.Add(new DataColumn("学生姓名"));

            SOLLAZO_Class_Subject_BLL csbll = new SOLLAZO_Class_Subject_BLL();
            DataTable subjects = csbll.GetClassSubject(id);
            //增加表头
            foreach (DataRow dr in subjects.Rows)
            {
                // Two subjects with the same s_name would make Columns.Add throw a
                // DuplicateNameException.
                template.Columns.Add(new DataColumn(dr["s_name"].ToString()));
            }
            //当前时间
            DateTime now = DateTime.Now;
            // The file name starts with the current date, for example "2024-03-05" followed by the
            // fixed suffix.
            string filename = string.Format("{0}成绩导入模板.xls", now.ToString("yyyy-MM-dd"));
            JW_Common.NewNPOI.ExportDataTableToExcel(template, filename, "成绩导入模板");
        }
    }
}
