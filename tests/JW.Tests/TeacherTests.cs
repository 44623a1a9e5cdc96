/*
 * Exercises the manager pages for teachers, and for assigning teachers to classes, as
 * administrator. The first test takes a teacher through add, search, edit, password change,
 * sign-in, enable toggling and delete. The second imports teachers from an .xls workbook built by
 * Data.Xls. The third walks the year, term and class tree of the teacher-class pages, then adds,
 * changes and removes a class's teacher. Teachers reads page 1 of the teacher dataview, and TB and
 * TC are prefixes to which page names are appended. Numbers, names and users come from
 * Browser.Unique, so each search is expected to return only the test's own rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JW.Tests
{
    public class TeacherTests
    {
        /// <summary>
        /// Appending "Insert.aspx" names SOLLAZO_TeacherBasic_Insert.aspx; TC works the same way
        /// for the teacher-class pages.
        /// </summary>
        private const string TB = "/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_";
        private const string TC = "/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_";

        private static JObject Teachers(Browser b, string query)
        {
            return JObject.Parse(b.Get(TB + "dataview.aspx?page=1&rows=10" + query));
        }

        /// <summary>Job 10: teachers are added (refusing a used name or user), searched, edited (empty password keeps the old one), toggled and deleted.</summary>
        [Fact]
        public void TeachersAreAddedSearchedEditedToggledAndDeleted()
        {
            Browser admin = Browser.Admin();
            string frame = admin.Get("/JW/manager/SOLLAZO_TeacherBasic.aspx");
            Assert.Contains("SOLLAZO_TeacherBasic_dataview.aspx", frame);
            Assert.Contains("SOLLAZO_TeacherBasic_SetShow.aspx", frame);

            string number = Browser.Unique("N"), name = Browser.Unique("T"), user = Browser.Unique("u");
            // This one form is changed in place and reused through the add, the refused adds and
            // the edits below.
            var form = new Dictionary<string, string> { { "txttb_number", number }, { "txttb_user", user }, { "txttb_pass", "pass1" }, { "txttb_name", name },
                { "txttb_sex", "女" }, { "txttb_bdate", "1981-02-03" }, { "txttb_native", "江苏" }, { "txttb_nation", "汉" }, { "txttb_zzmm", "群众" },
                { "txttb_degree", "本科" }, { "txttb_title", "一级" }, { "txttb_post", "教师" }, { "txttb_eage", "8" }, { "txttb_bzrnx", "3" },
                { "txttb_grade", "高一" }, { "txttb_note", "备注" } };
            // 30 February is not a real date, so the insert must be refused with a date-format
            // error.
            form["txttb_bdate"] = "1981-02-30";
            Assert.Contains("错误！出生年月无效的日期格式！", admin.Submit(TB + "Insert.aspx", form, "btnClose"));
            form["txttb_bdate"] = "1981-02-03";
            Assert.Contains("window.close();window.opener.reload('last');", admin.Submit(TB + "Insert.aspx", form, "btnClose"));
            // Reposting the same form repeats both the name and the user; the page must report the
            // name.
            Assert.Contains("教师名称不能重复，请重新填写！", admin.Submit(TB + "Insert.aspx", form, "btnSubmit"));
            form["txttb_name"] = Browser.Unique("T");
            // With a fresh name but the same user, the page must report the user name instead.
            Assert.Contains("用户名已存在，请重新填写！", admin.Submit(TB + "Insert.aspx", form, "btnSubmit"));

            JObject view = Teachers(admin, "&number=" + number);
            Assert.Equal(1, (int)view["total"]);
            Assert.Equal(1, (int)Teachers(admin, "&tb_name=" + Uri.EscapeDataString(name))["total"]);
            string id = (string)view["rows"][0]["id"];
            Assert.Equal(user, (string)view["rows"][0]["tb_user"]);
            // The dataview rows must not include tb_pass.
            Assert.Null(view["rows"][0]["tb_pass"]);
            Assert.NotNull(new SOLLAZO_TeacherBasic_BLL().Login(user, "pass1"));

            string url = TB + "Edit.aspx?id=" + id, edit = admin.Get(url);
            // The edit page shows the stored birth date as yyyy-MM-dd.
            Assert.Contains("value=\"1981-02-03\"", edit);
            form["txttb_name"] = name;
            // Blank user and password are posted; the sign-ins checked afterwards still succeed
            // with the old user and "pass1", so blanks leave both as they were.
            form["txttb_user"] = "";
            form["txttb_pass"] = "";
            form["txttb_note"] = "改过";
            form["txttb_bdate"] = "1981-02-30";
            // The edit page applies the same date check as the insert page.
            Assert.Contains("错误！出生年月无效的日期格式！", admin.PostBack(url, edit, form, "btnSubmit"));
            form["txttb_bdate"] = "1981-02-03";
            Assert.Contains("window.close();window.opener.reload();", admin.PostBack(url, edit, form, "btnSubmit"));
            Assert.Equal("改过", new SOLLAZO_TeacherBasic_BLL().GetModel(new Guid(id)).tb_note);
            Assert.NotNull(new SOLLAZO_TeacherBasic_BLL().Login(user, "pass1"));
            // Setting txttb_pass2 to the same value as txttb_pass changes the password, after
            // which "pass1" no longer signs in.
            form["txttb_pass"] = form["txttb_pass2"] = "pass2";
            Assert.Contains("window.opener.reload();", admin.Submit(url, form, "btnSubmit"));
            Assert.Null(new SOLLAZO_TeacherBasic_BLL().Login(user, "pass1"));
            Browser teacher = new Browser();
            // A fresh Browser signs in with the new password and must land on the teacher index
            // page.
            teacher.Login(user, "pass2");
            Assert.Equal("/JW/teacher/index/index.aspx", teacher.LastUrl);

            // Toggles tb_isUse on and then off, sending "true" and "false" in lower case, and
            // checks the stored value after each step, so the teacher ends up disabled before the
            // delete.
            foreach (bool show in new[] { true, false })
            {
                Assert.Contains("已保存设置！", admin.Get(TB + "SetShow.aspx?id=" + id + "&column=tb_isUse&show=" + show.ToString().ToLower()));
                Assert.Equal(show, new SOLLAZO_TeacherBasic_BLL().GetModel(new Guid(id)).tb_isUse);
            }

            // The delete reports one row removed, and a search by the number then finds none.
            Assert.Equal(1, (int)JObject.Parse(admin.Get(TB + "Delete.aspx?deleteList=" + id))["data"]);
            Assert.Equal(0, (int)Teachers(admin, "&number=" + number)["total"]);
        }

        private static byte[] Xls(params string[][] rows)
        {
            // Header row of the teacher workbook; each row below must give its 14 values in this
            // order.
            return Data.Xls(new[] { "职工号", "姓名", "性别", "出生年月", "籍贯", "民族", "政治面貌", "最后学历", "职称", "职务", "教龄", "班主任年限", "任教年级", "备注" }, rows);
        }

        /// <summary>Job 10: an .xls of teachers is imported in one transaction; a bad date names its row and saves nothing; the grid narrows to the import.</summary>
        [Fact]
        public void TeachersAreImportedFromExcel()
        {
            Browser admin = Browser.Admin();
            string n1 = Browser.Unique("I"), n2 = Browser.Unique("I");
            string[] good = { n1, "导" + n1, "女", "1979-04-05", "浙江", "汉", "群众", "本科", "一级", "教师", "5", "1", "高二", "" };
            // The bad row's birth date, at index 3, is not a date.
            string[] bad = { n2, "导" + n2, "男", "不是日期", "", "", "", "", "", "", "3", "0", "", "" };
            var files = new Dictionary<string, byte[]> { { "excelFile", Xls(good, bad) } };
            // The error names row 2, and the next line checks that the good row n1 was not saved
            // either.
            Assert.Contains("第2行 出生年月的格式不正确！", admin.Submit(TB + "ExcelImport.aspx", new Dictionary<string, string>(), "btnSubmit", files));
            Assert.Equal(0, (int)Teachers(admin, "&number=" + n1)["total"]);

            bad[3] = "1980-06-07";
            files["excelFile"] = Xls(good, bad);
            string page = admin.Submit(TB + "ExcelImport.aspx", new Dictionary<string, string>(), "btnSubmit", files);
            // The key comes from the window.opener.importLoad call in the reply.
            string key = Regex.Match(page, "window.opener.importLoad\\('([^']+)'\\)").Groups[1].Value;
            // Filtering by importKey narrows the grid to the two rows of this import.
            JObject view = Teachers(admin, "&importKey=" + key);
            Assert.Equal(2, (int)view["total"]);
            Assert.Equal("导" + n2, (string)Teachers(admin, "&importKey=" + key + "&number=" + n2)["rows"][0]["tb_name"]);
        }

        /// <summary>Job 11: the tree of years, terms and classes names each class's teachers; a class's teachers are added (refusing a repeat), changed and removed.</summary>
        [Fact]
        public void ClassTeachersAreListedAddedChangedAndRemoved()
        {
            Browser admin = Browser.Admin();
            Assert.Contains("SOLLAZO_TeacherClass_dataview.aspx", admin.Get("/JW/manager/SOLLAZO_TeacherClass.aspx"));
            SOLLAZO_Class_Model c = Data.Class();
            // The class's year is found through its term, since the tree is rooted at years.
            Guid syid = new SOLLAZO_Term_BLL().GetModel(c.c_tid).t_syid;
            SOLLAZO_TeacherBasic_Model t1 = Browser.NewTeacher(), t2 = Browser.NewTeacher();

            // The tree's root level names each year as "<year Guid>#y".
            Assert.Contains(syid + "#y", admin.Get(TC + "dataview.aspx"));
            // Expanding a year node, with "#" encoded as "%23", lists its terms as "<term
            // Guid>#t".
            Assert.Contains(c.c_tid + "#t", admin.Get(TC + "dataview.aspx?id=" + syid + "%23y"));
            // A class's grid page must point at DGDataview filtered by tc_cid, the source read
            // below.
            Assert.Contains(TC + "DGDataview.aspx?tc_cid=" + c.c_id, admin.Get(TC + "DataGrid.aspx?id=" + c.c_id));

            string insert = TC + "Insert.aspx?id=" + c.c_id;
            var form = new Dictionary<string, string> { { "ddltc_tbid", t1.tb_id.ToString() } };
            Assert.Contains(c.c_name, admin.Get(insert));
            Assert.Contains("请选择教师！", admin.Submit(insert, new Dictionary<string, string> { { "ddltc_tbid", "" } }, "btnSubmit"));
            // Without an id in the URL, the insert page refuses to run.
            Assert.Contains("无效的参数！", admin.Submit(TC + "Insert.aspx", form, "btnSubmit"));
            Assert.Contains("window.close();window.opener.reload('last');", admin.Submit(insert, form, "btnClose"));
            // Adding the same teacher to the same class again must be refused.
            Assert.Contains("该班级已存在该管理教师！", admin.Submit(insert, form, "btnSubmit"));
            // Expanding the term node returns its classes, each listing its teachers' names with a
            // comma after each name, e.g. "t1name," for a single teacher.
            JArray classes = JArray.Parse(admin.Get(TC + "dataview.aspx?id=" + c.c_tid + "%23t"));
            Assert.Equal(t1.tb_name + ",", (string)classes[0]["teacher"]);
            Assert.Equal(c.c_id.ToString(), (string)classes[0]["id"]);

            // The dataview of this class's teacher links, whose first row id is the link that the
            // edit and delete act on.
            string dg = TC + "DGDataview.aspx?page=1&rows=10&tc_cid=" + c.c_id;
            JObject view = JObject.Parse(admin.Get(dg));
            Assert.Equal(1, (int)view["total"]);
            string tcid = (string)view["rows"][0]["id"];
            form["ddltc_tbid"] = t2.tb_id.ToString();
            // The edit changes the link to t2 without creating a second row.
            Assert.Contains("window.close();window.opener.reload();", admin.Submit(TC + "Edit.aspx?id=" + tcid, form, "btnSubmit"));
            Assert.Equal(t2.tb_name, (string)JObject.Parse(admin.Get(dg))["rows"][0]["tb_name"]);

            Assert.Equal(1, (int)JObject.Parse(admin.Get(TC + "Delete.aspx?deleteList=" + tcid))["data"]);
            // After the delete the class has no teacher links left.
            Assert.Equal(0, (int)JObject.Parse(admin.Get(dg))["total"]);
        }
    }
}
