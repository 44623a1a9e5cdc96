/*
 * Returns one page of teacher-to-class assignments as grid JSON shaped {"total": n, "rows":
 * [...]}, and only when both rows and page are in the request; otherwise the page renders
 * normally. It builds a query over the teacher-class table joined to the teacher and class tables.
 * BuildQuery then narrows it with optional equality filters taken from the request. PageingQuery
 * runs it and fills totalCount. Each returned row is flattened into a JSON object of strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_Model;
using JW_DBUtility;
using JW_DAL;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_DGDataview : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// Runs first, before any request value is read or any query is built.
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
		if(Request["rows"] != null && Request["page"] != null)
        {
			// int.Parse throws a FormatException for a non-numeric rows or page value, and nothing
			// here catches it.
			int pageSize = int.Parse(Request["rows"].ToString());//rows＝10
            int pageIndex = int.Parse(Request["page"].ToString());//page=1

            JsonObject jo = new JsonObject();
            int totalCount = 0;

            SOLLAZO_TeacherClass_BLL bll = new SOLLAZO_TeacherClass_BLL();

            // tc_tbid is joined to tb_id and tc_cid to c_id, so each row can carry the teacher
            // name and class name.
            MyFrom from = new MyFrom(SOLLAZO_TeacherClass_DAL.TableName);
            from.InnerJoin(SOLLAZO_TeacherClass_DAL.TableName, SOLLAZO_TeacherBasic_DAL.TableName, SOLLAZO_TeacherClass_DAL.tc_tbid, SOLLAZO_TeacherBasic_DAL.tb_id);
            from.InnerJoin(SOLLAZO_TeacherClass_DAL.TableName, SOLLAZO_Class_DAL.TableName, SOLLAZO_TeacherClass_DAL.tc_cid, SOLLAZO_Class_DAL.c_id);
            MyQuery query = new MyQuery(from);

            query.AddColumn(SOLLAZO_TeacherClass_DAL.tc_id);
            query.AddColumn(SOLLAZO_TeacherClass_DAL.tc_sort);
            query.AddColumn(SOLLAZO_TeacherClass_DAL.tc_index); 
            query.AddColumn(SOLLAZO_TeacherClass_DAL.tc_cid);  
            query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_name);
            query.AddColumn(SOLLAZO_Class_DAL.c_name); 
            query.AddColumn(SOLLAZO_TeacherClass_DAL.tc_tbid);  
            query.AddColumn(SOLLAZO_TeacherClass_DAL.tc_cdate);  
            
            // Rows are ordered by tc_index and then by tc_id to break ties.
            query.AddOrder(SOLLAZO_TeacherClass_DAL.tc_index);
            query.AddOrder(SOLLAZO_TeacherClass_DAL.tc_id);
            
            // Filters must be added before PageingQuery is called, so that the page and totalCount
            // both reflect them.
            this.BuildQuery(query);

            DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out totalCount);

            jo.Accumulate("total", totalCount);
            JsonArray list = new JsonArray();
            // Walks the rows from last to first, so the JSON rows come out in the reverse of the
            // tc_index, tc_id order.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                //item是每一行数据，以object型返回，使得生成的json更标准
                JsonObject item = new JsonObject();
                // Every value, including ids and the date, is sent as its ToString text; the key
                // "id" carries tc_id.
                item.Accumulate("id", dr[SOLLAZO_TeacherClass_DAL.tc_id].ToString()); //显示内容
                item.Accumulate("tc_sort", dr[SOLLAZO_TeacherClass_DAL.tc_sort].ToString());//排序
                item.Accumulate("tc_index", dr[SOLLAZO_TeacherClass_DAL.tc_index].ToString());//索引
                item.Accumulate("tc_cid", dr[SOLLAZO_TeacherClass_DAL.tc_cid].ToString());//班级
                item.Accumulate("tc_tbid", dr[SOLLAZO_TeacherClass_DAL.tc_tbid].ToString());//教师
                item.Accumulate("tb_name", dr[SOLLAZO_TeacherBasic_DAL.tb_name].ToString());//教师
                item.Accumulate("c_name", dr[SOLLAZO_Class_DAL.c_name].ToString());//班级
                item.Accumulate("tc_cdate", dr[SOLLAZO_TeacherClass_DAL.tc_cdate].ToString());//操作日期
                list.Add(item);
            }

            //生成Gird格式的Json
            jo.Accumulate("rows", list);

            // Response.End stops page processing, so only the JSON is sent and no page markup
            // follows it.
            Response.Write(jo);
            Response.End();
        }
	}

	/// <summary>
	/// Adds one equality filter for each request field that is present and non-blank after
	/// trimming. GUID fields are parsed with new Guid, integers with Convert.ToInt32 and the date
	/// with DateTime.Parse. Malformed text throws. For example, tc_sort=" 5 " becomes the filter
	/// tc_sort = 5, while tc_sort="  " adds no filter.
	/// </summary>
	public void BuildQuery(MyQuery query)
    {
        if (Request["tc_id"]!=null && Request["tc_id"].ToString().Trim() != string.Empty)
        {
			query.AddParam(SOLLAZO_TeacherClass_DAL.tc_idParam(), new Guid(Request["tc_id"].ToString().Trim()), OperType.Equals);
        }
        if (Request["tc_sort"]!=null && Request["tc_sort"].ToString().Trim() != string.Empty)
        {
			query.AddParam(SOLLAZO_TeacherClass_DAL.tc_sortParam(), Convert.ToInt32(Request["tc_sort"].ToString().Trim()), OperType.Equals);
        }
        if (Request["tc_index"]!=null && Request["tc_index"].ToString().Trim() != string.Empty)
        {
			query.AddParam(SOLLAZO_TeacherClass_DAL.tc_indexParam(), Convert.ToInt32(Request["tc_index"].ToString().Trim()), OperType.Equals);
        }
        if (Request["tc_cid"]!=null && Request["tc_cid"].ToString().Trim() != string.Empty)
        {
			query.AddParam(SOLLAZO_TeacherClass_DAL.tc_cidParam(), new Guid(Request["tc_cid"].ToString().Trim()), OperType.Equals);
        }
        if (Request["tc_tbid"]!=null && Request["tc_tbid"].ToString().Trim() != string.Empty)
        {
			query.AddParam(SOLLAZO_TeacherClass_DAL.tc_tbidParam(), new Guid(Request["tc_tbid"].ToString().Trim()), OperType.Equals);
        }
        if (Request["tc_cdate"]!=null && Request["tc_cdate"].ToString().Trim() != string.Empty)
        {
			query.AddParam(SOLLAZO_TeacherClass_DAL.tc_cdateParam(), DateTime.Parse(Request["tc_cdate"].ToString().Trim()), OperType.Equals);
        }
	}
}
