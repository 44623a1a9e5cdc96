public partial class JW_manager_SOLLAZO_Class_SOLLAZO_Class_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox ddlc_tid;

    protected global::System.Web.UI.WebControls.DropDownList ddlc_gid;

    protected global::System.Web.UI.WebControls.TextBox txtc_name;

    protected global::System.Web.UI.WebControls.TextBox txtc_sort;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
