public partial class JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_Insert
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList ddla_atid;

    protected global::System.Web.UI.WebControls.DropDownList ddla_csid;

    protected global::System.Web.UI.WebControls.TextBox txta_date;

    protected global::System.Web.UI.WebControls.TextBox txta_note;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnClose;
}
