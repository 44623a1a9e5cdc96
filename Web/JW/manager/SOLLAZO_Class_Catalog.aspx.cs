/*
 * Lists school years in ddlSchoolYear and, for the chosen year, its terms in rptTerm, each with a
 * nested rptClass of its classes. The first load fills the years and binds terms for the default
 * selection. A year change rebinds the terms, and binding each term row loads its classes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_Common;
using JW_Model;
using JW_BLL;
using System.Data;
public partial class JW_manager_SOLLAZO_Class_Catalog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);

        // Binding only on the first request stops a postback from refilling the year list and
        // resetting the user's selection.
        if (!IsPostBack)
        {
            buildYear();
            string currentYear = ddlSchoolYear.SelectedValue;
            bindTerm(currentYear);


        }
    }

    protected void ddlSchoolYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        string currentYear = ddlSchoolYear.SelectedValue;
        bindTerm(currentYear);
    }

    protected void rptTerm_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {

        // The source is a DataTable, so each DataItem is a DataRowView. One GetTermClass query
        // runs per term row.
        DataRowView rowv = (DataRowView)e.Item.DataItem;
        Guid t_id = new Guid(rowv["t_id"].ToString());
        SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
        DataTable dt = bll.GetTermClass(t_id);
        Repeater rptClass = (Repeater)e.Item.FindControl("rptClass");
        rptClass.DataSource = dt;
        rptClass.DataBind();


    }
    public void bindTerm(string currentYear)
    {
        // SelectedValue is an empty string when the list has no items, so with no school years
        // rptTerm stays unbound rather than failing on new Guid.
        if (currentYear.Trim() != string.Empty)
        {
            Guid t_sy = new Guid(currentYear);
            SOLLAZO_Term_BLL bll = new SOLLAZO_Term_BLL();
            DataTable dt = bll.GetSchoolYearTerm(t_sy);
            rptTerm.DataSource = dt;
            rptTerm.DataBind();
        }
    }
    /// <summary>
    /// 列出所有学年列表
    /// </summary>
    public void buildYear()
    {
        SOLLAZO_SchoolYear_BLL bll = new SOLLAZO_SchoolYear_BLL();

        JW_Common.StaticOper.FillDwList(bll.FillDwDataInvertedOrder(), ddlSchoolYear, false);



    }
}
