/*
 * Returns one page of school years as JSON for a grid. It runs only when the request has both rows
 * (the page size) and page (the page number); otherwise it writes nothing. It builds a query over
 * five columns ordered by index and then id, lets BuildQuery add filters from any non-blank
 * request values, and asks the BLL for that page together with the total number of matches. The
 * output holds total and rows, and each row uses its column name as the key, except that the id
 * column is sent as id.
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
using JW_DAL;
using JW_Model;
using JW_DBUtility;
using Jayrock.Json;
using System.Data.SqlClient;
using JW_Common;
public partial class JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_dataview : System.Web.UI.Page
{
     protected void Page_Load(object sender, EventArgs e)
     {
         SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
         if (Request["rows"] != null && Request["page"] != null)
         {
             // Values that are not numbers make int.Parse throw.
             var limit = int.Parse(Request["rows"].ToString());
             var curr = int.Parse(Request["page"].ToString());

             JsonObject jo = new JsonObject();
             int totalCount = 0;
             var bll = new SOLLAZO_SchoolYear_BLL();
             var query =new MyQuery(new MyFrom(SOLLAZO_SchoolYear_DAL.TableName));

                query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_id);
                query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_index);
                query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
                query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_sort);
                query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_cdate);

                query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_index);
                          // Ordering by id after index gives rows with the same index a fixed
                          // order across pages.
                          query.AddOrder(SOLLAZO_SchoolYear_DAL.sy_id);

             BuildQuery(query);
             // totalCount receives the number of all matching records, not only the rows on this
             // page.
             DataTable pageTable = bll.PageingQuery(curr, limit, query, out totalCount);

             jo.Accumulate("total", totalCount);

             JsonArray data = new JsonArray();
             // Rows are read from last to first, so the JSON array is in the reverse of the query
             // order.
             for (int i = pageTable.Rows.Count - 1; i >= 0; i-- )
             {
                 DataRow dr = pageTable.Rows[i];
                 var row = new JsonObject();
                 
               // This key is id rather than sy_id, unlike the other columns.
               row.Accumulate("id",dr[SOLLAZO_SchoolYear_DAL.sy_id].ToString());
               row.Accumulate("sy_index",dr[SOLLAZO_SchoolYear_DAL.sy_index].ToString());
               row.Accumulate("sy_name",dr[SOLLAZO_SchoolYear_DAL.sy_name].ToString());
               row.Accumulate("sy_sort",dr[SOLLAZO_SchoolYear_DAL.sy_sort].ToString());
               row.Accumulate("sy_cdate",dr[SOLLAZO_SchoolYear_DAL.sy_cdate].ToString());

                 data.Add(row);
             }
             jo.Accumulate("rows",data);
           
             Response.Write(jo);
             Response.End();
         }

    }


  /// <summary>
  /// Adds a filter for each request value that is non-blank after trimming. The name uses Contains
  /// matching and the others use equality. Values are converted to Guid, int or DateTime, and text
  /// that does not convert throws.
  /// </summary>
  public void BuildQuery(MyQuery query)
      {
   
                //序号
            if (!string.IsNullOrEmpty(Request["sy_id"]) && Request["sy_id"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_SchoolYear_DAL.sy_idParam(), 
                        new Guid(Request["sy_id"].ToString().Trim()), OperType.Equals);
            }
            //排序
            if (!string.IsNullOrEmpty(Request["sy_index"]) && Request["sy_index"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_SchoolYear_DAL.sy_indexParam(), 
                        Convert.ToInt32(Request["sy_index"].ToString().Trim()), OperType.Equals);
            }
            //名称
            if (!string.IsNullOrEmpty(Request["sy_name"]) && Request["sy_name"].ToString().Trim() != string.Empty)
            {
                // A name filter matches any record whose name contains the given text.
                query.AddParam(SOLLAZO_SchoolYear_DAL.sy_nameParam(), 
                        Request["sy_name"].ToString().Trim(), OperType.Contains);
            }
            if (!string.IsNullOrEmpty(Request["sy_sort"]) && Request["sy_sort"].ToString().Trim() != string.Empty)
            {
                query.AddParam(SOLLAZO_SchoolYear_DAL.sy_sortParam(), 
                        Convert.ToInt32(Request["sy_sort"].ToString().Trim()), OperType.Equals);
            }
            //创建时间
            if (!string.IsNullOrEmpty(Request["sy_cdate"]) && Request["sy_cdate"].ToString().Trim() != string.Empty)
            {
                // DateTime.Parse reads the text using the server's current culture settings.
                query.AddParam(SOLLAZO_SchoolYear_DAL.sy_cdateParam(), 
                        DateTime.Parse(Request["sy_cdate"].ToString().Trim()), OperType.Equals);
            }
        }
    

}
