/*
 * Drives the teacher and manager class pages over HTTP through Browser sessions, seeds rows with
 * Data, and checks the JSON that each dataview page returns. Each test makes its own class, so
 * list totals count only rows tied to that class id. A teacher session and an admin session act on
 * the same URLs, so both roles are checked against one data set. Inserts and deletes go through
 * the pages, and whether they persisted is then read back through the BLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JW_BLL;
using JW_Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JW.Tests
{
    public class ClassRosterSubjectTests
    {
        /// <summary>
        /// Shared URL prefixes; each test appends a page name such as dataview.aspx, Insert.aspx or
        /// Delete.aspx, plus its query string.
        /// </summary>
        private const string Roster = "/JW/teacher/SOLLAZO_Class_Student/SOLLAZO_Class_Student_", Subjects = "/JW/teacher/SOLLAZO_Class_Subject/SOLLAZO_Class_Subject_";

        /// <summary>
        /// Fetches the first page of up to 50 rows as JSON. The separator check lets callers pass a
        /// URL that already has a query: '...dataview.aspx?id=5' becomes
        /// '...?id=5&amp;page=1&amp;rows=50', while a bare URL gets '?page=1&amp;rows=50'.
        /// </summary>
        private static JObject View(Browser b, string url)
        {
            return JObject.Parse(b.Get(url + (url.Contains("?") ? "&" : "?") + "page=1&rows=50"));
        }

        /// <summary>Job 19: a teacher sees only the classes they are class teacher of, each linking its frames.</summary>
        [Fact]
        public void TeacherSeesOnlyTheirClasses()
        {
            SOLLAZO_TeacherBasic_Model teacher;
            Browser b = Browser.Teacher(out teacher);
            // Two classes, and only one belongs to this teacher; the other gets a second teacher,
            // so the list must leave out a class that does have a class teacher.
            SOLLAZO_Class_Model mine = Data.Class(), other = Data.Class();
            Data.ClassTeacher(mine.c_id, teacher.tb_id);
            Data.ClassTeacher(other.c_id, Browser.NewTeacher().tb_id);

            Assert.Contains("SOLLAZO_Class/SOLLAZO_Class_dataview.aspx", b.Get("/JW/teacher/SOLLAZO_TeacherClass.aspx"));
            JObject view = View(b, "/JW/teacher/SOLLAZO_Class/SOLLAZO_Class_dataview.aspx");
            Assert.Equal(1, (int)view["total"]);
            Assert.Equal(mine.c_id.ToString(), (string)view["rows"][0]["id"]);
            Assert.Equal(mine.c_name, (string)view["rows"][0]["c_name"]);
            // The c_tid column carries the term's name rather than its Guid, so it is compared
            // with the name looked up through the BLL; the total of 1 above holds only if the
            // teacher from Browser.Teacher has no other class.
            Assert.Equal(new SOLLAZO_Term_BLL().GetModel(mine.c_tid).t_name, (string)view["rows"][0]["c_tid"]);

            // The roster and subject frame pages are only checked for embedding the dataview URL
            // with this class id.
            Assert.Contains("SOLLAZO_Class_Student_dataview.aspx?id=" + mine.c_id, b.Get("/JW/teacher/SOLLAZO_Class_Student.aspx?id=" + mine.c_id));
            Assert.Contains("SOLLAZO_Class_Subject_dataview.aspx?id=" + mine.c_id, b.Get("/JW/teacher/SOLLAZO_Class_Subject.aspx?id=" + mine.c_id));
        }

        /// <summary>Job 20: the roster lists; students are added by number and by picking, never twice; removal keeps the student.</summary>
        [Fact]
        public void RosterAddsByNumberAndByPickingAndRemoves()
        {
            SOLLAZO_TeacherBasic_Model teacher;
            Browser b = Browser.Teacher(out teacher), admin = Browser.Admin();
            SOLLAZO_Class_Model c = Data.Class();
            Data.ClassTeacher(c.c_id, teacher.tb_id);
            SOLLAZO_StudentBasic_Model s1 = Data.Student(), s2 = Data.Student(), s3 = Data.Student();
            string list = Roster + "dataview.aspx?id=" + c.c_id;

            // With only a key parameter, Insert.aspx acts as a lookup by student number and
            // answers JSON with state, id and name; an unknown number yields the not-found message
            // instead.
            JObject found = JObject.Parse(b.Get(Roster + "Insert.aspx?key=" + s1.sb_number));
            Assert.Equal(1, (int)found["state"]);
            Assert.Equal(s1.sb_id.ToString(), (string)found["id"]);
            Assert.Equal(s1.sb_name, (string)found["name"]);
            Assert.Contains("该学籍号不存在对应学生！", b.Get(Roster + "Insert.aspx?key=" + Browser.Unique("NO")));

            string insert = Roster + "Insert.aspx?id=" + c.c_id;
            // hflist carries a comma-separated list of student ids; the second post repeats s1,
            // and the total of 2 shows it was not added twice.
            Assert.Contains("window.opener.reload()", b.Submit(insert, new Dictionary<string, string> { { "hflist", s1.sb_id.ToString() } }, "btnSubmit"));
            b.Submit(insert, new Dictionary<string, string> { { "hflist", s1.sb_id + "," + s2.sb_id } }, "btnSubmit");
            Assert.Equal(2, (int)View(b, list)["total"]);

            Assert.Contains("SOLLAZO_Class_Student_dataview.aspx?id=" + c.c_id, admin.Get("/JW/manager/SOLLAZO_Class_Student.aspx?id=" + c.c_id));
            Assert.Contains("SOLLAZO_StudentBasic_dataview.aspx", admin.Get(Roster + "Select.aspx?id=" + c.c_id));
            // The admin's Select page takes setList and classID on the query string; s2 is already
            // on the roster, so a total of 3 rather than 4 shows the duplicate was skipped.
            Assert.Contains("保存成功！", admin.Get(Roster + "Select.aspx?setList=" + s2.sb_id + "," + s3.sb_id + "&classID=" + c.c_id));
            JObject view = View(admin, list);
            Assert.Equal(3, (int)view["total"]);
            Assert.Equal(new[] { s1.sb_number, s2.sb_number, s3.sb_number }.OrderBy(x => x), view["rows"].Select(r => (string)r["sb_number"]).OrderBy(x => x));

            // Delete takes the roster row's id, which is the class-student link id and not sb_id;
            // its data field reports how many links were removed.
            string cs3 = (string)view["rows"].First(r => (string)r["sb_id"] == s3.sb_id.ToString())["id"];
            Assert.Equal(1, (int)JObject.Parse(b.Get(Roster + "Delete.aspx?deleteList=" + cs3))["data"]);
            Assert.Equal(2, (int)View(b, list)["total"]);
            // The student record itself must survive removal from the roster.
            Assert.NotNull(new SOLLAZO_StudentBasic_BLL().GetModel(s3.sb_id));
        }

        /// <summary>Job 21: a subject is added with its teacher, refused a second time, listed and removed.</summary>
        [Fact]
        public void ClassSubjectsAreAddedRefusedTwiceAndRemoved()
        {
            SOLLAZO_TeacherBasic_Model teacher;
            Browser b = Browser.Teacher(out teacher), admin = Browser.Admin();
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_Subject_Model s = Data.Subject();
            SOLLAZO_TeacherBasic_Model t2 = Browser.NewTeacher();

            // The page is fetched first so that PostBack can reuse its form state; the rendered
            // page must show the class name.
            string insert = Subjects + "Insert.aspx?id=" + c.c_id, page = b.Get(insert);
            Assert.Contains(c.c_name, page);
            var form = new Dictionary<string, string> { { "ddlct_sid", s.s_id.ToString() }, { "ddlTeacher", t2.tb_id.ToString() } };
            // The teacher's first save uses btnClose, whose script closes the popup; the admin
            // then repeats the same subject and gets the already-exists message, so one class
            // holds a subject only once.
            Assert.Contains("window.close();window.opener.reload('last');", b.PostBack(insert, page, form, "btnClose"));
            Assert.Contains("错误！该班级已存在该课程！", admin.Submit(insert, form, "btnSubmit"));

            Assert.Contains("SOLLAZO_Class_Subject_dataview.aspx?id=" + c.c_id, admin.Get("/JW/manager/SOLLAZO_Class_Subject.aspx?id=" + c.c_id));
            JObject view = View(admin, Subjects + "dataview.aspx?id=" + c.c_id);
            Assert.Equal(1, (int)view["total"]);
            Assert.Equal(s.s_name, (string)view["rows"][0]["s_name"]);
            // The listed teacher is t2, the one chosen in the form, not the logged-in teacher, who
            // was never made class teacher of c in this test.
            Assert.Equal(t2.tb_name, (string)view["rows"][0]["tb_name"]);

            // Delete takes the row id from the list, and the teacher's view of the same list is
            // empty afterwards.
            Assert.Equal(1, (int)JObject.Parse(admin.Get(Subjects + "Delete.aspx?deleteList=" + view["rows"][0]["id"]))["data"]);
            Assert.Equal(0, (int)View(b, Subjects + "dataview.aspx?id=" + c.c_id)["total"]);
        }
    }
}
