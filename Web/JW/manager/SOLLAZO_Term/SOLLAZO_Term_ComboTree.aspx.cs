/*
 * Writes the school-year and term tree as a JSON array, in the shape shown in the comment below.
 * StructureSchoolYear builds one node per school year and fills its children by calling
 * StructureTerm for that year. It then writes the array and ends the response, so Page_Load
 * produces nothing else. Year nodes carry attributes.type "y" and term nodes carry "t", so the
 * client can tell the two levels apart; every node is sent open.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using JW_Common;
using JW_DBUtility;
using JW_Model;
using JW_BLL;
using JW_DAL;
using Jayrock.Json;


/*主要输出下面的格式
 [{id: 1,
	text: '中国',
	children: [{
		id: 2,
		text: '江苏',
		state: 'closed',
		children: [{
			id: 3,
			text: '苏州'
		},{
			id: 4,
			text: '南京'
		}]

	},{
		id: 5,
		text: '浙江',
		children: [{
			id: 6,
			text: '杭州'
		},{
			id: 7,
			text: '宁波'
		}]
	}]
 }]*/

public partial class JW_manager_SOLLAZO_Term_SOLLAZO_Term_ComboTree : Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
		this.StructureSchoolYear();

	}

	/// <summary>
	/// 生成学年节点
	/// </summary>
	public void StructureSchoolYear()
	{
		JW_BLL.SOLLAZO_SchoolYear_BLL bll = new JW_BLL.SOLLAZO_SchoolYear_BLL();
		List<JW_Model.SOLLAZO_SchoolYear_Model> listm = bll.GetYearNode();

		Jayrock.Json.JsonArray ja = new JsonArray();
		foreach (JW_Model.SOLLAZO_SchoolYear_Model m in listm)
		{
			Jayrock.Json.JsonObject js = new Jayrock.Json.JsonObject();
			js.Accumulate("id", m.sy_id.ToString());
			js.Accumulate("text", m.sy_name);
			// Children is a nested array, and it is empty when the year has no terms.
			js.Accumulate("children", StructureTerm(m.sy_id));
			Jayrock.Json.JsonObject attributes = new Jayrock.Json.JsonObject();
			attributes.Accumulate("type", "y");
			js.Accumulate("attributes", attributes);
			js.Accumulate("state", "open");//打开树节点
			js.Accumulate("iconCls", "icon-folderManager");
			ja.Add(js);
		}

		Response.Write(ja);
		// Response.End stops the page here, so no page markup follows the JSON.
		Response.End();
	}
	/// <summary>
	/// 生成学期节点
	/// </summary>
	/// <returns></returns>
	public JsonArray StructureTerm(Guid year)
	{
		JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();
		List<JW_Model.SOLLAZO_Term_Model> listm = bll.GetTermNode(year);

		Jayrock.Json.JsonArray ja = new JsonArray();
		foreach (JW_Model.SOLLAZO_Term_Model m in listm)
		{
			Jayrock.Json.JsonObject js = new Jayrock.Json.JsonObject();
			// Term ids are bare Guids with no '#' suffix; the type attribute "t" is set separately
			// below.
			js.Accumulate("id", m.t_id.ToString());
			js.Accumulate("text", m.t_name);

			Jayrock.Json.JsonObject attributes = new Jayrock.Json.JsonObject();
			attributes.Accumulate("type", "t");
			js.Accumulate("attributes", attributes);
			js.Accumulate("state", "open");//打开树节点
			js.Accumulate("iconCls", "icon-folderManager");
			ja.Add(js);
		}

		return ja;
	}
}
