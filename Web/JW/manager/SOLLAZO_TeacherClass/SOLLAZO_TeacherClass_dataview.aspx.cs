/*
 * Serves tree nodes as a JSON array, one level for each request, and the id suffix picks the next
 * level. With no id it returns school years whose ids end in "#y". An id ending in "#y" returns
 * that year's terms, whose ids end in "#t". An id ending in "#t" returns the term's classes with
 * their teacher names. Each builder writes its array and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JW_BLL;
using JW_Model;
using Jayrock.Json;
using JW_Common;
using System.Text;
using System.Collections.Generic;

public partial class JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        string id = Request["id"] != null ? Request["id"].ToString() : string.Empty;
        // StructureSchoolYear ends the response, so the split below never runs for an empty id.
        if (id == string.Empty)
        {
            StructureSchoolYear();
        }

        var idAndType = id.Split('#');
        id = idAndType[0];
        // An id with no '#' gives a one-element array, so this index throws
        // IndexOutOfRangeException.
        string nodeType = idAndType[1];
        switch (nodeType)
        {
            case "y":
                StructureTerm(id);
                break;
            case "t":
                StructureClass(id);
                break;
            // Any other suffix writes nothing, and the page renders normally.
            default:
                break;
        }
    }

    /// <summary>
    /// 结构学年树
    /// </summary>
    public void StructureSchoolYear()
    {
        SOLLAZO_SchoolYear_BLL yearBll = new SOLLAZO_SchoolYear_BLL();
        List<SOLLAZO_SchoolYear_Model> yearNode = yearBll.GetYearNode();
        JsonArray jsa = new JsonArray();
        foreach (var model in yearNode)
        {
            JsonObject jso = new JsonObject();
            // The "#y" suffix sends a later request for this node to StructureTerm; teacher is
            // empty so every node carries the field.
            jso.Accumulate("id", string.Format("{0}#y", model.sy_id.ToString()));
            jso.Accumulate("text", model.sy_name);
            jso.Accumulate("c_date", model.sy_cdate.ToString());
            jso.Accumulate("teacher", "");
            // Year and term nodes are marked "closed", while class nodes are marked "open".
            jso.Accumulate("state", "closed");
            jso.Accumulate("iconCls", "icon-folderManager");
            jsa.Add(jso);
        }

        Response.Write(jsa);
        Response.End();
    }

    /// <summary>
    /// 结构学期树
    /// </summary>
    /// <param name="year">S_SOLLAZO_Year的ID</param>
    public void StructureTerm(string year)
    {
        SOLLAZO_Term_BLL termbll = new SOLLAZO_Term_BLL();
        // new Guid throws for a malformed year id.
        List<SOLLAZO_Term_Model> termNode = termbll.GetTermNode(new Guid(year));

        JsonArray jsa = new JsonArray();
        foreach (var model in termNode)
        {
            JsonObject jso = new JsonObject();
            // The "#t" suffix sends a later request for this node to StructureClass.
            jso.Accumulate("id", string.Format("{0}#t", model.t_id.ToString()));
            jso.Accumulate("text", model.t_name);
            jso.Accumulate("c_date", model.t_cdate.ToString());
            jso.Accumulate("teacher", "");
            jso.Accumulate("state", "closed");
            jso.Accumulate("iconCls", "icon-folderManager");
            jsa.Add(jso);
        }

        Response.Write(jsa);
        Response.End();
    }

    /// <summary>
    /// 结构班级树
    /// </summary>
    /// <param name="term">S_SOLLAZO_Term的ID</param>
    private void StructureClass(string term)
    {
        SOLLAZO_Class_BLL bll = new SOLLAZO_Class_BLL();
        // new Guid throws for a malformed term id.
        List<SOLLAZO_Class_Model> classNode = bll.GetClassNode(new Guid(term));

        JsonArray jsa = new JsonArray();
        SOLLAZO_TeacherClass_BLL tbll = new SOLLAZO_TeacherClass_BLL();
        var sb = new StringBuilder();
        foreach (var model in classNode)
        {
            JsonObject jso = new JsonObject();
            // Class ids carry no suffix; the "type" value "c" marks these nodes instead.
            jso.Accumulate("id", string.Format("{0}", model.c_id.ToString()));
            jso.Accumulate("text", model.c_name);
            jso.Accumulate("c_date", model.c_cdate.ToString());
            // getTeacher is called once for each class, so a term with n classes makes n extra
            // lookups.
            var teachers = tbll.getTeacher(model.c_id);
            // One builder is reused across classes and cleared here, so names from one class never
            // carry into the next.
            sb = sb.Remove(0, sb.Length);
            foreach (var m in teachers)
            {
                // Each name is followed by a comma, so two teachers give "A,B," and a class with
                // none gives an empty string.
                sb.Append(m.tb_name);
                sb.Append(",");
            }
            jso.Accumulate("type", "c");
            jso.Accumulate("teacher", sb.ToString());
            // parent carries the class's c_tid value.
            jso.Accumulate("parent", model.c_tid);
            jso.Accumulate("state", "open");
            jso.Accumulate("iconCls", "icon-folderManager");
            jsa.Add(jso);
        }

        Response.Write(jsa);
        Response.End();
    }
}
