public partial class JW_manager_SOLLAZO_Term_SOLLAZO_Term_Add
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddlt_syid;

    protected global::System.Web.UI.WebControls.TextBox txtt_name;

    protected global::System.Web.UI.WebControls.TextBox txtt_sort;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnClose;
}
