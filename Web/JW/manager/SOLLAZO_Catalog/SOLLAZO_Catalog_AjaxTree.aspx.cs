/*
 * Serves a three-level tree of school years, terms and classes as JSON, one level per request.
 * Page_Load reads the id parameter: with no id it writes the year nodes, with an id ending in "#y"
 * it writes the terms of that year, and with "#t" it writes the classes of that term. Year and
 * term node ids carry their own suffix, so the id the client sends back for an expanded node
 * selects the next level. Each builder writes the array to the response and then ends it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jayrock.Json;
using System.Collections.Generic;
using JW_BLL;
using JW_Model;

public partial class JW_manager_SOLLAZO_Catalog_SOLLAZO_Catalog_AjaxTree : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin check runs before any tree data is read.
        SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin);
        string id = Request["id"] != null ? Request["id"].ToString() : string.Empty;
        //如果是第一次访问，id就会为空，那么需要构造年级树
        if (id == string.Empty)
        {
            // Response.End inside StructureSchoolYear stops the request here, so the split below
            // is not reached for an empty id.
            StructureSchoolYear();
        }
        // For example "abc#y" splits into ["abc","y"], so StructureTerm receives "abc".
        string[] idAndShape = id.Split('#');//分离生成树的id和节点形状
        id = idAndShape[0];
        string shapFlag = idAndShape[1];//形状标识， y 表示年级树 t表示学期树 c表示班级树
        switch (shapFlag)
        {
            case "y": StructureTerm(id);
                break;
            case "t": StructureClass(id);
                break;
            // Any other flag writes nothing to the response.
            default:
                break;
        }
    }
    /// <summary>
    /// 构造年级树
    /// </summary>
    #region 年级树
    public void StructureSchoolYear()
    {
        SOLLAZO_SchoolYear_BLL sc = new SOLLAZO_SchoolYear_BLL();
        List<SOLLAZO_SchoolYear_Model> schoolYearNodeList = sc.GetYearNode();
        JsonArray jArray = new JsonArray();
        foreach (SOLLAZO_SchoolYear_Model syNode in schoolYearNodeList)
        {
            JsonObject childNode = new JsonObject();
            // The "#y" suffix routes a request for this node's children to StructureTerm, where
            // the part before '#' is parsed as a Guid.
            childNode.Accumulate("id", string.Format("{0}#{1}", syNode.sy_id.ToString(), "y"));
            childNode.Accumulate("text", syNode.sy_name);
            JsonObject attributes = new JsonObject();
            attributes.Accumulate("type", "y");
            childNode.Accumulate("attributes", attributes);
            // "closed" leaves the node collapsed, so its children are fetched only when it is
            // expanded.
            childNode.Accumulate("state", "closed");
            childNode.Accumulate("iconCls", "icon-folderManager");
            jArray.Add(childNode);
        }
        Response.Write(jArray);
        Response.End();
    }
    #endregion
    /// <summary>
    /// 构造学期树
    /// </summary>
    #region 学期树
    public void StructureTerm(string year)
    {
        SOLLAZO_Term_BLL term = new SOLLAZO_Term_BLL();
        List<SOLLAZO_Term_Model> termNodeList = term.GetTermNode(new Guid(year));
        JsonArray jArray = new JsonArray();
        foreach (SOLLAZO_Term_Model termNode in termNodeList)
        {
            JsonObject childNode = new JsonObject();
            // The "#t" suffix routes a request for this term's children to StructureClass.
            childNode.Accumulate("id", string.Format("{0}#{1}", termNode.t_id.ToString(), "t"));
            childNode.Accumulate("text", termNode.t_name);
            JsonObject attributes = new JsonObject();
            attributes.Accumulate("type", "t");
            // parent holds the owning year id, without any suffix.
            attributes.Accumulate("parent", termNode.t_syid.ToString());
            childNode.Accumulate("attributes", attributes);
            childNode.Accumulate("state", "closed");
            childNode.Accumulate("iconCls", "icon-folderManager");
            jArray.Add(childNode);
        }
        Response.Write(jArray);
        Response.End();
    }
    #endregion
    #region 班级树
    private void StructureClass(string term)
    {
        SOLLAZO_Class_BLL klass = new SOLLAZO_Class_BLL();
        List<SOLLAZO_Class_Model> classNodeList = klass.GetClassNode(new Guid(term));
        JsonArray jArray = new JsonArray();
        foreach (SOLLAZO_Class_Model classNode in classNodeList)
        {
            JsonObject childNode = new JsonObject();
            // Class ids carry no suffix and the node is "open", since classes are the last level
            // of the tree.
            childNode.Accumulate("id", string.Format("{0}", classNode.c_id.ToString()));
            childNode.Accumulate("text", classNode.c_name);
            JsonObject attributes = new JsonObject();
            attributes.Accumulate("type", "c");
            attributes.Accumulate("parent", classNode.c_tid.ToString());
            childNode.Accumulate("attributes", attributes);
            childNode.Accumulate("state", "open");
            childNode.Accumulate("iconCls", "icon-folderManager");
            jArray.Add(childNode);
        }
        Response.Write(jArray);
        // Ending the response keeps any further page output out of the JSON.
        Response.End();
    }
    #endregion
}
