/*
 * Answers paged grid requests for comments as JSON of the form {"total": n, "rows": [...]}.
 * Page_Load responds only when both rows and page are present. It joins comments to student
 * records, selects the listed columns, orders by c_index then c_id, lets BuildQuery add filters
 * from other request fields, and adds an optional class filter from id. It then runs a paged query
 * that also reports a count, and each row is written with every value turned to a string.
 */
using System;
using System.Data;

public partial class JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_dataview : System.Web.UI.Page
{
    
    
    #region 元数据
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        JW_BLL.SOLLAZO_TeacherBasic_BLL.NotLoginBack(JW_BLL.SOLLAZO_TeacherBasic_BLL.Admin, JW_BLL.SOLLAZO_TeacherBasic_BLL.Teacher);
        if (Request["rows"] != null && Request["page"] != null)
        {

          
            // Both values go through int.Parse, so a non-numeric rows or page throws without being
            // caught.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JW_BLL.SOLLAZO_Comment_BLL BLL = new JW_BLL.SOLLAZO_Comment_BLL();

            //组合表的查询
            JW_DBUtility.MyFrom mfrom = new JW_DBUtility.MyFrom(JW_DAL.SOLLAZO_Comment_DAL.TableName);
            // The inner join keeps only comments whose c_sbid matches an sb_id in the student
            // table, which is what makes sb_name and sb_number available for the columns and
            // filters.
            mfrom.InnerJoin(JW_DAL.SOLLAZO_Comment_DAL.TableName, JW_DAL.SOLLAZO_StudentBasic_DAL.TableName
                            , JW_DAL.SOLLAZO_Comment_DAL.c_sbid, JW_DAL.SOLLAZO_StudentBasic_DAL.sb_id);
            
            JW_DBUtility.MyQuery query = new JW_DBUtility.MyQuery(mfrom);
            query.AddColumn(JW_DAL.SOLLAZO_Comment_DAL.c_id);
            query.AddColumn(JW_DAL.SOLLAZO_Comment_DAL.c_index);
            query.AddColumn(JW_DAL.SOLLAZO_Comment_DAL.c_sort);
            query.AddColumn(JW_DAL.SOLLAZO_Comment_DAL.c_content);
            query.AddColumn(JW_DAL.SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(JW_DAL.SOLLAZO_StudentBasic_DAL.sb_number);
            query.AddColumn(JW_DAL.SOLLAZO_Comment_DAL.c_cdate);

            query.AddOrder(JW_DAL.SOLLAZO_Comment_DAL.c_index);
            query.AddOrder(JW_DAL.SOLLAZO_Comment_DAL.c_id);

            BuildQuery(query);

            // The id parameter here is the class id, matched exactly against c_cid; a blank id
            // leaves comments from all classes in the result.
            if (Request["id"] != null && Request["id"].ToString().Trim() != string.Empty)
            {
                query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_cidParam()
                    , new Guid(Request["id"].ToString().Trim())
                    , JW_DBUtility.OperType.Equals);
            }
            

            int count = 0;
            // count is filled through the out parameter and becomes the total field of the reply.
            DataTable table = BLL.PageingQuery(page, rows, query, out count);

            //记入总计
            Jayrock.Json.JsonObject TotalObj = new Jayrock.Json.JsonObject();
            TotalObj.Accumulate("total", count);
           
            //开始 记入行
            Jayrock.Json.JsonArray JsonArr = new Jayrock.Json.JsonArray();
            // Walks the table from its last row to its first, so the JSON lists rows in reverse of
            // the returned order; with three rows, rows[0] is table row 2 and rows[2] is table row
            // 0.
            for (int i = table.Rows.Count-1; i >=0; i--)
            {
                DataRow dr = table.Rows[i];

                Jayrock.Json.JsonObject DataObj = new Jayrock.Json.JsonObject();

                // ToString turns a DBNull value into an empty string, so missing fields appear as
                // "" rather than null.
                DataObj.Accumulate("id", dr[JW_DAL.SOLLAZO_Comment_DAL.c_id].ToString());
                DataObj.Accumulate("c_index", dr[JW_DAL.SOLLAZO_Comment_DAL.c_index].ToString());
                DataObj.Accumulate("c_sort", dr[JW_DAL.SOLLAZO_Comment_DAL.c_sort].ToString());
                DataObj.Accumulate("c_content", dr[JW_DAL.SOLLAZO_Comment_DAL.c_content].ToString());
                DataObj.Accumulate("sb_name", dr[JW_DAL.SOLLAZO_StudentBasic_DAL.sb_name].ToString());
                DataObj.Accumulate("sb_number", dr[JW_DAL.SOLLAZO_StudentBasic_DAL.sb_number].ToString());
                DataObj.Accumulate("c_cdate", dr[JW_DAL.SOLLAZO_Comment_DAL.c_cdate].ToString());
                JsonArr.Add(DataObj);

            }

            TotalObj.Accumulate("rows", JsonArr);
            //结束记入行

            Response.Write(TotalObj);
            Response.End();
        }
    }
    /// <summary>
    /// Adds one filter for each request field that is present and not blank. Name and number use a
    /// Contains match, so sb_name=Li also matches longer names holding Li; every other field uses
    /// Equals, including c_content. Guid, integer and date fields are parsed before use and throw
    /// on malformed input.
    /// </summary>
    public void BuildQuery(JW_DBUtility.MyQuery query)
    {
      
        if (Request["sb_name"] != null && Request["sb_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_StudentBasic_DAL.sb_nameParam()
                , Request["sb_name"].ToString().Trim()
                , JW_DBUtility.OperType.Contains);

        }
        if (Request["sb_number"] != null && Request["sb_number"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_StudentBasic_DAL.sb_numberParam()
                , Request["sb_number"].ToString().Trim()
                , JW_DBUtility.OperType.Contains);

        }
        if (Request["c_sbid"] != null && Request["c_sbid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_sbidParam()
                , new Guid(Request["c_sbid"].ToString().Trim())
                , JW_DBUtility.OperType.Equals);

        }
        if (Request["c_id"] != null && Request["c_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_idParam()
                , new Guid(Request["c_id"].ToString().Trim())
                , JW_DBUtility.OperType.Equals);

        }
        if (Request["c_index"] != null && Request["c_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_indexParam()
                , Convert.ToInt32(Request["c_index"].ToString().Trim())
                , JW_DBUtility.OperType.Equals);

        }
        if (Request["c_sort"] != null && Request["c_sort"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_sortParam()
                , Convert.ToInt32(Request["c_sort"].ToString().Trim())
                , JW_DBUtility.OperType.Equals);

        }
        if (Request["c_content"] != null && Request["c_content"].ToString().Trim() != string.Empty)
        {
            query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_contentParam()
                , Request["c_content"].ToString().Trim()
                , JW_DBUtility.OperType.Equals);

        }
        if (Request["c_cdate"] != null && Request["c_cdate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse reads the text using the current culture settings.
            query.AddParam(JW_DAL.SOLLAZO_Comment_DAL.c_cdateParam()
                , DateTime.Parse(Request["c_cdate"].ToString().Trim())
                , JW_DBUtility.OperType.Equals);

        }

    }
}
