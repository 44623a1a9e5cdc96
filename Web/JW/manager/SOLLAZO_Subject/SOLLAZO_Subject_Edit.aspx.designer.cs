public partial class JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox txts_name;

    protected global::System.Web.UI.WebControls.TextBox txts_sort;

    protected global::System.Web.UI.WebControls.TextBox txts_note;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
