/*
 * Serves the cascading year, term and class selects. A year parameter returns that year's terms as
 * JSON with state 1, and a term parameter returns that term's classes the same way. The remaining
 * public build methods take no request input. Each builds the grade, test, school year or subject
 * list by passing a BLL's DataTable to StaticOper.FillSBDWList and returning the StringBuilder
 * text. Every method uses true as the third argument.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using JW_BLL;
using JW_Common;
using Jayrock.Json;

/// <summary>
///处理Select下拉框的连动
/// </summary>
public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Query : System.Web.UI.Page
{
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        #region 处理学年连动
        // year is checked first, and this branch returns after ending the response, so a request
        // that has both year and term gets only terms back.
        if (Request["year"] != null)
        {
            JsonObject jo = new JsonObject();
            // A value that is not a valid Guid makes the constructor throw before any JSON is
            // written.
            jo.Accumulate("data", buildTerm(new Guid(Request["year"].ToString())));
            jo.Accumulate("state", 1);
            Response.Write(jo);
            Response.End();
            return;
        }
        #endregion
        #region 处理学段
        if (Request["term"] != null)
        {
            JsonObject jo = new JsonObject();
            // The term's Guid limits the classes returned, so the class list follows the chosen
            // term.
            jo.Accumulate("data", buildClass(new Guid(Request["term"].ToString())));
            jo.Accumulate("state", 1);
            Response.Write(jo);
            Response.End();
        }
        #endregion
    }

    #region 邦定年级
    /// <summary>
    /// 邦定年级
    /// </summary>
    /// <returns></returns>
    public string buildGrade()
    {
        SOLLAZO_Grade_BLL gradebll = new SOLLAZO_Grade_BLL();//年级业务层
        // Grades come from GetDwData, while the other build methods call FillDwData.
        System.Data.DataTable dt = gradebll.GetDwData();
        StringBuilder sb = new StringBuilder();
        StaticOper.FillSBDWList(dt, sb, true);
        return sb.ToString();
    }
    #endregion

    #region 绑定考试类型
    /// <summary>
    /// 绑定考试类型
    /// </summary>
    /// <returns></returns>
    public string buildTest()
    {
        SOLLAZO_TestItem_BLL tmbll = new SOLLAZO_TestItem_BLL();
        StringBuilder sb = new StringBuilder();
        StaticOper.FillSBDWList(tmbll.FillDwData(), sb, true);
        return sb.ToString();
    }
    #endregion

    #region 绑定学年数据源
    /// <summary>
    /// 绑定学年数据源
    /// </summary>
    /// <returns></returns>
    public string buildYear()
    {
        SOLLAZO_SchoolYear_BLL gradebll = new SOLLAZO_SchoolYear_BLL();//学年业务层
        StringBuilder sb = new StringBuilder();
        StaticOper.FillSBDWList(gradebll.FillDwData(), sb, true);
        return sb.ToString();
    }
    #endregion

    #region 绑定学段
    /// <summary>
    /// 绑定学段
    /// </summary>
    /// <returns></returns>
    public string buildTerm(Guid year)
    {
        SOLLAZO_Term_BLL gradebll = new SOLLAZO_Term_BLL();//学段业务层
        StringBuilder sb = new StringBuilder();
        // Only the terms that belong to the given school year are listed.
        StaticOper.FillSBDWList(gradebll.FillDwData(year), sb, true);
        return sb.ToString();
    }
    #endregion

    #region 绑定班级数据
    /// <summary>
    /// 绑定班级
    /// </summary>
    /// <returns></returns>
    public string buildClass(Guid term)
    {
        SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();//班级业务层
        StringBuilder sb = new StringBuilder();
        // Only the classes that belong to the given term are listed.
        StaticOper.FillSBDWList(bll.FillDwData(term), sb, true);
        return sb.ToString();
    }
    #endregion

    /// <summary>
    ///绑定科目数据源
    /// </summary>
    /// <returns></returns>
    public string buildSubject()
    {
        SOLLAZO_Subject_BLL subjectbll = new SOLLAZO_Subject_BLL();//科目业务层
        StringBuilder sb = new StringBuilder();
        StaticOper.FillSBDWList(subjectbll.FillDwData(), sb, true);
        return sb.ToString();
    }
}
