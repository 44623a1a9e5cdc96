public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label labText;

    protected global::System.Web.UI.WebControls.DropDownList ddltc_tbid;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
