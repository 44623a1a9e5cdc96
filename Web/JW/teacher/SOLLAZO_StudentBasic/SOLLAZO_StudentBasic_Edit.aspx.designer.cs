public partial class JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.TextBox txtsb_year;

    protected global::System.Web.UI.WebControls.TextBox txtsb_number;

    protected global::System.Web.UI.WebControls.TextBox txtsb_name;

    protected global::System.Web.UI.WebControls.TextBox txtsb_sex;

    protected global::System.Web.UI.WebControls.TextBox txtsb_bdate;

    protected global::System.Web.UI.WebControls.TextBox txtsb_rxdate;

    protected global::System.Web.UI.WebControls.TextBox txtsb_native;

    protected global::System.Web.UI.WebControls.TextBox txtsb_lxdh;

    protected global::System.Web.UI.WebControls.TextBox txtsb_address;

    protected global::System.Web.UI.WebControls.TextBox txtsb_ybyxx;

    protected global::System.Web.UI.WebControls.FileUpload txtsb_zp;

    protected global::System.Web.UI.WebControls.TextBox txtNote;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
