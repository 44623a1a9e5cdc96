public partial class JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_Edit {

    protected System.Web.UI.HtmlControls.HtmlHead Head1;

    protected System.Web.UI.WebControls.TextBox txttb_number;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvNumber;

    protected System.Web.UI.WebControls.TextBox txttb_user;

    protected System.Web.UI.WebControls.TextBox txttb_pass;

    protected System.Web.UI.WebControls.TextBox txttb_pass2;

    protected System.Web.UI.WebControls.CompareValidator cvpass2;

    protected System.Web.UI.WebControls.TextBox txttb_name;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_name;

    protected System.Web.UI.WebControls.DropDownList txttb_sex;

    protected System.Web.UI.WebControls.TextBox txttb_bdate;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_bdate;

    protected System.Web.UI.WebControls.TextBox txttb_native;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_native;

    protected System.Web.UI.WebControls.TextBox txttb_nation;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_nation;

    protected System.Web.UI.WebControls.DropDownList txttb_zzmm;

    protected System.Web.UI.WebControls.TextBox txttb_degree;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_degree;

    protected System.Web.UI.WebControls.TextBox txttb_title;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_title;

    protected System.Web.UI.WebControls.TextBox txttb_post;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvtb_post;

    protected System.Web.UI.WebControls.TextBox txttb_eage;

    protected System.Web.UI.WebControls.RegularExpressionValidator revtb_eage;

    protected System.Web.UI.WebControls.TextBox txttb_bzrnx;

    protected System.Web.UI.WebControls.RegularExpressionValidator revtb_bzrnx;

    protected System.Web.UI.WebControls.TextBox txttb_grade;

    protected System.Web.UI.WebControls.TextBox txttb_note;

    protected System.Web.UI.WebControls.Button btnSubmit;

    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
