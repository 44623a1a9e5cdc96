using System.Collections.Generic;
using System.Linq;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JW.Tests
{
    public class AwardPunishmentTests
    {
        /// <summary>Job 12 (kind Award, prefix a) and job 13 (Punishment, p): both frames, add, search, edit, delete.</summary>
        private static void Job(string kind, string p)
        {
            string dir = "/JW/manager/SOLLAZO_" + kind + "/SOLLAZO_" + kind + "_";
            Browser admin = Browser.Admin();
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm);
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_StudentBasic_Model s1 = Data.Student(c.c_id), s2 = Data.Student(c.c_id);
            System.Func<string, JObject> view = q => JObject.Parse(admin.Get(dir + "dataview.aspx?rows=10&page=1&id=" + c.c_id + q));

            Assert.Contains("无效的参数！", admin.Get(dir + "Insert.aspx"));
            Assert.Contains("SOLLAZO_" + kind + "_dataview.aspx?id=" + c.c_id, admin.Get("/JW/manager/SOLLAZO_" + kind + ".aspx?id=" + c.c_id));
            string frame = teacher.Get("/JW/teacher/SOLLAZO_" + kind + ".aspx?id=" + c.c_id + "&sb_id=" + s1.sb_id);
            Assert.Contains(s1.sb_name, frame);
            Assert.Contains(p + "_sbid=" + s1.sb_id, frame);

            string title = "三好学生" + Browser.Unique(""), content = "学习努力，\r\n团结同学。";
            var form = new Dictionary<string, string> { { "ddl" + p + "_csid", s1.sb_id.ToString() }, { "txt" + p + "_title", title }, { "txt" + p + "_content", content }, { "txt" + p + "_cdate", "2016-05-04" } };
            form["txt" + p + "_cdate"] = "2016-02-30";
            Assert.Contains("错误！日期无效的日期格式！", admin.Submit(dir + "Insert.aspx?id=" + c.c_id, form, "btnClose"));
            form["txt" + p + "_cdate"] = "2016-05-04";
            Assert.Contains("window.close();window.opener.reload('last');", admin.Submit(dir + "Insert.aspx?id=" + c.c_id, form, "btnClose"));
            form["ddl" + p + "_csid"] = s2.sb_id.ToString();
            form["txt" + p + "_title"] = "第二条";
            Assert.Contains("window.opener.reload('last');", teacher.Submit(dir + "Insert.aspx?id=" + c.c_id, form, "btnSubmit"));

            JObject all = view("");
            Assert.Equal(2, (int)all["total"]);
            JToken row = all["rows"].Single(r => (string)r["sb_name"] == s1.sb_name);
            Assert.Equal(title, (string)row[p + "_title"]);
            Assert.Equal(content, (string)row[p + "_content"]);
            Assert.Equal(s1.sb_number, (string)row["sb_number"]);
            Assert.Equal(1, (int)view("&" + p + "_sbid=" + s2.sb_id)["total"]);
            Assert.Equal(1, (int)view("&sb_name=" + System.Uri.EscapeDataString(s1.sb_name))["total"]);
            Assert.Equal(1, (int)view("&sb_number=" + s2.sb_number)["total"]);

            string id = (string)row["id"];
            string edit = teacher.Get(dir + "Edit.aspx?id=" + id);
            Assert.Contains(title, edit);
            form["ddl" + p + "_csid"] = s1.sb_id.ToString();
            form["txt" + p + "_title"] = "改过的" + title;
            form["txt" + p + "_cdate"] = "";
            Assert.Contains("错误！日期无效的日期格式！", teacher.PostBack(dir + "Edit.aspx?id=" + id, edit, form, "btnSubmit"));
            form["txt" + p + "_cdate"] = "2016-05-04";
            Assert.Contains("window.opener.reload();", teacher.PostBack(dir + "Edit.aspx?id=" + id, edit, form, "btnSubmit"));
            Assert.Equal("改过的" + title, (string)view("&" + p + "_sbid=" + s1.sb_id)["rows"][0][p + "_title"]);

            JObject del = JObject.Parse(admin.Get(dir + "Delete.aspx?deleteList=" + id));
            Assert.Equal(1, (int)del["state"]);
            Assert.Equal(1, (int)view("")["total"]);
            Assert.Contains("sb_number", admin.Get(dir + "Query.aspx"));
        }

        [Fact]
        public void AwardsOfAClassAreAddedSearchedEditedAndDeletedFromBothFrames()
        {
            Job("Award", "a");
        }

        [Fact]
        public void PunishmentsOfAClassAreAddedSearchedEditedAndDeletedFromBothFrames()
        {
            Job("Punishment", "p");
        }
    }
}
