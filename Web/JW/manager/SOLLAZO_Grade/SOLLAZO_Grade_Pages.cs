/*
 * Four ASP.NET Web Forms pages manage grade-segment records: an edit form, a JSON delete endpoint,
 * a JSON paged-list endpoint and an insert form, all working through SOLLAZO_Grade_BLL. Every
 * Page_Load starts by calling SOLLAZO_TeacherBasic_BLL.NotLoginBack with the Admin value before
 * reading any request data. The edit and insert forms reject names over 50 characters and
 * non-integer sort values, then write the model. On success they run script that reloads the
 * opener window. The edit page keeps the record id in ViewState between its first load and its
 * postback, while the delete and list endpoints each write one JsonObject and end the response.
 */
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Jayrock.Json;
using JW_BLL;
using JW_DAL;
using JW_DBUtility;
using JW_Model;

/// <summary>
/// Edit form for one existing grade record, identified by the id query-string value on the first
/// request.
/// </summary>
public class JW_manager_SOLLAZO_Grade_SOLLAZO_Grade_Edit : Page, IRequiresSessionState
{
    protected HtmlHead Head1;

    protected TextBox txtg_name;

    protected RequiredFieldValidator rfvg_name;

    protected TextBox txtg_sort;

    protected RequiredFieldValidator rfvg_sort;

    protected RegularExpressionValidator revg_sort;

    protected Button btnSubmit;

    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // The id is kept in ViewState because btnSubmit_Click runs on a postback and reads
                // the key from there. new Guid throws a FormatException if the value is not a
                // valid Guid.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
                SOLLAZO_Grade_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                // A null name is shown as an empty text box rather than causing an exception.
                txtg_name.Text = model.g_name != null ? model.g_name.ToString() : string.Empty;
                txtg_sort.Text = model.g_sort.ToString();
                return;
            }
            // Reached only on a first load without id; Response.End stops the page, so the form is
            // never rendered without a key.
            Response.Write("无效参数！");
            Response.End();
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The raw text length is checked so a name over 50 characters gets a message showing its
        // actual length, e.g. 62 characters produces "当前62字符".
        if (txtg_name.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "年级段最多只能填写50个字符！当前" + txtg_name.Text.Length + "字符");
            return;
        }
        int sortValue = 0;
        // TryParse rejects text such as "1.5", "abc" or values beyond Int32 range, so the later
        // int.Parse cannot throw.
        if (!int.TryParse(txtg_sort.Text, out sortValue))
        {
            JW_Common.MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return;
        }
        string name = JW_Common.PageValidate.InputText(txtg_name.Text, 50);
        int sort = int.Parse(txtg_sort.Text);
        DateTime now = DateTime.Now;
        SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
        // The stored record is loaded again so fields not on the form, such as g_index, keep their
        // values. g_cdate is overwritten with the current time on every edit.
        SOLLAZO_Grade_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        model.g_name = name;
        model.g_sort = sort;
        model.g_cdate = now;
        bool updated = bll.Update(model);
        if (updated)
        {
            // On success the popup closes itself and asks its opener window to reload.
            JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
            return;
        }
        JW_Common.MessageBox.Show(this, "错误！保存失败");
    }
}

/// <summary>
/// JSON endpoint that deletes either one record (deleteKey) or several (deleteList) and replies
/// with state 1 or -1 and a data value.
/// </summary>
public class JW_manager_SOLLAZO_Grade_SOLLAZO_Grade_Delete : Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        // deleteKey is checked first and ends the response, so a request carrying both parameters
        // never reaches the list branch.
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
            JsonObject result = new JsonObject();
            try
            {
                // A malformed Guid throws inside the try, so it is reported with the same
                // related-information message as a database failure.
                bool deleted = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (deleted)
                {
                    result.Accumulate("state", 1);
                    result.Accumulate("data", "已删除该项!");
                }
                else
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                result.Accumulate("state", -1);
                result.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
            Response.Write(result);
            Response.End();
            return;
        }
        if (Request["deleteList"] != null)
        {
            SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
            JsonObject result = new JsonObject();
            string list = Request["deleteList"].ToString().Trim();
            // A list that is blank after trimming is rejected without calling the BLL.
            if (list.Trim() == string.Empty)
            {
                result.Accumulate("state", -1);
                result.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Keys are split on commas and passed as strings; "a,,b" yields three entries,
                    // one of them empty. The returned count becomes the data value.
                    string[] keys = list.Split(new char[] { ',' });
                    int count = bll.DeleteList(keys);
                    result.Accumulate("state", 1);
                    result.Accumulate("data", count);
                }
                catch (Exception)
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(result);
            Response.End();
        }
    }
}

/// <summary>
/// JSON endpoint returning one page of grade records with the total count, optionally filtered by
/// BuildQuery.
/// </summary>
public class JW_manager_SOLLAZO_Grade_SOLLAZO_Grade_dataview : Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        // Both rows and page are required; without them the page writes nothing of its own.
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse is not guarded, so non-numeric paging values throw.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject result = new JsonObject();
            int total = 0;
            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Grade_DAL.TableName));
            query.AddColumn(SOLLAZO_Grade_DAL.g_id);
            query.AddColumn(SOLLAZO_Grade_DAL.g_index);
            query.AddColumn(SOLLAZO_Grade_DAL.g_name);
            query.AddColumn(SOLLAZO_Grade_DAL.g_sort);
            query.AddColumn(SOLLAZO_Grade_DAL.g_cdate);
            // Ordering by g_sort, then g_index, then g_id gives a fixed order even when sort
            // values repeat.
            query.AddOrder(SOLLAZO_Grade_DAL.g_sort);
            query.AddOrder(SOLLAZO_Grade_DAL.g_index);
            query.AddOrder(SOLLAZO_Grade_DAL.g_id);
            BuildQuery(query);
            DataTable table = new SOLLAZO_Grade_BLL().PageingQuery(page, rows, query, out total);
            result.Accumulate("total", total);
            JsonArray items = new JsonArray();
            // The loop walks from the last row to the first, so the JSON rows come out in reverse
            // of the table order. Rows with g_sort 1, 2, 3 are sent as 3, 2, 1.
            for (int i = table.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = table.Rows[i];
                JsonObject item = new JsonObject();
                item.Accumulate("id", row[SOLLAZO_Grade_DAL.g_id].ToString());
                item.Accumulate("g_index", row[SOLLAZO_Grade_DAL.g_index].ToString());
                item.Accumulate("g_name", row[SOLLAZO_Grade_DAL.g_name].ToString());
                item.Accumulate("g_sort", row[SOLLAZO_Grade_DAL.g_sort].ToString());
                item.Accumulate("g_cdate", row[SOLLAZO_Grade_DAL.g_cdate].ToString());
                items.Add(item);
            }
            result.Accumulate("rows", items);
            Response.Write(result);
            Response.End();
        }
    }

    /// <summary>
    /// Adds an equality filter for each query-string field that is present and non-blank. A value
    /// that fails Guid, Int32 or DateTime conversion throws.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["g_id"] != null && Request["g_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Grade_DAL.g_idParam(), new Guid(Request["g_id"].ToString().Trim()), OperType.Equals);
        }
        if (Request["g_index"] != null && Request["g_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Grade_DAL.g_indexParam(), Convert.ToInt32(Request["g_index"].ToString().Trim()), OperType.Equals);
        }
        if (Request["g_name"] != null && Request["g_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Grade_DAL.g_nameParam(), Request["g_name"].ToString().Trim(), OperType.Equals);
        }
        if (Request["g_sort"] != null && Request["g_sort"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Grade_DAL.g_sortParam(), Convert.ToInt32(Request["g_sort"].ToString().Trim()), OperType.Equals);
        }
        if (Request["g_cdate"] != null && Request["g_cdate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Grade_DAL.g_cdateParam(), DateTime.Parse(Request["g_cdate"].ToString().Trim()), OperType.Equals);
        }
    }
}

/// <summary>
/// Form that creates a new grade record. It can either stay open for further entries or close after
/// saving.
/// </summary>
public class JW_manager_SOLLAZO_Grade_SOLLAZO_Grade_Insert : Page, IRequiresSessionState
{
    protected HtmlHead Head1;

    protected TextBox txtg_name;

    protected RequiredFieldValidator rfvg_name;

    protected TextBox txtg_sort;

    protected RequiredFieldValidator rfvg_sort;

    protected RegularExpressionValidator revg_sort;

    protected Button btnSubmit;

    protected Button btnClose;

    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        if (!IsPostBack)
        {
            // Only on the first load, so a sort value typed by the user is not replaced on
            // postback.
            GetMaxSort();
        }
    }

    public void GetMaxSort()
    {
        SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
        // Pre-fills the next sort value; if the current maximum is 7 the box shows 8.
        txtg_sort.Text = (bll.GetMaxSort() + 1).ToString();
    }

    /// <summary>
    /// Saves and leaves the window open, reloading the opener with 'last'. State 3 needs no message
    /// here because Save has already shown one.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int state = Save();
        if (state == 1)
        {
            JW_Common.MessageBox.ResponseScript(this, "window.opener.reload('last');");
            return;
        }
        if (state == 2)
        {
            JW_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// Same as btnSubmit_Click, except that on success the window also closes.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int state = Save();
        if (state == 1)
        {
            JW_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
            return;
        }
        if (state == 2)
        {
            JW_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// Returns 1 when Add succeeded, 2 when Add returned false and 3 after showing a validation
    /// message.
    /// </summary>
    private int Save()
    {
        if (txtg_name.Text.Length > 50)
        {
            JW_Common.MessageBox.Show(this.Page, "年级段最多只能填写50个字符！当前" + txtg_name.Text.Length + "字符");
            return 3;
        }
        int sortValue = 0;
        if (!int.TryParse(txtg_sort.Text, out sortValue))
        {
            JW_Common.MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return 3;
        }
        string name = JW_Common.PageValidate.InputText(txtg_name.Text, 50);
        int sort = int.Parse(txtg_sort.Text);
        DateTime now = DateTime.Now;
        SOLLAZO_Grade_Model model = new SOLLAZO_Grade_Model();
        SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
        // The key is generated here rather than taken from the form, so each call creates a new
        // record.
        model.g_id = Guid.NewGuid();
        model.g_name = name;
        model.g_sort = sort;
        model.g_cdate = now;
        bool added = bll.Add(model);
        if (!added)
        {
            return 2;
        }
        return 1;
    }
}
