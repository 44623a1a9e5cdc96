public partial class JW_manager_SOLLAZO_Award_SOLLAZO_Award_Insert
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddla_csid;

    protected global::System.Web.UI.WebControls.TextBox txta_title;

    protected global::System.Web.UI.WebControls.TextBox txta_content;

    protected global::System.Web.UI.WebControls.TextBox txta_cdate;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnClose;
}
