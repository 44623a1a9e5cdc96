/*
 * Deletes terms and answers with a JSON object that holds state and data. A deleteKey value
 * removes one term, and a deleteList value removes several comma-separated keys. In both modes a
 * term that still has classes is not deleted. For a single key, state 1 means the term was deleted
 * and -1 comes with a message; for a list, state 1 comes with the number of terms actually
 * deleted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_Term_SOLLAZO_Term_Delete : Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Admin);
		#region 单项删除

		if (Request["deleteKey"] != null)
		{
			JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();
			Jayrock.Json.JsonObject js = new Jayrock.Json.JsonObject();
			
			try
			{
				// Text after '#' is dropped, so an id such as "<guid>#y" parses; a malformed key
				// throws and is handled by the catch below.
				string key = Request["deleteKey"].ToString().Split('#')[0];
				Guid uu_id = new Guid(key);
				//在班级表中检查该学期是否存在班级 如果存在则不能删除该学期
				JW_BLL.SOLLAZO_Class_BLL bllclass = new JW_BLL.SOLLAZO_Class_BLL();
				// The class check comes before the delete, so a term that classes still use is
				// kept.
				if (bllclass.isExistClass(uu_id))
				{
				 js.Accumulate("state", -1);
				 js.Accumulate("data", "该学期存在班级无法删除！");
					Response.Write(js);
					Response.End();
				}
				bool result = bll.DeleteItem(uu_id);
				
				if (result)
				{
					js.Accumulate("state", 1);
					js.Accumulate("data", "已删除该项!");
				}
				else
				{
					js.Accumulate("state", -1);
					js.Accumulate("data", "删除操作失败！");
				}
			}
			catch (Exception)
			{
				js.Accumulate("state", -1);
				js.Accumulate("data", "删除操作失败！是否存在关联信息！");
			}
			Response.Write(js);
			Response.End();
			// Returning here keeps the list branch below from also running.
			return;
		}
		#endregion


		#region 删除状态列表

		if (Request["deleteList"] != null)
		{
			JW_BLL.SOLLAZO_Term_BLL bll = new JW_BLL.SOLLAZO_Term_BLL();
			Jayrock.Json.JsonObject js = new Jayrock.Json.JsonObject();

			string deleteList = Request["deleteList"].ToString().Trim();
			if (deleteList.Trim() == string.Empty)
			{
				js.Accumulate("state", -1);
				js.Accumulate("data", "抱歉 无效的参数！");
			}
			else
			{
				try
				{
					// Keys are used as they stand, so each must be a bare Guid. One bad key throws
					// and reports -1, while terms deleted before it stay deleted.
					string[] keys = deleteList.Split(',');
					int sucessNum = 0;//成功删除的条数
					bool result = false; //当前删除是操作否成功
					JW_BLL.SOLLAZO_Class_BLL bllclass = new JW_BLL.SOLLAZO_Class_BLL();
					foreach (string mykey in keys)
					{
						Guid uu_key = new Guid(mykey);
						//该学期存在班级则不能删除，不计入成功条数
						if (bllclass.isExistClass(uu_key))
						{
							// Skipped terms and failed deletes both leave sucessNum unchanged.
							// Example: for keys A,B,C where B has classes and A and C delete, data
							// is 2.
							continue;
						}
						result = bll.DeleteItem(uu_key);
						if (result)
						{
							sucessNum++;
						}
					}
					js.Accumulate("state", 1);
					js.Accumulate("data", sucessNum);
				}
				catch (Exception)
				{

					js.Accumulate("state", -1);
					js.Accumulate("data", "删除操作失败！是否存在关联信息！");
				}

			}
			Response.Write(js);
			Response.End();
		}
		#endregion
	}
}
