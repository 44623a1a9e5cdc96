public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_Insert
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox txttb_number;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNumber;

    protected global::System.Web.UI.WebControls.TextBox txttb_user;

    protected global::System.Web.UI.WebControls.TextBox txttb_pass;

    protected global::System.Web.UI.WebControls.TextBox txttb_name;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_name;

    protected global::System.Web.UI.WebControls.DropDownList txttb_sex;

    protected global::System.Web.UI.WebControls.TextBox txttb_bdate;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_bdate;

    protected global::System.Web.UI.WebControls.TextBox txttb_native;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_native;

    protected global::System.Web.UI.WebControls.TextBox txttb_nation;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_nation;

    protected global::System.Web.UI.WebControls.DropDownList txttb_zzmm;

    protected global::System.Web.UI.WebControls.TextBox txttb_degree;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_degree;

    protected global::System.Web.UI.WebControls.TextBox txttb_title;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_title;

    protected global::System.Web.UI.WebControls.TextBox txttb_post;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtb_post;

    protected global::System.Web.UI.WebControls.TextBox txttb_eage;

    protected global::System.Web.UI.WebControls.RegularExpressionValidator revtb_eage;

    protected global::System.Web.UI.WebControls.TextBox txttb_bzrnx;

    protected global::System.Web.UI.WebControls.RegularExpressionValidator revtb_bzrnx;

    protected global::System.Web.UI.WebControls.TextBox txttb_grade;

    protected global::System.Web.UI.WebControls.TextBox txttb_note;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnClose;
}
