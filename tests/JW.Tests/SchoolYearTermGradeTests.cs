/*
 * Drives the manager pages for school years, terms and grades through a Browser signed in as
 * administrator. It checks the scripts and messages each page returns, then reads the saved rows
 * back through the JSON dataview pages or directly through the BLL classes. Each test makes its
 * own records with Browser.Unique or the Data helpers, so lookups by name or by year are expected
 * to find only that test's rows. Within each test the order is: add, refuse a bad or repeated add,
 * read back, edit, refuse a blocked delete, then delete and confirm the row is gone.
 */
using System;
using System.Collections.Generic;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JW.Tests
{
    public class SchoolYearTermGradeTests
    {
        /// <summary>
        /// Prefix of every manager page URL in this class; Rows and each test append a page path to
        /// it.
        /// </summary>
        private const string M = "/JW/manager/";

        /// <summary>The rows of a dataview page (query ends with its search fields).</summary>
        private static JArray Rows(Browser b, string dataview, string query)
        {
            // Asks for page 1 with up to 100 rows, so a test's own rows fit on one page, and
            // returns the "rows" member of the JSON reply; the query text is appended after '&',
            // so it must be plain "field=value" pairs.
            return (JArray)JObject.Parse(b.Get(M + dataview + "?page=1&rows=100&" + query))["rows"];
        }

        [Fact]
        public void AdministratorKeepsSchoolYears()
        {
            Browser b = Browser.Admin();
            // The frame page must point at its dataview page, the same JSON source that Rows
            // reads.
            Assert.Contains("SOLLAZO_SchoolYear_dataview.aspx", b.Get(M + "SOLLAZO_SchoolYear.aspx"));
            string name = Browser.Unique("学年"), add = M + "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Add.aspx";
            var form = new Dictionary<string, string> { { "txtsy_name", name }, { "txtsy_sort", "5" } };
            // btnSubmit is expected to leave the add window open and reload the opener with the
            // argument '-1'.
            Assert.Contains("window.opener.reload('-1');", b.Submit(add, form, "btnSubmit"));
            // The same name posted again, now through btnClose, must be refused as a duplicate, so
            // the name check applies whichever button is pressed.
            Assert.Contains("添加失败 该学年名称已存在！", b.Submit(add, form, "btnClose"));
            // The name contains Chinese characters, so it is escaped to stay intact in the query
            // string.
            JArray rows = Rows(b, "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_dataview.aspx", "sy_name=" + Uri.EscapeDataString(name));
            Assert.Single(rows);
            string id = (string)rows[0]["id"];

            form = new Dictionary<string, string> { { "txtsy_name", name + "改" }, { "txtsy_sort", "6" } };
            Assert.Contains("window.close();window.opener.reload('-1');", b.Submit(M + "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Edit.aspx?id=" + id, form, "btnSubmit"));
            // The search still uses the old name but must find the renamed row "name改", so the
            // test expects the name search to match names that contain the search text.
            rows = Rows(b, "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_dataview.aspx", "sy_name=" + Uri.EscapeDataString(name));
            Assert.Equal(name + "改", (string)rows[0]["sy_name"]);
            Assert.Equal("6", (string)rows[0]["sy_sort"]);

            // A second year, given a term through Data.Term, so that deleting this year must be
            // refused.
            SOLLAZO_SchoolYear_Model withTerm = Data.Year();
            Data.Term(withTerm.sy_id);
            Assert.Contains(withTerm.sy_name + "学年存在学期无法删除！", b.Get(M + "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Delete.aspx?deleteList=" + withTerm.sy_id));
            // The refusal must leave the year stored, not just report an error.
            Assert.NotNull(new SOLLAZO_SchoolYear_BLL().GetModel(withTerm.sy_id));
            // The edited year has no terms, so its delete succeeds with data 1; the term page
            // answers data 0 when it removes nothing.
            Assert.Equal("{\"state\":1,\"data\":1}", b.Get(M + "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Delete.aspx?deleteList=" + id));
            Assert.Empty(Rows(b, "SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_dataview.aspx", "sy_name=" + Uri.EscapeDataString(name)));
        }

        [Fact]
        public void AdministratorKeepsTermsOfAYear()
        {
            Browser b = Browser.Admin();
            SOLLAZO_SchoolYear_Model year = Data.Year();
            Assert.Contains("SOLLAZO_Term_ComboTree.aspx", b.Get(M + "SOLLAZO_Term.aspx"));
            string name = Browser.Unique("学期");
            // The form is reused for the add and then the edit; ddlt_syid carries the year's Guid
            // as text.
            var form = new Dictionary<string, string> { { "ddlt_syid", year.sy_id.ToString() }, { "txtt_name", name }, { "txtt_sort", "3" } };
            // A copy of the form with an empty year must be refused; the copy leaves form
            // unchanged for the later posts.
            Assert.Contains("请选择学年！", b.Submit(M + "SOLLAZO_Term/SOLLAZO_Term_Add.aspx", new Dictionary<string, string>(form) { ["ddlt_syid"] = "" }, "btnSubmit"));
            // The id is the year's Guid followed by an encoded "#y" ("%23y"), the form in which
            // year nodes are named; the add page must preselect that year in its list.
            string page = b.Get(M + "SOLLAZO_Term/SOLLAZO_Term_Add.aspx?id=" + year.sy_id + "%23y");
            Assert.Contains("<option selected=\"selected\" value=\"" + year.sy_id + "\">" + year.sy_name, page);
            // PostBack is given the page just fetched from the same URL, and the reply must reload
            // the opener at that same year node.
            Assert.Contains("window.opener.reload('" + year.sy_id + "#y');", b.PostBack(M + "SOLLAZO_Term/SOLLAZO_Term_Add.aspx?id=" + year.sy_id + "%23y", page, form, "btnSubmit"));

            string tree = b.Get(M + "SOLLAZO_Term/SOLLAZO_Term_ComboTree.aspx");
            // The combo tree JSON must show the year with a non-empty children array, the term
            // just added being one of them.
            Assert.Contains("\"id\":\"" + year.sy_id + "\",\"text\":\"" + year.sy_name + "\",\"children\":[{\"id\":", tree);
            Assert.Contains(name, tree);
            JArray rows = Rows(b, "SOLLAZO_Term/SOLLAZO_Term_dataview.aspx", "t_syid=" + year.sy_id);
            Assert.Single(rows);
            // The term dataview puts the year's name, not its Guid, in the t_syid column.
            Assert.Equal(year.sy_name, (string)rows[0]["t_syid"]);
            Assert.Equal(name, (string)rows[0]["t_name"]);
            string id = (string)rows[0]["id"];

            form["txtt_name"] = name + "改";
            Assert.Contains("window.close();window.opener.reload('" + year.sy_id + "#y');", b.Submit(M + "SOLLAZO_Term/SOLLAZO_Term_Edit.aspx?id=" + id, form, "btnSubmit"));
            Assert.Equal(name + "改", (string)Rows(b, "SOLLAZO_Term/SOLLAZO_Term_dataview.aspx", "t_syid=" + year.sy_id)[0]["t_name"]);

            SOLLAZO_Class_Model cls = Data.Class();
            // deleteKey with the "#t" suffix is the tree's delete path; a term that holds a class
            // made by Data.Class must be refused.
            Assert.Contains("该学期存在班级无法删除！", b.Get(M + "SOLLAZO_Term/SOLLAZO_Term_Delete.aspx?deleteKey=" + cls.c_tid + "%23t"));
            // deleteList on the same term returns state 1 but data 0, and the next line checks
            // that the term is still stored, so both delete paths keep a term that has classes.
            Assert.Equal("{\"state\":1,\"data\":0}", b.Get(M + "SOLLAZO_Term/SOLLAZO_Term_Delete.aspx?deleteList=" + cls.c_tid));
            Assert.NotNull(new SOLLAZO_Term_BLL().GetModel(cls.c_tid));
            // On the tree path a successful delete returns a message in data rather than a count.
            Assert.Equal("{\"state\":1,\"data\":\"已删除该项!\"}", b.Get(M + "SOLLAZO_Term/SOLLAZO_Term_Delete.aspx?deleteKey=" + id + "%23t"));
            Assert.Empty(Rows(b, "SOLLAZO_Term/SOLLAZO_Term_dataview.aspx", "t_syid=" + year.sy_id));
        }

        [Fact]
        public void AdministratorKeepsGrades()
        {
            Browser b = Browser.Admin();
            Assert.Contains("SOLLAZO_Grade_dataview.aspx", b.Get(M + "SOLLAZO_Grade.aspx"));
            string name = Browser.Unique("年级"), insert = M + "SOLLAZO_Grade/SOLLAZO_Grade_Insert.aspx";
            // A sort value that is not a number must be refused with a format error before
            // anything is saved.
            var form = new Dictionary<string, string> { { "txtg_name", name }, { "txtg_sort", "x" } };
            Assert.Contains("错误！排序无效的数值格式！", b.Submit(insert, form, "btnClose"));
            form["txtg_sort"] = "7";
            // A valid insert through btnClose closes the window and reloads the opener at 'last'.
            Assert.Contains("window.close();window.opener.reload('last');", b.Submit(insert, form, "btnClose"));
            JArray rows = Rows(b, "SOLLAZO_Grade/SOLLAZO_Grade_dataview.aspx", "g_name=" + Uri.EscapeDataString(name));
            Assert.Single(rows);
            string id = (string)rows[0]["id"];

            form = new Dictionary<string, string> { { "txtg_name", name + "改" }, { "txtg_sort", "8" } };
            Assert.Contains("window.close();window.opener.reload();", b.Submit(M + "SOLLAZO_Grade/SOLLAZO_Grade_Edit.aspx?id=" + id, form, "btnSubmit"));
            // The search now uses the new name, which must find the row carrying sort 8.
            rows = Rows(b, "SOLLAZO_Grade/SOLLAZO_Grade_dataview.aspx", "g_name=" + Uri.EscapeDataString(name + "改"));
            Assert.Equal("8", (string)rows[0]["g_sort"]);

            Assert.Equal("{\"state\":1,\"data\":1}", b.Get(M + "SOLLAZO_Grade/SOLLAZO_Grade_Delete.aspx?deleteList=" + id));
            // Grade ids parse as Guids, and GetModel gives null once the row is deleted.
            Assert.Null(new SOLLAZO_Grade_BLL().GetModel(new Guid(id)));
        }
    }
}
