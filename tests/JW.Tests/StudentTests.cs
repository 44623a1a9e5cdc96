/*
 * Exercises the teacher-area student pages as administrator. The tests add a student with a photo
 * upload, search the JSON dataview, edit by posting back the edit form's own fields, delete the
 * student, and import students from an .xls workbook. Boxes scrapes the edit page's text inputs
 * and textareas into a form dictionary, so an edit posts every field the page shows, with only the
 * changed ones altered. View reads the dataview's first page. The import test checks that one bad
 * row keeps the whole file out, and that a good file's rows share one import key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using JW_BLL;
using JW_DAL;
using JW_DBUtility;
using JW_Model;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JW.Tests
{
    public class StudentTests
    {
        /// <summary>
        /// The prefix ends in "SOLLAZO_StudentBasic_", so appending "Insert.aspx" names
        /// SOLLAZO_StudentBasic_Insert.aspx.
        /// </summary>
        private const string Dir = "/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_";
        /// <summary>
        /// Bytes the insert page accepts as a photo; once served back they must begin with
        /// "GIF89a".
        /// </summary>
        private static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

        /// <summary>The text boxes and text areas of a page, as a browser would post them.</summary>
        private static Dictionary<string, string> Boxes(string page)
        {
            var d = new Dictionary<string, string>();
            // Only inputs whose markup begins exactly "<input type=\"text\"" are taken; a missing
            // name or value attribute gives an empty string, and a repeated name keeps the last
            // value.
            foreach (Match m in Regex.Matches(page, "<input type=\"text\"[^>]*>"))
                d[Regex.Match(m.Value, "name=\"(\\w+)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            // A single leading line break inside a textarea is skipped, and its text up to the
            // first '<' becomes the value.
            foreach (Match m in Regex.Matches(page, "<textarea[^>]* name=\"(\\w+)\"[^>]*>(?:\r?\n)?([^<]*)</textarea>"))
                d[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return d;
        }

        private static JObject View(Browser b, string query)
        {
            // The query is appended as it stands, so callers start it with '&'.
            return JObject.Parse(b.Get(Dir + "dataview.aspx?page=1&rows=10" + query));
        }

        /// <summary>Job 17: the frame lists and searches; add with a photo (refusing a used number and a non-image); edit keeps the note; delete removes the photo.</summary>
        [Fact]
        public void StudentsAreAddedWithPhotoSearchedEditedAndDeleted()
        {
            Browser admin = Browser.Admin();
            string frame = admin.Get("/JW/manager/SOLLAZO_StudentBasic.aspx");
            Assert.Contains("SOLLAZO_StudentBasic_dataview.aspx", frame);
            Assert.Contains("SOLLAZO_StudentBasic_ExcelImport.aspx", frame);

            string number = Browser.Unique("N"), name = Browser.Unique("学生");
            var form = new Dictionary<string, string> { { "txtsb_year", "2016" }, { "txtsb_number", number }, { "txtsb_name", name }, { "txtsb_sex", "男" },
                { "txtsb_bdate", "2002-01-02" }, { "txtsb_rxdate", "2016-09-01" }, { "txtsb_native", "江苏" }, { "txtsb_lxdh", "123" },
                { "txtsb_address", "某路1号" }, { "txtsb_ybyxx", "某小学" }, { "txtNote", "备注" + number } };
            // Three bytes that are not an image must be refused.
            Assert.Contains("照片不是有效的图片格式！", admin.Submit(Dir + "Insert.aspx", form, "btnClose", new Dictionary<string, byte[]> { { "txtsb_zp", new byte[] { 1, 2, 3 } } }));
            // Valid image bytes sent under the key "txtsb_zp:photo.aspx" must also be refused, so
            // the test expects the upload's name to be checked as well as its content.
            Assert.Contains("照片不是有效的图片格式！", admin.Submit(Dir + "Insert.aspx", form, "btnClose", new Dictionary<string, byte[]> { { "txtsb_zp:photo.aspx", Gif } }));
            // After both refusals no student with this number may exist.
            Assert.Null(new SOLLAZO_StudentBasic_BLL().GetNumberModel(number));
            Assert.Contains("window.close();window.opener.reload('last');", admin.Submit(Dir + "Insert.aspx", form, "btnClose", new Dictionary<string, byte[]> { { "txtsb_zp", Gif } }));
            // A second insert with the same number must be refused.
            Assert.Contains("学号已存在，请重新填写！", admin.Submit(Dir + "Insert.aspx", form, "btnSubmit"));

            JObject view = View(admin, "&sb_year=2016&sb_number=" + number);
            Assert.Equal(1, (int)view["total"]);
            Assert.Equal(name, (string)view["rows"][0]["sb_name"]);
            Assert.Equal(1, (int)View(admin, "&sb_name=" + Uri.EscapeDataString(name))["total"]);
            // sb_zp holds the photo's URL, which is fetched below to check the stored bytes.
            string id = (string)view["rows"][0]["id"], photo = (string)view["rows"][0]["sb_zp"];
            Assert.StartsWith("GIF89a", admin.Get(photo));

            string url = Dir + "Edit.aspx?id=" + id, edit = admin.Get(url);
            var boxes = Boxes(edit);
            // The edit page must show the note and the birth date as yyyy-MM-dd, so the
            // posted-back boxes carry them unchanged.
            Assert.Equal("备注" + number, boxes["txtNote"]);
            Assert.Equal("2002-01-02", boxes["txtsb_bdate"]);
            boxes["txtsb_name"] = "改" + name;
            // The edit page refuses the same badly named upload as the insert page.
            Assert.Contains("照片不是有效的图片格式！", admin.PostBack(url, edit, boxes, "btnSubmit", new Dictionary<string, byte[]> { { "txtsb_zp:photo.aspx", Gif } }));
            // Posting without a file must keep the old photo, as the next checks on sb_zp and the
            // served bytes confirm.
            Assert.Contains("window.close();window.opener.reload();", admin.PostBack(url, edit, boxes, "btnSubmit"));
            SOLLAZO_StudentBasic_Model m = new SOLLAZO_StudentBasic_BLL().GetModel(new Guid(id));
            Assert.Equal("改" + name, m.sb_name);
            Assert.Equal("备注" + number, m.sb_note);
            Assert.Equal(photo, m.sb_zp);
            Assert.StartsWith("GIF89a", admin.Get(photo));

            JObject del = JObject.Parse(admin.Get(Dir + "Delete.aspx?deleteList=" + id));
            Assert.Equal(1, (int)del["data"]);
            Assert.Null(new SOLLAZO_StudentBasic_BLL().GetModel(new Guid(id)));
            // After the delete, the photo URL must no longer serve the image bytes.
            Assert.DoesNotContain("GIF89a", admin.Get(photo));
        }

        private static byte[] Xls(params string[][] rows)
        {
            // Header row of the import workbook; each data row must give its values in this column
            // order.
            return Data.Xls(new[] { "入学年份", "学籍号", "姓名", "性别", "出生年月", "入学日期", "籍贯", "联系电话", "家庭详细地址", "原毕业学校" }, rows);
        }

        /// <summary>Job 18: an .xls is imported in one transaction; a bad date names its row and saves nothing.</summary>
        [Fact]
        public void StudentsAreImportedFromExcelInOneTransaction()
        {
            Browser admin = Browser.Admin();
            string n1 = Browser.Unique("I"), n2 = Browser.Unique("I");
            string[] good = { "2017", n1, "导入" + n1, "女", "2003-04-05", "2017-09-01", "浙江", "456", "某街", "某校" };
            // The bad row's fifth value, the birth date at index 4, is not a date.
            string[] bad = { "2017", n2, "导入" + n2, "男", "不是日期", "2017-09-01", "", "", "", "" };
            string page = admin.Submit(Dir + "ExcelImport.aspx", new Dictionary<string, string>(), "btnSubmit", new Dictionary<string, byte[]> { { "excelFile", Xls(good, bad) } });
            // The error names row 2, the second data row, and the good first row must not be saved
            // either, so the file is taken as a whole or not at all.
            Assert.Contains("第2行 出生年月的格式不正确！", page);
            Assert.Null(new SOLLAZO_StudentBasic_BLL().GetNumberModel(n1));

            // With the date fixed, the same two rows import.
            bad[4] = "2003-06-07";
            page = admin.Submit(Dir + "ExcelImport.aspx", new Dictionary<string, string>(), "btnSubmit", new Dictionary<string, byte[]> { { "excelFile", Xls(good, bad) } });
            // The import key is read from the script that calls window.opener.importLoad with it.
            string key = Regex.Match(page, "window.opener.importLoad\\('([^']+)'\\)").Groups[1].Value;
            // Both imported rows carry that key.
            Assert.Equal(2, new SOLLAZO_StudentBasic_BLL().GetWhereCount(SOLLAZO_StudentBasic_DAL.sb_importKeyParam(), key, OperType.Equals));
            JObject view = View(admin, "&importKey=" + key + "&sb_number=" + n2);
            Assert.Equal("导入" + n2, (string)view["rows"][0]["sb_name"]);
            // The dataview's date is parsed and reformatted, so only the day is compared, whatever
            // time part it carries.
            Assert.Equal("2003-06-07", DateTime.Parse((string)view["rows"][0]["sb_bdate"]).ToString("yyyy-MM-dd"));
        }
    }
}
