using System;
using System.Collections.Generic;
using System.Linq;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JW.Tests
{
    public class AttendanceCommentTests
    {
        private const string Att = "/JW/teacher/SOLLAZO_Attendance/SOLLAZO_Attendance_", Com = "/JW/teacher/SOLLAZO_Comment/SOLLAZO_Comment_";

        /// <summary>Both frames of the class, and the one-student frame naming the student and filtering by its id.</summary>
        private static void Frames(Browser admin, Browser teacher, string kind, string sbid, SOLLAZO_Class_Model c, SOLLAZO_StudentBasic_Model s)
        {
            Assert.Contains("SOLLAZO_" + kind + "_dataview.aspx?id=" + c.c_id, admin.Get("/JW/manager/SOLLAZO_" + kind + ".aspx?id=" + c.c_id));
            string frame = teacher.Get("/JW/teacher/SOLLAZO_" + kind + ".aspx?id=" + c.c_id + "&sb_id=" + s.sb_id);
            Assert.Contains(s.sb_name, frame);
            Assert.Contains(sbid + "=" + s.sb_id, frame);
            Assert.Contains("SOLLAZO_" + kind + "_Insert.aspx?id=" + c.c_id, frame);
            Assert.Contains("sb_number", teacher.Get("/JW/teacher/SOLLAZO_" + kind + "/SOLLAZO_" + kind + "_Query.aspx"));
        }

        [Fact]
        public void AttendanceOfAClassIsRecordedSearchedEditedAndDeleted()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm);
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_StudentBasic_Model s1 = Data.Student(c.c_id), s2 = Data.Student(c.c_id);
            SOLLAZO_AttendanceType_Model t1 = Data.AttendanceType(), t2 = Data.AttendanceType();
            Func<string, JObject> view = q => JObject.Parse(teacher.Get(Att + "dataview.aspx?rows=10&page=1&id=" + c.c_id + q));
            Frames(admin, teacher, "Attendance", "a_sbid", c, s1);
            Assert.Contains("无效的参数！", teacher.Get(Att + "Insert.aspx"));

            var form = new Dictionary<string, string> { { "ddla_atid", t1.at_id.ToString() }, { "ddla_csid", s1.sb_id.ToString() }, { "txta_date", "2016-03-01" }, { "txta_note", new string('迟', 501) } };
            Assert.Contains("备注最多只能填写500个字符！当前501字符", teacher.Submit(Att + "Insert.aspx?id=" + c.c_id, form, "btnSubmit"));
            Assert.Equal(0, (int)view("")["total"]);
            form["txta_note"] = "早读迟到";
            Assert.Contains("window.close();window.opener.reload('last');", teacher.Submit(Att + "Insert.aspx?id=" + c.c_id, form, "btnClose"));
            form["ddla_csid"] = s2.sb_id.ToString();
            Assert.Contains("window.opener.reload('last');", admin.Submit(Att + "Insert.aspx?id=" + c.c_id, form, "btnSubmit"));

            Assert.Equal(2, (int)view("")["total"]);
            JToken row = view("&a_sbid=" + s1.sb_id)["rows"].Single();
            Assert.Equal(t1.at_name, (string)row["at_name"]);
            Assert.Equal("早读迟到", (string)row["a_note"]);
            Assert.Equal(s1.sb_number, (string)row["sb_number"]);
            Assert.Equal(1, (int)view("&sb_name=" + Uri.EscapeDataString(s2.sb_name))["total"]);
            Assert.Equal(1, (int)view("&sb_number=" + s1.sb_number)["total"]);

            string id = (string)row["id"], edit = teacher.Get(Att + "Edit.aspx?id=" + id);
            Assert.Contains("早读迟到", edit);
            var change = new Dictionary<string, string> { { "ddla_atid", t2.at_id.ToString() }, { "ddla_csid", s1.sb_id.ToString() }, { "txta_date", "2016-03-02" }, { "txta_note", new string('x', 600) } };
            Assert.Contains("当前600字符", teacher.PostBack(Att + "Edit.aspx?id=" + id, edit, change, "btnSubmit"));
            change["txta_note"] = "病假";
            change["txta_date"] = "";
            Assert.Contains("错误！日期无效的日期格式！", teacher.PostBack(Att + "Edit.aspx?id=" + id, edit, change, "btnSubmit"));
            change["txta_date"] = "2016-03-02";
            Assert.Contains("window.close();window.opener.reload();", admin.Submit(Att + "Edit.aspx?id=" + id, change, "btnSubmit"));
            SOLLAZO_Attendance_Model m = new SOLLAZO_Attendance_BLL().GetModel(new Guid(id));
            Assert.Equal(t2.at_id, m.a_atid);
            Assert.Equal("病假", m.a_note);
            Assert.Equal(new DateTime(2016, 3, 2), m.a_date);

            Assert.Equal(1, (int)JObject.Parse(admin.Get(Att + "Delete.aspx?deleteList=" + id))["state"]);
            Assert.Equal(0, (int)view("&a_sbid=" + s1.sb_id)["total"]);
        }

        [Fact]
        public void CommentsOfAClassAreWrittenSearchedEditedAndDeleted()
        {
            Browser admin = Browser.Admin();
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm);
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_StudentBasic_Model s1 = Data.Student(c.c_id), s2 = Data.Student(c.c_id);
            Func<string, JObject> view = q => JObject.Parse(admin.Get(Com + "dataview.aspx?rows=10&page=1&id=" + c.c_id + q));
            Frames(admin, teacher, "Comment", "c_sbid", c, s2);
            Assert.Contains("无效的参数！", admin.Get(Com + "Insert.aspx"));

            var form = new Dictionary<string, string> { { "ddlc_csid", s1.sb_id.ToString() }, { "txtc_content", new string('好', 2001) } };
            Assert.Contains("评语最多只能填写2000个字符！当前2001字符", admin.Submit(Com + "Insert.aspx?id=" + c.c_id, form, "btnClose"));
            form["txtc_content"] = "学习努力";
            Assert.Contains("window.close();window.opener.reload('last');", admin.Submit(Com + "Insert.aspx?id=" + c.c_id, form, "btnClose"));
            form["ddlc_csid"] = s2.sb_id.ToString();
            Assert.Contains("window.opener.reload('last');", teacher.Submit(Com + "Insert.aspx?id=" + c.c_id, form, "btnSubmit"));

            Assert.Equal(2, (int)view("")["total"]);
            JToken row = view("&c_sbid=" + s1.sb_id)["rows"].Single();
            Assert.Equal("学习努力", (string)row["c_content"]);
            Assert.Equal(s1.sb_name, (string)row["sb_name"]);
            Assert.Equal(1, (int)view("&sb_name=" + Uri.EscapeDataString(s2.sb_name))["total"]);
            Assert.Equal(1, (int)view("&sb_number=" + s1.sb_number)["total"]);
            Assert.Equal(1, (int)JObject.Parse(admin.Get(Com + "dataview.aspx?rows=10&page=1&id=&c_sbid=" + s1.sb_id))["total"]);

            string id = (string)row["id"], edit = teacher.Get(Com + "Edit.aspx?id=" + id);
            Assert.Contains("学习努力", edit);
            var change = new Dictionary<string, string> { { "ddlc_csid", s1.sb_id.ToString() }, { "txtc_content", new string('x', 2100) } };
            Assert.Contains("当前2100字符", teacher.PostBack(Com + "Edit.aspx?id=" + id, edit, change, "btnSubmit"));
            change["txtc_content"] = "团结同学";
            Assert.Contains("window.close();window.opener.reload();", teacher.Submit(Com + "Edit.aspx?id=" + id, change, "btnSubmit"));
            Assert.Equal("团结同学", new SOLLAZO_Comment_BLL().GetModel(new Guid(id)).c_content);

            Assert.Equal(1, (int)JObject.Parse(teacher.Get(Com + "Delete.aspx?deleteList=" + id))["state"]);
            Assert.Equal(0, (int)view("&c_sbid=" + s1.sb_id)["total"]);
        }
    }
}
