public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddlr_csid;

    protected global::System.Web.UI.WebControls.DropDownList ddlr_ctid;

    protected global::System.Web.UI.WebControls.DropDownList ddlr_tiid;

    protected global::System.Web.UI.WebControls.TextBox txtr_score;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
