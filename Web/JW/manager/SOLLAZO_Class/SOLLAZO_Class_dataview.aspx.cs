/*
 * Serves one page of class rows as JSON for a paged grid. The rows and page parameters give the
 * page size and page number. The class table is joined to term, school year and grade, and the
 * results are ordered by year, term, grade and class sort. BuildQuery then filters them from
 * optional request parameters, and PageingQuery pages them and also returns the total count.
 * Requests without both paging parameters get no JSON.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_DBUtility;
using JW_Common;
using JW_Model;
using JW_BLL;
using JW_DAL;
using Jayrock.Json;

public partial class JW_manager_SOLLAZO_Class_SOLLAZO_Class_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both the Admin and Teacher values are passed here, while the other pages pass only
        // Admin.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["rows"] != null && Request["page"] != null) {
            // Non-numeric rows or page values make int.Parse throw, and nothing on this page
            // catches it.
            int pageLength=int.Parse( Request["rows"].ToString());//请求行数
            int pageIndex = int.Parse(Request["page"].ToString());//第几页
             JsonObject dataJson = new JsonObject();
            int totalCount = 0;

            SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
            JW_DBUtility.MyFrom from = new MyFrom(SOLLAZO_Class_DAL.TableName);
            // These are inner joins, so they drop any class whose term, whose term's school year,
            // or whose grade has no matching row.
            from.InnerJoin(SOLLAZO_Class_DAL.TableName,SOLLAZO_Term_DAL.TableName,SOLLAZO_Class_DAL.c_tid,SOLLAZO_Term_DAL.t_id);
            from.InnerJoin(SOLLAZO_Term_DAL.TableName, SOLLAZO_SchoolYear_DAL.TableName, SOLLAZO_Term_DAL.t_syid, SOLLAZO_SchoolYear_DAL.sy_id);
            from.InnerJoin(SOLLAZO_Class_DAL.TableName,SOLLAZO_Grade_DAL.TableName,SOLLAZO_Class_DAL.c_grade,SOLLAZO_Grade_DAL.g_id);
            JW_DBUtility.MyQuery query = new JW_DBUtility.MyQuery(from);
            query.AddColumn(SOLLAZO_Class_DAL.c_id);
            query.AddColumn(SOLLAZO_Term_DAL.t_name);
            query.AddColumn(SOLLAZO_Grade_DAL.g_name);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
            query.AddColumn(SOLLAZO_Class_DAL.c_index);
            query.AddColumn(SOLLAZO_Class_DAL.c_name);
            query.AddColumn(SOLLAZO_Class_DAL.c_sort);
            query.AddColumn(SOLLAZO_Class_DAL.c_cdate);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_index);
            query.AddColumn(SOLLAZO_Term_DAL.t_index);
            query.AddColumn(SOLLAZO_Grade_DAL.g_index);
            // The orders apply in the sequence they are added: school year index first, then term
            // index, grade index and class sort.
            query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_index);
            query.AddOrder(SOLLAZO_Term_DAL.t_index);
            query.AddOrder(SOLLAZO_Grade_DAL.g_index);
            query.AddOrder(SOLLAZO_Class_DAL.c_sort);
            // Filters are added before PageingQuery runs, so they are already on the query it
            // pages.
            BuildQuery(query);
            DataTable dt = bll.PageingQuery(pageIndex, pageLength, query , out  totalCount);
            dataJson.Accumulate("total", totalCount);
            JsonArray dataArray=new JsonArray();
            // Rows are read from last to first, so the JSON array reverses the table's order:
            // table rows A, B, C become [C, B, A].
            for (int i = dt.Rows.Count - 1; i >= 0; i--) {
                DataRow row = dt.Rows[i];
                JsonObject rowJson = new JsonObject();
                rowJson.Accumulate("id", row[SOLLAZO_Class_DAL.c_id ].ToString() );
				rowJson.Accumulate("sy_name", row[SOLLAZO_SchoolYear_DAL.sy_name ].ToString() );
				rowJson.Accumulate("t_name", row[SOLLAZO_Term_DAL.t_name].ToString());
				rowJson.Accumulate("g_name", row[SOLLAZO_Grade_DAL.g_name].ToString());
				rowJson.Accumulate("c_name", row[SOLLAZO_Class_DAL.c_name].ToString());
				// The date value is turned into text using the server's current culture.
				rowJson.Accumulate("c_cdate", row[SOLLAZO_Class_DAL.c_cdate].ToString());
				rowJson.Accumulate("c_sort", row[SOLLAZO_Class_DAL.c_sort].ToString());
                dataArray.Add(rowJson);
            }
            dataJson.Accumulate("rows", dataArray);
            Response.Write(dataJson);
            Response.End();
       
        }
   
    }
   /// <summary>
   /// 构造查询
   /// </summary>
   /// <param name="query"></param>
    public void BuildQuery(JW_DBUtility.MyQuery query) {
		// Each filter is added only when its parameter is present and not blank after trimming. An
		// omitted parameter leaves that column unfiltered.
		if (Request["c_id"] != null && Request["c_id"].ToString().Trim() != string.Empty)
		{
			// A value that is not a valid Guid throws a FormatException, which neither this method
			// nor Page_Load catches. The same holds for c_tid and c_grade.
			query.AddParam(SOLLAZO_Class_DAL.c_idParam(), new Guid( Request["c_id"].ToString().Trim() ), JW_DBUtility.OperType.Equals);
		}
		if (Request["c_tid"] != null && Request["c_tid"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Class_DAL.c_tidParam(), new Guid( Request["c_tid"].ToString().Trim() ), JW_DBUtility.OperType.Equals);
		}
         if (Request["c_grade"] != null && Request["c_grade"].ToString().Trim() != string.Empty)
 {
          query.AddParam(SOLLAZO_Class_DAL.c_gradeParam(), new Guid( Request["c_grade"].ToString().Trim() ), JW_DBUtility.OperType.Equals);
 }
		if (Request["c_index"] != null && Request["c_index"].ToString().Trim() != string.Empty)
		{
			// Convert.ToInt32 throws on text that is not an integer, as it does for c_sort below.
			query.AddParam(SOLLAZO_Class_DAL.c_indexParam(), Convert.ToInt32( Request["c_index"].ToString().Trim()),OperType.Equals);
		}
		if (Request["c_name"] != null && Request["c_name"].ToString().Trim() != string.Empty)
		{
			// The name is the only filter matched with Contains; all the others use Equals.
			query.AddParam(SOLLAZO_Class_DAL.c_nameParam(),Request["c_name"].ToString().Trim(),OperType .Contains);
		}
		if (Request["c_sort"] != null && Request["c_sort"].ToString().Trim() != string.Empty)
		{
			query.AddParam(SOLLAZO_Class_DAL.c_sortParam(), Convert.ToInt32( Request["c_sort"].ToString().Trim()),OperType.Equals);
		}
		if (Request["c_cdate"] != null && Request["c_cdate"].ToString().Trim() != string.Empty)
		{
			// DateTime.Parse reads the text under the server's current culture and throws on text
			// it cannot read.
			query.AddParam(SOLLAZO_Class_DAL.c_cdateParam(), DateTime.Parse( Request["c_cdate"].ToString().Trim()),OperType.Equals);
		}
    }
}
