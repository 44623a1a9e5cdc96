public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_ExcelImport
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.FileUpload excelFile;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
