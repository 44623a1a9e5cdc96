/*
 * Serves one page of attendance-type records as JSON to a grid that sends "rows" as the page size
 * and "page" as the page index. It builds a MyQuery over the table's five columns, ordered by
 * at_index and then at_id. BuildQuery adds filters from the other request fields, and PageingQuery
 * returns the page along with the total through its out parameter. The reply holds "total" and a
 * "rows" array whose objects are keyed "id", "at_index", "at_sort", "at_name" and "at_cdate".
 * Without both paging values, no JSON is written.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
//---自定义 加载
using Jayrock.Json;
 
using JW_DBUtility;
using JW_DAL;
using JW_BLL;
using JW_Model;

public partial class JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on non-numeric paging values; nothing here catches that.
            int pageSize = int.Parse(Request["rows"].ToString());
            int pageIndex = int.Parse(Request["page"].ToString());
            JsonObject json = new JsonObject();

            int total = 0;
            SOLLAZO_AttendanceType_BLL BLL = new SOLLAZO_AttendanceType_BLL();
            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_AttendanceType_DAL.TableName));

            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_id);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_index);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_sort);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_name);
            query.AddColumn(SOLLAZO_AttendanceType_DAL.at_cdate);

            query.AddOrder(SOLLAZO_AttendanceType_DAL.at_index);
            query.AddOrder(SOLLAZO_AttendanceType_DAL.at_id);

            BuildQuery(query);//过滤条件
            DataTable dt = BLL.PageingQuery(pageIndex, pageSize, query, out total);

            json.Accumulate("total", total); //返回数量
            JsonArray table = new JsonArray();
            // Rows are walked from last to first, so the JSON reverses the page order: a page
            // fetched as at_index 1, 2, 3 is emitted as 3, 2, 1.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                JsonObject row = new JsonObject();
                // The key column is exported as "id", not "at_id".
                row.Accumulate("id", dr[SOLLAZO_AttendanceType_DAL.at_id].ToString());
                row.Accumulate("at_index", dr[SOLLAZO_AttendanceType_DAL.at_index].ToString());
                row.Accumulate("at_sort", dr[SOLLAZO_AttendanceType_DAL.at_sort].ToString());
                row.Accumulate("at_name", dr[SOLLAZO_AttendanceType_DAL.at_name].ToString());
                // ToString gives an empty string for DBNull and formats dates in the server's
                // current culture.
                row.Accumulate("at_cdate", dr[SOLLAZO_AttendanceType_DAL.at_cdate].ToString());
                 
                table.Add(row);
            }

            json.Accumulate("rows", table);
            Response.Write(json);
            Response.End();
        }
    }

    /// <summary>
    /// 根据请求生成查询子句
    /// </summary>
    /// <param name="query"></param>
    public void BuildQuery(MyQuery query)
    {
        
        // Each request field that is present and non-blank after trimming adds one parameter; an
        // absent or blank field adds no filter for its column.
        if(Request["at_id"] != null && Request["at_id"].ToString().Trim() != string.Empty )
            {
                // Values are converted before they are added, so a malformed GUID, integer or date
                // throws here and aborts the request.
                query.AddParam(SOLLAZO_AttendanceType_DAL.at_idParam(), new Guid(Request["at_id"].ToString().Trim()));
            }
        if(Request["at_index"] != null && Request["at_index"].ToString().Trim() != string.Empty )
            {
                query.AddParam(SOLLAZO_AttendanceType_DAL.at_indexParam(), Convert.ToInt32(Request["at_index"].ToString().Trim()));
            }
        if(Request["at_sort"] != null && Request["at_sort"].ToString().Trim() != string.Empty )
            {
                query.AddParam(SOLLAZO_AttendanceType_DAL.at_sortParam(), Convert.ToInt32(Request["at_sort"].ToString().Trim()));
            }
        if(Request["at_name"] != null && Request["at_name"].ToString().Trim() != string.Empty )
            {
                // at_name is the only field added with OperType.Contains; the others use
                // AddParam's default operator.
                query.AddParam(SOLLAZO_AttendanceType_DAL.at_nameParam(), Request["at_name"].ToString().Trim(),OperType.Contains);
            }
        if(Request["at_cdate"] != null && Request["at_cdate"].ToString().Trim() != string.Empty )
            {
                // DateTime.Parse reads the date in the server's current culture.
                query.AddParam(SOLLAZO_AttendanceType_DAL.at_cdateParam(), DateTime.Parse(Request["at_cdate"].ToString().Trim()));
            }
    }
}
