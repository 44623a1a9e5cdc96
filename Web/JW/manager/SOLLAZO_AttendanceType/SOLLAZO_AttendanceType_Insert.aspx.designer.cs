public partial class JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_Insert
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox txtat_name;

    protected global::System.Web.UI.WebControls.TextBox txtat_sort;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnClose;
}
