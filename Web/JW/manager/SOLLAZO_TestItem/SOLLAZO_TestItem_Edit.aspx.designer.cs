public partial class JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox txtti_name;

    protected global::System.Web.UI.WebControls.TextBox txtti_sort;

    protected global::System.Web.UI.WebControls.TextBox txtti_note;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
