using System;
using System.Collections.Generic;
using System.Linq;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JW.Tests
{
    public class ClassCatalogueListTests
    {
        private const string M = "/JW/manager/";

        private static SOLLAZO_Class_Model NewClass(Guid tid, Guid gid)
        {
            var m = new SOLLAZO_Class_Model { c_id = Guid.NewGuid(), c_tid = tid, c_grade = gid, c_name = Browser.Unique("班级"), c_sort = 1, c_cdate = DateTime.Now };
            new SOLLAZO_Class_BLL().Add(m);
            return m;
        }

        private static JObject View(Browser b, string kind, string q)
        {
            return JObject.Parse(b.Get(M + "SOLLAZO_" + kind + "/SOLLAZO_" + kind + "_dataview.aspx?rows=10&page=1" + q));
        }

        /// <summary>Jobs 7, 8, 9: add (save and stay, save and close), list, edit, delete, and the refusals each page has.</summary>
        private static void Catalogue(string kind, string p, Func<string> other, string sameNameEdit, string sameNameAdd)
        {
            Browser admin = Browser.Admin();
            string dir = M + "SOLLAZO_" + kind + "/SOLLAZO_" + kind + "_", name = Browser.Unique("名"), mark = Browser.Unique("");
            Assert.Contains("SOLLAZO_" + kind + "_dataview.aspx", admin.Get(M + "SOLLAZO_" + kind + ".aspx"));
            var form = new Dictionary<string, string> { { "txt" + p + "_name", name }, { "txt" + p + "_sort", "x" }, { "txt" + p + "_note", "备注" + mark } };
            Assert.Contains("排序无效的数值格式", admin.Submit(dir + "Insert.aspx", form, "btnClose"));
            form["txt" + p + "_sort"] = "7";
            Assert.Contains("window.close();window.opener.reload('last');", admin.Submit(dir + "Insert.aspx", form, "btnClose"));
            if (sameNameAdd != null) Assert.Contains(sameNameAdd, admin.Submit(dir + "Insert.aspx", form, "btnSubmit"));
            form["txt" + p + "_name"] = name + "b";
            Assert.Contains("window.opener.reload('last');", admin.Submit(dir + "Insert.aspx", form, "btnSubmit"));

            JToken row = View(admin, kind, "&" + p + "_name=" + Uri.EscapeDataString(name))["rows"].Single(r => (string)r[p + "_name"] == name);
            Assert.Equal("7", (string)row[p + "_sort"]);
            string id = (string)row["id"], edit = admin.Get(dir + "Edit.aspx?id=" + id);
            Assert.Contains(name, edit);
            if (sameNameEdit != null)
            {
                form["txt" + p + "_name"] = other();
                Assert.Contains(sameNameEdit, admin.PostBack(dir + "Edit.aspx?id=" + id, edit, form, "btnSubmit"));
            }
            form["txt" + p + "_name"] = name + "c";
            Assert.Contains("window.close();window.opener.reload();", admin.PostBack(dir + "Edit.aspx?id=" + id, edit, form, "btnSubmit"));
            Assert.Equal(name + "c", (string)View(admin, kind, "&" + p + "_name=" + Uri.EscapeDataString(name + "c"))["rows"][0][p + "_name"]);

            JToken second = View(admin, kind, "&" + p + "_name=" + Uri.EscapeDataString(name + "b"))["rows"][0];
            JObject del = JObject.Parse(admin.Get(dir + "Delete.aspx?deleteList=" + id + "," + (string)second["id"]));
            Assert.Equal(1, (int)del["state"]);
            Assert.Equal(2, (int)del["data"]);
            Assert.Equal(0, (int)View(admin, kind, "&" + p + "_name=" + Uri.EscapeDataString(name + "c"))["total"]);
        }

        [Fact]
        public void ClassesOfATermAreListedAddedEditedAndDeletedUnlessTheyHaveStudents()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_Term_Model term = Data.Term(Data.Year().sy_id), term2 = Data.Term(Data.Year().sy_id);
            SOLLAZO_Grade_Model grade = Data.Grade();
            string frame = admin.Get(M + "SOLLAZO_Class.aspx"), name = Browser.Unique("班级"), dir = M + "SOLLAZO_Class/SOLLAZO_Class_";
            Assert.Contains("<option value='" + term.t_id + "'>" + term.t_name, frame);
            Assert.Contains("<option value='" + grade.g_id + "'>" + grade.g_name, frame);
            Assert.Contains("SOLLAZO_Catalog_AjaxTree.aspx", frame);

            string insert = admin.Get(dir + "Insert.aspx?id=" + term.t_id);
            Assert.Contains("value=\"" + term.t_id + "\"", insert);
            Assert.Contains("SOLLAZO_Term_ComboTree.aspx", insert);
            var form = new Dictionary<string, string> { { "ddlc_tid", term.t_id.ToString() }, { "ddlc_gid", grade.g_id.ToString() }, { "txtc_name", name }, { "txtc_sort", "x" } };
            Assert.Contains("排序无效的数值格式", admin.PostBack(dir + "Insert.aspx?id=" + term.t_id, insert, form, "btnClose"));
            form["txtc_sort"] = "3";
            Assert.Contains("window.close();window.opener.reload('" + term.t_id + "#t');", admin.PostBack(dir + "Insert.aspx?id=" + term.t_id, insert, form, "btnClose"));
            form["txtc_name"] = name + "b";
            Assert.Contains("window.opener.reload('" + term.t_id + "#t');", admin.Submit(dir + "Insert.aspx?id=" + term.t_id, form, "btnSubmit"));

            JObject list = View(admin, "Class", "&c_tid=" + term.t_id);
            Assert.Equal(2, (int)list["total"]);
            JToken row = list["rows"].Single(r => (string)r["c_name"] == name);
            Assert.Equal(grade.g_name, (string)row["g_name"]);
            Assert.Equal(term.t_name, (string)row["t_name"]);
            Assert.Equal(1, (int)View(admin, "Class", "&c_tid=" + term.t_id + "&c_grade=" + grade.g_id + "&c_name=" + Uri.EscapeDataString(name + "b"))["total"]);

            string id = (string)row["id"], edit = admin.Get(dir + "Edit.aspx?id=" + id);
            Assert.Contains(name, edit);
            form["ddlc_tid"] = term2.t_id.ToString();
            form["txtc_name"] = name + "c";
            Assert.Contains("window.close();window.opener.reload('" + term2.t_id + "#t');", admin.PostBack(dir + "Edit.aspx?id=" + id, edit, form, "btnSubmit"));
            Assert.Equal(name + "c", (string)View(admin, "Class", "&c_tid=" + term2.t_id)["rows"][0]["c_name"]);

            Data.Student(new Guid(id));
            JObject refused = JObject.Parse(admin.Get(dir + "Delete.aspx?deleteList=" + id));
            Assert.Equal(-1, (int)refused["state"]);
            Assert.Contains("请先删除该班级学生信息", (string)refused["data"]);
            Assert.NotNull(new SOLLAZO_Class_BLL().GetModel(new Guid(id)).c_name);
            JToken other = View(admin, "Class", "&c_tid=" + term.t_id)["rows"][0];
            Assert.Equal(1, (int)JObject.Parse(admin.Get(dir + "Delete.aspx?deleteList=" + (string)other["id"]))["state"]);
            Assert.Equal(0, (int)View(admin, "Class", "&c_tid=" + term.t_id)["total"]);
        }

        [Fact]
        public void ClassCatalogueShowsTheTermsAndClassesOfTheChosenYear()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_SchoolYear_Model year = Data.Year();
            SOLLAZO_Term_Model t1 = Data.Term(year.sy_id), t2 = Data.Term(year.sy_id);
            Guid gid = Data.Grade().g_id;
            SOLLAZO_Class_Model c1 = NewClass(t1.t_id, gid), c2 = NewClass(t2.t_id, gid);
            string page = admin.Get(M + "SOLLAZO_Class_Catalog.aspx");
            Assert.Contains(year.sy_name, page);
            page = admin.PostBack(M + "SOLLAZO_Class_Catalog.aspx", page, new Dictionary<string, string> { { "__EVENTTARGET", "ddlSchoolYear" }, { "ddlSchoolYear", year.sy_id.ToString() } }, null);
            foreach (string s in new[] { t1.t_name, t2.t_name, c1.c_name, c2.c_name }) Assert.Contains(s, page);
            Assert.True(page.IndexOf(c1.c_name) < page.IndexOf(t2.t_name));
            Assert.Contains("SysLogin.aspx", new Browser().Get(M + "SOLLAZO_Class_Catalog.aspx"));
        }

        [Fact]
        public void CatalogueTreeOpensYearsTermsAndClassesOnDemand()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_SchoolYear_Model year = Data.Year();
            SOLLAZO_Term_Model term = Data.Term(year.sy_id);
            SOLLAZO_Class_Model c = NewClass(term.t_id, Data.Grade().g_id);
            string frame = admin.Get(M + "SOLLAZO_Catalog.aspx"), tree = M + "SOLLAZO_Catalog/SOLLAZO_Catalog_AjaxTree.aspx";
            foreach (string s in new[] { "SOLLAZO_Catalog_AjaxTree.aspx", "SOLLAZO_Class_Student.aspx", "SOLLAZO_Class_Subject.aspx", "SOLLAZO_Attendance.aspx", "SOLLAZO_Comment.aspx", "SOLLAZO_Result.aspx", "SOLLAZO_Award.aspx", "SOLLAZO_Punishment.aspx" })
                Assert.Contains(s, frame);
            JToken y = JArray.Parse(admin.Get(tree)).Single(n => (string)n["id"] == year.sy_id + "#y");
            Assert.Equal("closed", (string)y["state"]);
            JToken t = JArray.Parse(admin.Get(tree + "?id=" + year.sy_id + "%23y")).Single();
            Assert.Equal(term.t_id + "#t", (string)t["id"]);
            JToken k = JArray.Parse(admin.Get(tree + "?id=" + term.t_id + "%23t")).Single();
            Assert.Equal(c.c_id.ToString(), (string)k["id"]);
            Assert.Equal("c", (string)k["attributes"]["type"]);
            Assert.Equal(c.c_name, (string)k["text"]);
        }

        [Fact]
        public void SubjectsAreAddedListedEditedAndDeleted()
        {
            Catalogue("Subject", "s", () => Data.Subject().s_name, "科目名称已存在请重新填写！", null);
        }

        [Fact]
        public void TestItemsAreAddedListedEditedAndDeletedAndNamesStayUnique()
        {
            Catalogue("TestItem", "ti", () => Data.TestItem().ti_name, "错误 该名称已存在！", "错误 该名称已存在！");
        }

        [Fact]
        public void AttendanceTypesAreAddedListedEditedAndDeleted()
        {
            Catalogue("AttendanceType", "at", null, null, null);
        }
    }
}
