/*
 * Covers score entry, search and Excel import on the teacher result pages, with an admin session
 * used on the same URLs. Scores are made either through the pages or directly with Score. They are
 * checked through the dataview JSON, whose query string carries filters, sort and order. Xls
 * writes rows into a given workbook, so the import test can reuse the downloaded template sheet or
 * start from an empty workbook. The import test also shows that a refused file stores none of its
 * rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JW.Tests
{
    public class ResultTests
    {
        private const string R = "/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_";

        /// <summary>
        /// The query argument must start with "&amp;" because it is appended after page and rows;
        /// rows defaults to 10, and passing 1 returns only the top row for a given sort.
        /// </summary>
        private static JObject View(Browser b, string query, int rows = 10)
        {
            return JObject.Parse(b.Get(R + "dataview.aspx?page=1&rows=" + rows + query));
        }

        /// <summary>
        /// Adds a result row straight through the BLL, without any page.
        /// </summary>
        private static void Score(Guid sbid, Guid ctid, Guid tiid, decimal score)
        {
            new SOLLAZO_Result_BLL().Add(new SOLLAZO_Result_Model { r_id = Guid.NewGuid(), r_sbid = sbid, r_ctid = ctid, r_tiid = tiid, r_score = score, r_udate = DateTime.Now });
        }

        /// <summary>An .xls: the header row, then one row per student (null leaves a cell empty).</summary>
        private static byte[] Xls(IWorkbook book, string[] header, params object[][] rows)
        {
            // Reuses the first sheet when the workbook already has one, as the template does, and
            // otherwise creates one. Header cells go into row 0, which is created only if missing,
            // and a null header leaves row 0 as it is.
            ISheet sheet = book.NumberOfSheets > 0 ? book.GetSheetAt(0) : book.CreateSheet("成绩");
            for (int i = 0; header != null && i < header.Length; i++) (sheet.GetRow(0) ?? sheet.CreateRow(0)).CreateCell(i).SetCellValue(header[i]);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < rows[r].Length; i++)
                    if (rows[r][i] is string) row.CreateCell(i).SetCellValue((string)rows[r][i]);
                    else if (rows[r][i] != null) row.CreateCell(i).SetCellValue(Convert.ToDouble(rows[r][i]));
            }
            var ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        [Fact]
        public void ScoresOfAClassAreEnteredSortedEditedAndDeleted()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm);
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_StudentBasic_Model s1 = Data.Student(c.c_id), s2 = Data.Student(c.c_id);
            SOLLAZO_Class_Subject_Model cs = Data.ClassSubject(c.c_id, tm.tb_id);
            SOLLAZO_TestItem_Model t1 = Data.TestItem(), t2 = Data.TestItem();
            string cid = "&id=" + c.c_id;

            Assert.Contains("SOLLAZO_Result_dataview.aspx?id=" + c.c_id, admin.Get("/JW/manager/SOLLAZO_Result.aspx?id=" + c.c_id));
            // The teacher frame for one student embeds the student's name, an r_sbid filter and
            // the import link for the class.
            string frame = teacher.Get("/JW/teacher/SOLLAZO_Result.aspx?id=" + c.c_id + "&sb_id=" + s1.sb_id);
            Assert.Contains(s1.sb_name, frame);
            Assert.Contains("r_sbid=" + s1.sb_id, frame);
            Assert.Contains("SOLLAZO_Result_ExcelImport.aspx?id=" + c.c_id, frame);

            // The form fields select student, class subject and test item and give the score. The
            // first save is a teacher PostBack with btnClose, and the same values submitted by the
            // admin are refused as a duplicate score for that student and subject.
            var form = new Dictionary<string, string> { { "ddlr_csid", s1.sb_id.ToString() }, { "ddlr_ctid", cs.ct_id.ToString() }, { "ddlr_tiid", t1.ti_id.ToString() }, { "txtr_score", "88.5" } };
            string insert = teacher.Get(R + "Insert.aspx?id=" + c.c_id);
            Assert.Contains(s2.sb_name, insert);
            Assert.Contains("window.close();window.opener.reload('last');", teacher.PostBack(R + "Insert.aspx?id=" + c.c_id, insert, form, "btnClose"));
            Assert.Contains("错误：该学生已有该科目的成绩！", admin.Submit(R + "Insert.aspx?id=" + c.c_id, form, "btnSubmit"));
            // Changing only the student to s2, with a score of 70, makes a distinct result that
            // the admin can save.
            form["ddlr_csid"] = s2.sb_id.ToString();
            form["txtr_score"] = "70";
            Assert.Contains("window.opener.reload('last');", admin.Submit(R + "Insert.aspx?id=" + c.c_id, form, "btnSubmit"));

            Assert.Equal(2, (int)View(teacher, cid)["total"]);
            // With one row per page, descending r_score puts s1's 88.50 first and ascending puts
            // s2's 70 first; scores come back with two decimals.
            Assert.Equal("88.50", (string)View(admin, cid + "&sort=r_score&order=desc", 1)["rows"].Single()["r_score"]);
            Assert.Equal(s2.sb_name, (string)View(admin, cid + "&sort=r_score&order=asc", 1)["rows"].Single()["sb_name"]);
            // Filtering by r_sbid leaves s1's single row, which also carries the joined test item
            // and class names.
            JToken row = View(teacher, cid + "&r_sbid=" + s1.sb_id + "&sort=sb_name&order=asc")["rows"].Single();
            Assert.Equal(t1.ti_name, (string)row["ti_name"]);
            Assert.Equal(c.c_name, (string)row["c_name"]);

            // The edit page shows the stored score. The admin post switches the test item to t2
            // and the score to 95, and the BLL reads both back.
            string id = (string)row["id"], edit = teacher.Get(R + "Edit.aspx?id=" + id);
            Assert.Contains("88.50", edit);
            form = new Dictionary<string, string> { { "ddlr_csid", s1.sb_id.ToString() }, { "ddlr_ctid", cs.ct_id.ToString() }, { "ddlr_tiid", t2.ti_id.ToString() }, { "txtr_score", "95" } };
            Assert.Contains("window.close();window.opener.reload();", admin.PostBack(R + "Edit.aspx?id=" + id, edit, form, "btnSubmit"));
            SOLLAZO_Result_Model m = new SOLLAZO_Result_BLL().GetModel(new Guid(id));
            Assert.Equal(95m, m.r_score);
            Assert.Equal(t2.ti_id, m.r_tiid);

            // Delete reports success in the state field, and one result remains.
            Assert.Equal(1, (int)JObject.Parse(teacher.Get(R + "Delete.aspx?deleteList=" + id))["state"]);
            Assert.Equal(1, (int)View(admin, cid)["total"]);
        }

        [Fact]
        public void ScoresAreSearchedWithTheCascadingLists()
        {
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm);
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_Term_Model term = new SOLLAZO_Term_BLL().GetModel(c.c_tid);
            SOLLAZO_StudentBasic_Model s1 = Data.Student(c.c_id), s2 = Data.Student(c.c_id);
            SOLLAZO_Class_Subject_Model cs1 = Data.ClassSubject(c.c_id, tm.tb_id), cs2 = Data.ClassSubject(c.c_id, tm.tb_id);
            SOLLAZO_TestItem_Model t1 = Data.TestItem(), t2 = Data.TestItem();
            // Three scores: s1 in both subjects under different test items, and s2 in subject 1
            // with t1. Hence the totals below: 3 by year, 3 by term and grade, 2 for t1, a single
            // 61.00 for subject 2 and a single 62.00 for s2's name.
            Score(s1.sb_id, cs1.ct_id, t1.ti_id, 60);
            Score(s1.sb_id, cs2.ct_id, t2.ti_id, 61);
            Score(s2.sb_id, cs1.ct_id, t1.ti_id, 62);

            // Without parameters, Query.aspx renders the top-level lists. With year or term it
            // answers JSON whose data holds option tags for that year's terms or that term's
            // classes.
            string query = teacher.Get(R + "Query.aspx");
            foreach (string name in new[] { new SOLLAZO_SchoolYear_BLL().GetModel(term.t_syid).sy_name, new SOLLAZO_Grade_BLL().GetModel(c.c_grade).g_name, t2.ti_name, new SOLLAZO_Subject_BLL().GetModel(cs2.ct_sid).s_name })
                Assert.Contains(name, query);
            JObject terms = JObject.Parse(teacher.Get(R + "Query.aspx?year=" + term.t_syid)), classes = JObject.Parse(teacher.Get(R + "Query.aspx?term=" + term.t_id));
            Assert.Equal(1, (int)terms["state"]);
            Assert.Contains("<option value='" + term.t_id + "'>" + term.t_name + "</option>", (string)terms["data"]);
            Assert.Contains("<option value='" + c.c_id + "'>" + c.c_name + "</option>", (string)classes["data"]);

            Assert.Equal(3, (int)View(teacher, "&sy_id=" + term.t_syid)["total"]);
            Assert.Equal(3, (int)View(teacher, "&t_id=" + term.t_id + "&c_grade=" + c.c_grade)["total"]);
            Assert.Equal(2, (int)View(teacher, "&c_id=" + c.c_id + "&ti_id=" + t1.ti_id)["total"]);
            Assert.Equal("61.00", (string)View(teacher, "&c_id=" + c.c_id + "&s_id=" + cs2.ct_sid)["rows"].Single()["r_score"]);
            // The name is URI-escaped because it holds Chinese characters.
            Assert.Equal("62.00", (string)View(teacher, "&c_id=" + c.c_id + "&sb_name=" + Uri.EscapeDataString(s2.sb_name))["rows"].Single()["r_score"]);
        }

        [Fact]
        public void ScoresAreImportedFromTheTemplateOrRefusedWhole()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm);
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_StudentBasic_Model s1 = Data.Student(c.c_id), s2 = Data.Student(c.c_id), other = Data.Student();
            // Two class subjects: the first, created inline, supplies n1 and cs2 supplies n2. The
            // template's header must therefore hold the number and name columns plus both subject
            // names, in any order.
            SOLLAZO_Class_Subject_Model cs2 = Data.ClassSubject(c.c_id, tm.tb_id);
            string n1 = new SOLLAZO_Subject_BLL().GetModel(Data.ClassSubject(c.c_id, tm.tb_id).ct_sid).s_name, n2 = new SOLLAZO_Subject_BLL().GetModel(cs2.ct_sid).s_name;
            SOLLAZO_TestItem_Model t1 = Data.TestItem(), t2 = Data.TestItem();
            string url = R + "ExcelImport.aspx?id=" + c.c_id;
            Func<string, JObject> view = q => View(admin, "&id=" + c.c_id + q);
            Func<string, byte[], string> import = (ti, xls) => teacher.Submit(url, new Dictionary<string, string> { { "ddlr_tiid", ti } }, "btnSubmit", new Dictionary<string, byte[]> { { "FileUpload", xls } });

            // The template is fetched with a new HttpClient that carries no Browser cookie, and is
            // parsed as an .xls workbook.
            byte[] template = new HttpClient().GetByteArrayAsync(Browser.Root + "/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_ExcelTemplate.aspx?id=" + c.c_id).Result;
            IWorkbook book = new HSSFWorkbook(new MemoryStream(template));
            Assert.Equal(new[] { "学籍号", "学生姓名", n1, n2 }.OrderBy(x => x), book.GetSheetAt(0).GetRow(0).Cells.Select(x => x.StringCellValue).OrderBy(x => x));
            Assert.Contains("SOLLAZO_Result_ExcelTemplate.aspx?id=" + c.c_id, teacher.Get(url));

            // row2 leaves its n2 score empty, so importing row1 and row2 creates three results,
            // not four.
            string[] header = { "学籍号", "学生姓名", n1, n2 };
            object[] row1 = { s1.sb_number, s1.sb_name, 80, 81.5 }, row2 = { s2.sb_number, s2.sb_name, 70, null };
            // Three refusals: no test item chosen, a column naming a subject the class lacks, and
            // a student not on this class roster. The total of 0 afterwards shows that even row1
            // of the third file was not stored.
            Assert.Contains("错误 请选择考试类型 ！", import("", Xls(book, header, row1)));
            Assert.Contains("当前班级不存在课程没有的课", import(t1.ti_id.ToString(), Xls(new HSSFWorkbook(), new[] { "学籍号", "学生姓名", n1, "没有的课" }, row1)));
            Assert.Contains("学生" + other.sb_number + "_" + other.sb_name + "在存在与当前班级", import(t1.ti_id.ToString(), Xls(new HSSFWorkbook(), header, row1, new object[] { other.sb_number, other.sb_name, 50, 50 })));
            Assert.Equal(0, (int)view("")["total"]);

            // Importing into the template workbook puts the rows under its header; s1's subject-2
            // score of 81.5 is then found as 81.50.
            Assert.Contains("Excel导入成功 ！", import(t1.ti_id.ToString(), Xls(book, header, row1, row2)));
            Assert.Equal(3, (int)view("&ti_id=" + t1.ti_id)["total"]);
            Assert.Equal("81.50", (string)view("&r_sbid=" + s1.sb_id + "&sb_name=" + Uri.EscapeDataString(s1.sb_name) + "&s_id=" + cs2.ct_sid)["rows"].Single()["r_score"]);

            // Under t2, row2 alone stores one score. Re-importing row1 and row2 fails on that
            // stored score, and the total of 1 shows that row1's scores were not kept either.
            Assert.Contains("Excel导入成功 ！", import(t2.ti_id.ToString(), Xls(new HSSFWorkbook(), header, row2)));
            Assert.Contains("错误！第2行 科目3的成绩已存在 ！", import(t2.ti_id.ToString(), Xls(new HSSFWorkbook(), header, row1, row2)));
            Assert.Equal(1, (int)view("&ti_id=" + t2.ti_id)["total"]);
        }
    }
}
