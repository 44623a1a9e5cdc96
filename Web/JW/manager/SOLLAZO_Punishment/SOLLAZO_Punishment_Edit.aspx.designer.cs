public partial class JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddlp_csid;

    protected global::System.Web.UI.WebControls.TextBox txtp_title;

    protected global::System.Web.UI.WebControls.TextBox txtp_content;

    protected global::System.Web.UI.WebControls.TextBox txtp_cdate;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
