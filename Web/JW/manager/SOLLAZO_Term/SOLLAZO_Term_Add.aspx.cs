/*
 * Serves the form that adds one term under a school year. On first load it fills the school-year
 * dropdown, preselects the year given by the id query value, and proposes a sort number one above
 * the current maximum. Both buttons call Save. Save validates the fields, rejects a name already
 * in use, and inserts a new record with a fresh Guid and the current time. On success the opener
 * window reloads at the chosen year, and the plain Save button also refreshes the proposed sort
 * number so another term can be added straight away.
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

public partial class JW_manager_SOLLAZO_Term_SOLLAZO_Term_Add : Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);

		if (!Page.IsPostBack)
		{
			// The dropdown gets each year's id as its value and its name as its text, ordered by
			// sy_index and then by sy_sort.
			MyQuery query = new MyQuery(new MyFrom(SOLLAZO_SchoolYear_DAL.TableName));
			query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_id);
			query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
			query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_index);
			query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_sort);
			JW_BLL.SOLLAZO_SchoolYear_BLL bll = new JW_BLL.SOLLAZO_SchoolYear_BLL();
			DataTable dt = bll.Query(query);
			StaticOper.FillDwList(dt, ddlt_syid, true);

			//如果传递了key那么则直接设置下拉框选项
			if (Request["id"] != null)
			{
				// Only the part before '#' is parsed as the Guid, so an id such as "<guid>#y"
				// works; the reload calls below send back that same form.
				string key = Request["id"].ToString().Split('#')[0];
				JW_BLL.SOLLAZO_SchoolYear_BLL syearBll = new JW_BLL.SOLLAZO_SchoolYear_BLL();
				JW_Model.SOLLAZO_SchoolYear_Model syear = syearBll.GetModel(new Guid(key));
				if (syear == null)
				{
					Response.Write("该学年已不存在！");
					Response.End();
				}
				// This line runs only when the year exists, because Response.End stops the request
				// in the branch above.
				ddlt_syid.Text = syear.sy_id.ToString();
			}

			SetMaxSort();
		}
	}


	/// <summary>
	/// 设置排序最大值
	/// </summary>
	private void SetMaxSort()
	{
		JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();
		// Example: if the largest stored sort is 7, the box shows 8.
		txtt_sort.Text = (bll.GetMaxSort() + 1).ToString();
	}

	/// <summary>
	/// 保存操作
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void btnSubmit_Click(object sender, EventArgs e)
	{
		// Status 3 means a validation message has already been shown, so nothing more happens
		// here.
		int status = Save();
		if (status == 1)
		{
			SetMaxSort();
			MessageBox.ResponseScript(this, "window.opener.reload('" + ddlt_syid.Text + "#y');");
		}
		else if (status == 2)
		{
			MessageBox.Show(this, "错误！保存失败");
		}
	}

	/// <summary>
	/// 保存关闭操作
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void btnClose_Click(object sender, EventArgs e)
	{
		int status = Save();
		if (status == 1)
		{
			MessageBox.ResponseScript(this, "window.close();window.opener.reload('" + ddlt_syid.Text + "#y');");
		}
		else if (status == 2)
		{
			MessageBox.Show(this, "错误！保存失败");
		}
	}


	/// <summary>
	///  保存操作
	/// </summary>
	private int Save()
	{
		//验证字符串长度
		if (txtt_name.Text.Length > 50)//利用PageValidate.cs判断是错误的!
		{
			MessageBox.Show(this.Page, "学期名称最多只能填写50个字符！当前" + txtt_name.Text.Length + "字符");
			return 3;
		}


		//验证数字的合法性
		int intsort;
		if (!int.TryParse(txtt_sort.Text, out intsort))
		{
			MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
			return 3;
		}

		string t_syid = ddlt_syid.Text;
		if (t_syid == string.Empty)
		{
			MessageBox.Show(this.Page, "请选择学年！");
			return 3;
		}
		string t_name = PageValidate.InputText(txtt_name.Text,50);
		// int.Parse cannot fail here because TryParse above already accepted the same text.
		int t_sort = int.Parse(txtt_sort.Text);
		DateTime t_cdate = DateTime.Now;


		JW_Model.SOLLAZO_Term_Model model = new JW_Model.SOLLAZO_Term_Model();
		JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();

		//在添加前检查是否存在同名项目，并返回
		if (bll.isExist(SOLLAZO_Term_DAL.t_name, SOLLAZO_Term_DAL.t_nameParam(), t_name))
		{
			// isExist receives only the name and not the chosen year, so the check compares names
			// without regard to year.
			MessageBox.Show(this.Page, "该学期名称已存在 请重新填写！");
			return 3;
		}
		model.t_id = System.Guid.NewGuid();
		model.t_syid = new Guid(t_syid);
		model.t_name = t_name;
		model.t_sort = t_sort;
		model.t_cdate = t_cdate;

		// Save returns 1 when Add succeeds and 2 when Add reports failure; every rejected input
		// above returns 3.
		bool result = bll.Add(model);
		if (!result)
		{
			return 2;
		}
		else
		{
			return 1;
		}
	}
}
