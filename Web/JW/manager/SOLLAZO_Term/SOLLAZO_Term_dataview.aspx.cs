/*
 * Answers a paged grid request with JSON holding total and rows. Page_Load acts only when both
 * rows (the page size) and page are sent. It builds a query over terms inner-joined to school
 * years on t_syid = sy_id and lets BuildQuery add filters from the request. It then asks the BLL
 * for one page plus the total count. Each row becomes an object keyed by field name, with id taken
 * from t_id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jayrock.Json;
using JW_BLL;
using JW_DAL;
using JW_Model;
using JW_DBUtility;

public partial class JW_manager_SOLLAZO_Term_SOLLAZO_Term_dataview : Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
		// If either value is missing, the page writes nothing itself; if either is not numeric,
		// int.Parse throws.
		if (Request["rows"] != null && Request["page"] != null)
		{
			int pageSize = int.Parse(Request["rows"].ToString()); //每页显示数
			int page = int.Parse(Request["page"].ToString());//第几页

			JsonObject jsonCol = new JsonObject();
			int totalcount = 0; 	//返回总记录数

			JW_BLL.SOLLAZO_Term_BLL bll  = new JW_BLL.SOLLAZO_Term_BLL();

			JW_DBUtility.MyFrom from = new JW_DBUtility.MyFrom(SOLLAZO_Term_DAL.TableName);
			from.InnerJoin(SOLLAZO_Term_DAL.TableName, SOLLAZO_SchoolYear_DAL.TableName, SOLLAZO_Term_DAL.t_syid, SOLLAZO_SchoolYear_DAL.sy_id);
			JW_DBUtility.MyQuery query = new JW_DBUtility.MyQuery(from);
			query.AddColumn(SOLLAZO_Term_DAL.t_id);
			query.AddColumn(SOLLAZO_Term_DAL.t_syid);
			query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
			query.AddColumn(SOLLAZO_Term_DAL.t_index);
			query.AddColumn(SOLLAZO_Term_DAL.t_name);
			query.AddColumn(SOLLAZO_Term_DAL.t_sort);
			query.AddColumn(SOLLAZO_Term_DAL.t_cdate);
			// t_id is the second sort key, so rows with equal t_index still come in a fixed order
			// from one page to the next.
			query.AddOrder(SOLLAZO_Term_DAL.t_index);
			query.AddOrder(SOLLAZO_Term_DAL.t_id);

			// Filters must be added before the paged query runs.
			BuildQuery(query);
			DataTable dt = bll.PageingQuery(page, pageSize, query, out totalcount);

			jsonCol.Accumulate("total", totalcount);
			JsonArray ja = new JsonArray();
			// The loop walks the page backwards, so rows are written last to first; example: rows
			// r0,r1,r2 come out as r2,r1,r0.
			for (int i = dt.Rows.Count - 1; i >= 0; i--)
			{
				DataRow dr = dt.Rows[i];
				JsonObject json = new JsonObject();

				json.Accumulate("id", dr[SOLLAZO_Term_DAL.t_id].ToString());
				// The t_syid field carries the year's name from the join, not the Guid.
				json.Accumulate("t_syid", dr[SOLLAZO_SchoolYear_DAL.sy_name].ToString());
				json.Accumulate("t_index", dr[SOLLAZO_Term_DAL.t_index].ToString());
				json.Accumulate("t_name", dr[SOLLAZO_Term_DAL.t_name].ToString());
				json.Accumulate("t_sort", dr[SOLLAZO_Term_DAL.t_sort].ToString());
				json.Accumulate("t_cdate", dr[SOLLAZO_Term_DAL.t_cdate].ToString());

				ja.Add(json);
			}
			jsonCol.Accumulate("rows", ja);
			Response.Write(jsonCol);
			Response.End();
		}
	}

	/// <summary>
	/// Each filter is added only when its request value is present and not blank after trimming.
	/// t_name matches with Contains and every other field with Equals. Values are converted to the
	/// column's type first, so text that is not a valid Guid, integer or date throws. Example:
	/// t_sort=" 3 " becomes an Equals filter on 3, and t_name="spring" matches any term whose name
	/// contains it.
	/// </summary>
	public void BuildQuery(MyQuery query)
	{
		if (Request["t_id"]!= null && Request["t_id"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Term_DAL.t_idParam(), new Guid(Request["t_id"].ToString().Trim()), OperType.Equals);
		}
		if (Request["t_syid"]!= null && Request["t_syid"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Term_DAL.t_syidParam(), new Guid(Request["t_syid"].ToString().Trim()), OperType.Equals);
		}
		if (Request["t_index"]!= null && Request["t_index"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Term_DAL.t_indexParam(), Convert.ToInt32(Request["t_index"].ToString().Trim()), OperType.Equals);
		}
		if (Request["t_name"]!= null && Request["t_name"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Term_DAL.t_nameParam(), Request["t_name"].ToString().Trim(), OperType.Contains);
		}
		if (Request["t_sort"]!= null && Request["t_sort"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Term_DAL.t_sortParam(), Convert.ToInt32(Request["t_sort"].ToString().Trim()), OperType.Equals);
		}
		if (Request["t_cdate"]!= null && Request["t_cdate"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Term_DAL.t_cdateParam(), DateTime.Parse(Request["t_cdate"].ToString().Trim()), OperType.Equals);
		}
	}
}
