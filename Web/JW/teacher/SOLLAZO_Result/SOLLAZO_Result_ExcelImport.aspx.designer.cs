public partial class JW_teacher_SOLLAZO_Result_SOLLAZO_Result_ExcelImport
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddlr_tiid;

    protected global::System.Web.UI.WebControls.FileUpload FileUpload;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
