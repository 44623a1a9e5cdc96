/*
 * Answers a data grid's paging requests with JSON of the form {total, rows}, listing students
 * linked to classes. Page_Load joins the class-student table to the class and student tables,
 * picks the columns, orders by cs_sort then cs_index, and hands the query to BuildQuery.
 * BuildQuery adds one filter for each non-blank request field. An optional id limits the rows to
 * one class before PageingQuery returns the page and fills the total through its out parameter.
 * Each row becomes a JSON object with its dates cut to the date part, and then the response is
 * ended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JW_BLL;
using JW_Model;
using Jayrock.Json;
using JW_DBUtility;
using JW_Common;
using JW_DAL;

public partial class JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_dataview : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);

        // Both rows and page must be present; otherwise the page renders without writing any JSON.
        if (Request["rows"] != null && Request["page"] != null)   //表格交互数据请求
        {
            
            // int.Parse throws on non-numeric values, and nothing here catches it, so the request
            // fails without a JSON reply.
            int pageSize = int.Parse(Request["rows"].ToString()); //每页显示的行数
            int pageIndex = int.Parse(Request["page"].ToString());  //从第N页开始

            JsonObject dataObj = new JsonObject();
            int total = 0;

            SOLLAZO_Class_Student_BLL bll = new SOLLAZO_Class_Student_BLL();
            //数据查询
            MyFrom mfrom = new MyFrom(SOLLAZO_Class_Student_DAL.TableName);
            // Both joins are inner, so a link row whose class or student is missing is left out of
            // both the rows and total.
            mfrom.InnerJoin(SOLLAZO_Class_Student_DAL.TableName, SOLLAZO_Class_DAL.TableName, SOLLAZO_Class_Student_DAL.cs_cid, SOLLAZO_Class_DAL.c_id);
            mfrom.InnerJoin(SOLLAZO_Class_Student_DAL.TableName, SOLLAZO_StudentBasic_DAL.TableName, SOLLAZO_Class_Student_DAL.cs_sbid, SOLLAZO_StudentBasic_DAL.sb_id);

            MyQuery query = new MyQuery(mfrom);


            // The row lookups in the loop below use these same column constants, so each field
            // read there has to be selected here.
            query.AddColumn(SOLLAZO_Class_DAL.c_name);
            query.AddColumn(SOLLAZO_Class_Student_DAL.cs_id);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_index);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_year);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_number);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_id);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_name);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_sex);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_bdate);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_rxdate);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_native);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_lxdh);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_address);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_ybyxx);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_zp);
            query.AddColumn(SOLLAZO_StudentBasic_DAL.sb_cdate);

            query.AddColumn(SOLLAZO_Class_Student_DAL.cs_sort);
            query.AddColumn(SOLLAZO_Class_Student_DAL.cs_index);
            // Rows are sorted by cs_sort, and ties are broken by cs_index.
            query.AddOrder(SOLLAZO_Class_Student_DAL.cs_sort);
            query.AddOrder(SOLLAZO_Class_Student_DAL.cs_index);
            //附加查询条件
            BuildQuery(query);
            
            // A missing or blank id adds no class filter, so links from every class that match the
            // other filters are paged.
            if (Request["id"]!=null && Request["id"].ToString().Trim() != string.Empty)
            {
                string _id = Request["id"].ToString();
                // A malformed id throws in the Guid constructor and is not caught.
                query.AddParam(SOLLAZO_Class_Student_DAL.cs_cidParam(), new Guid(_id));
            }


            // total comes back through the out argument and is sent as the grid's record count,
            // separate from the rows of this page.
            DataTable dsList = bll.PageingQuery(pageIndex, pageSize, query, out total);

            dataObj.Accumulate("total", total); //总记录数

            JsonArray arry = new JsonArray();

            // The loop runs from the last row to the first, so the JSON array lists the page in
            // reverse query order: rows A, B, C come out as C, B, A.
            for (int i = dsList.Rows.Count - 1; i >= 0; i--) //循环添加数据
            {
                DataRow row = dsList.Rows[i];
                JsonObject rowObj = new JsonObject();
                // id carries cs_id, the key of the class-student link row; the student's own key
                // goes out separately as sb_id.
                rowObj.Accumulate("id", row[SOLLAZO_Class_Student_DAL.cs_id].ToString());
                rowObj.Accumulate("c_name", row[SOLLAZO_Class_DAL.c_name].ToString());

                rowObj.Accumulate("sb_index", row[SOLLAZO_StudentBasic_DAL.sb_index].ToString());
                rowObj.Accumulate("sb_id", row[SOLLAZO_StudentBasic_DAL.sb_id].ToString());
                rowObj.Accumulate("sb_year", row[SOLLAZO_StudentBasic_DAL.sb_year].ToString());
                rowObj.Accumulate("sb_number", row[SOLLAZO_StudentBasic_DAL.sb_number].ToString());
                rowObj.Accumulate("sb_name", row[SOLLAZO_StudentBasic_DAL.sb_name].ToString());
                rowObj.Accumulate("sb_sex", row[SOLLAZO_StudentBasic_DAL.sb_sex].ToString());
                // Splitting on a space keeps the first part, so "2001-05-03 0:00:00" becomes
                // "2001-05-03"; the exact text follows the server culture, and a DBNull gives an
                // empty string.
                rowObj.Accumulate("sb_bdate", row[SOLLAZO_StudentBasic_DAL.sb_bdate].ToString().Split(' ')[0]);
                rowObj.Accumulate("sb_rxdate", row[SOLLAZO_StudentBasic_DAL.sb_rxdate].ToString().Split(' ')[0]);
                rowObj.Accumulate("sb_native", row[SOLLAZO_StudentBasic_DAL.sb_native].ToString());
                rowObj.Accumulate("sb_lxdh", row[SOLLAZO_StudentBasic_DAL.sb_lxdh].ToString());
                rowObj.Accumulate("sb_address", row[SOLLAZO_StudentBasic_DAL.sb_address].ToString());
                rowObj.Accumulate("sb_ybyxx", row[SOLLAZO_StudentBasic_DAL.sb_ybyxx].ToString());
                rowObj.Accumulate("sb_zp", row[SOLLAZO_StudentBasic_DAL.sb_zp].ToString());
                // sb_cdate is sent whole, time included, unlike the two dates above.
                rowObj.Accumulate("sb_cdate", row[SOLLAZO_StudentBasic_DAL.sb_cdate].ToString());

                arry.Add(rowObj);
            }
            dataObj.Accumulate("rows", arry);

            // Response.End stops the page after the JSON, so no markup follows it.
            Response.Write(dataObj);
            Response.End();
        }

    }

    /// <summary>
    /// 构建查询条件
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        
        // Each filter is added only when its field is present and not blank, so an empty search
        // field leaves that column unfiltered.
        if (Request["sb_id"] != null && Request["sb_id"].ToString().Trim() != String.Empty)
        {
            // sb_id must be Guid text; a malformed value throws and is not caught here.
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_idParam(), new Guid(Request["sb_id"].ToString().Trim()));
        }
        if (Request["sb_index"] != null && Request["sb_index"].ToString().Trim() != String.Empty)
        {
            // Convert.ToInt32 throws on non-numeric text such as "abc".
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_indexParam(), Convert.ToInt32(Request["sb_index"].ToString().Trim()));
        }
        if (Request["sb_year"] != null && Request["sb_year"].ToString().Trim() != String.Empty)
        {
            // sb_year is matched as trimmed text and is not converted to a number.
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_yearParam(), Request["sb_year"].ToString().Trim());
        }
                if (Request["sb_number"] != null && Request["sb_number"].ToString().Trim() != String.Empty)
        {
            // Number and name pass OperType.Contains, while the other text filters here call
            // AddParam with no operator.
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_numberParam(), Request["sb_number"].ToString().Trim(), OperType.Contains);
        }
        if (Request["sb_name"] != null && Request["sb_name"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nameParam(), Request["sb_name"].ToString().Trim(), OperType.Contains);
        }
        if (Request["sb_sex"] != null && Request["sb_sex"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_sexParam(), Request["sb_sex"].ToString().Trim());
        }

        if (Request["sb_bdate"] != null && Request["sb_bdate"].ToString().Trim() != String.Empty)
        {
            // DateTime.Parse uses the server's current culture, so the accepted date format
            // depends on it, and text it cannot read throws.
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_bdateParam(), DateTime.Parse(Request["sb_bdate"].ToString().Trim()));
        }

        if (Request["sb_rxdate"] != null && Request["sb_rxdate"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_rxdateParam(), DateTime.Parse(Request["sb_rxdate"].ToString().Trim()));
        }
        if (Request["sb_native"] != null && Request["sb_native"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_nativeParam(), Request["sb_native"].ToString().Trim());
        }
        if (Request["sb_lxdh"] != null && Request["sb_lxdh"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_lxdhParam(), Request["sb_lxdh"].ToString().Trim());
        }
        if (Request["sb_address"] != null && Request["sb_address"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_addressParam(), Request["sb_address"].ToString().Trim());
        }
        if (Request["sb_ybyxx"] != null && Request["sb_ybyxx"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_ybyxxParam(), Request["sb_ybyxx"].ToString().Trim());
        }
        if (Request["sb_zp"] != null && Request["sb_zp"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_zpParam(), Request["sb_zp"].ToString().Trim());
        }
        // sb_cdate is parsed the same way; text with no time part gives a midnight value for the
        // filter.
        if (Request["sb_cdate"] != null && Request["sb_cdate"].ToString().Trim() != String.Empty)
        {
            query.AddParam(SOLLAZO_StudentBasic_DAL.sb_cdateParam(), DateTime.Parse(Request["sb_cdate"].ToString().Trim()));
        }

    }
}
