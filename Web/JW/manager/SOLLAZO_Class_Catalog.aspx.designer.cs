public partial class JW_manager_SOLLAZO_Class_Catalog
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddlSchoolYear;

    protected global::System.Web.UI.WebControls.Repeater rptTerm;
}
