/*
 * Serves the form that edits one term, named by the id query value. On the first GET it fills the
 * school-year dropdown, keeps the id in ViewState so it survives postbacks, and loads the term's
 * year, name and sort into the controls. On submit the same checks as the add form run, and the
 * stored record is reloaded by that key. The new values and the current time are written to it and
 * Update saves it; on success the window closes and the opener reloads at the term's year.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_Common;
using JW_DBUtility;
using JW_Model;
using JW_BLL;
using JW_DAL;


public partial class JW_manager_SOLLAZO_Term_SOLLAZO_Term_Edit : Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
		if (Request["id"] != null && !IsPostBack)
		{
			// Years are queried here through the term BLL, with no ordering added.
			MyQuery query = new MyQuery(new MyFrom(SOLLAZO_SchoolYear_DAL.TableName));
			query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_id);
			query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);

			JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();
			DataTable dt = bll.Query(query);
			StaticOper.FillDwList(dt, ddlt_syid, true);

			ViewState["key"] = Request["id"].ToString();

			JW_Model.SOLLAZO_Term_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
			// This runs after the dropdown is filled, because a DropDownList only accepts a value
			// that is already among its items.
			ddlt_syid.Text = model.t_syid.ToString();
			txtt_name.Text = model.t_name;
			txtt_sort.Text = model.t_sort.ToString();
		}
	}

	protected void btnSubmit_Click(object sender, EventArgs e)
	{
		//验证字符串长度
		if (txtt_name.Text.Length > 50)//利用PageValidate.cs判断是错误的!
		{
			MessageBox.Show(this.Page, "学期名称最多只能填写50个字符！当前" + txtt_name.Text.Length + "字符");
			return;
		}


		//验证数字的合法性
		int intsort;
		if (!int.TryParse(txtt_sort.Text, out intsort))
		{
			MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
			return;
		}

		string t_syid = ddlt_syid.Text;
		if (t_syid == string.Empty)
		{
			MessageBox.Show(this.Page, "请选择学年！");
			return;
		}
		string t_name = PageValidate.InputText(txtt_name.Text, 50);
		int t_sort = int.Parse(txtt_sort.Text);
		DateTime t_cdate = DateTime.Now;


		JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();
		JW_Model.SOLLAZO_Term_Model model = null;
		if (ViewState["key"] != null)
		{
			model = bll.GetModel(new Guid(ViewState["key"].ToString()));
		}
		if (model == null)
		{
			model = new JW_Model.SOLLAZO_Term_Model();
		}
		// An unchanged name skips the duplicate check, so saving a term under its own name is not
		// rejected.
		if (t_name != model.t_name && bll.isExist(SOLLAZO_Term_DAL.t_name, SOLLAZO_Term_DAL.t_nameParam(), t_name))
		{
			MessageBox.Show(this.Page, "该学期名称已存在 请重新填写！");
			return;
		}
		model.t_syid = new Guid(t_syid);
		model.t_name = t_name;
		model.t_sort = t_sort;
		// t_cdate is overwritten with the time of the edit.
		model.t_cdate = t_cdate;

		bool result = bll.Update(model);
		if (result)
		{
			// The reload key uses the same "<guid>#y" form that the add form sends.
			MessageBox.ResponseScript(this, "window.close();window.opener.reload('" + model.t_syid + "#y');");
		}
		else
		{
			MessageBox.Show(this, "错误！保存失败");
		}
	}
}
