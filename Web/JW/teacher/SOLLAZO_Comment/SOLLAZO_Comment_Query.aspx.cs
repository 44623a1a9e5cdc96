/*
 * Serves a page whose code-behind does nothing except pass the Admin and Teacher values to
 * NotLoginBack on every load.
 */
using System;

public partial class JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_Query : System.Web.UI.Page
{
    
    
    #region 元数据
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Admin, JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);


    }
}
