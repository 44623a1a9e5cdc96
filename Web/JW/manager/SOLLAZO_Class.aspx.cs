/*
 * Calls NotLoginBack on load and exposes two public builders. They turn the term and grade data
 * from the BLL into text through StaticOper.FillSBDWList, for the page to write out.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JW_BLL;
using System.Text;
public partial class JW_manager_SOLLAZO_Class : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
       
    }
    public string buildTerm()
    {
        StringBuilder strTermList = new StringBuilder();
        SOLLAZO_Term_BLL bll = new SOLLAZO_Term_BLL();
        // FillSBDWList appends into the builder it is given, so creating a new StringBuilder per
        // call keeps each returned list separate.
        JW_Common.StaticOper.FillSBDWList(bll.GetDwData(), strTermList, true);
        return strTermList.ToString();
    }


    /// <summary>
    /// 列出所有年级列表
    /// </summary>
    public string buildGrade()
    {
        StringBuilder strGradeList = new StringBuilder();
        SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
        JW_Common.StaticOper.FillSBDWList(bll.GetDwData(), strGradeList, true);
        return strGradeList.ToString();

    }

  
  

}
