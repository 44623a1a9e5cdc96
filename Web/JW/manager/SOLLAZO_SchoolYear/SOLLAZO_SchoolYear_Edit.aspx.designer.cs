public partial class JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox txtsy_name;

    protected global::System.Web.UI.WebControls.TextBox txtsy_sort;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
