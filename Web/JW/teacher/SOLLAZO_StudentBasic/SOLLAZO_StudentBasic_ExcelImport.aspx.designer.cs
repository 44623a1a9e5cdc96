public partial class JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_ExcelImport
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.FileUpload excelFile;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
