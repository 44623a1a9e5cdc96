/*
 * Checks login, logout, password change and access control by driving the site with Browser
 * sessions and inspecting their cookie jars. Admin and teacher logins are told apart by the cookie
 * names exposed as constants on SOLLAZO_TeacherBasic_BLL. A refused request shows up as the login
 * page path in the response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using JW_BLL;
using JW_Model;
using Xunit;

namespace JW.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Finds a cookie by name among those the session holds for the site root, or returns null
        /// when it is absent.
        /// </summary>
        private static Cookie Cookie(Browser b, string name)
        {
            return b.Cookies.GetCookies(new System.Uri(Browser.Root)).Cast<Cookie>().FirstOrDefault(c => c.Name == name);
        }

        [Fact]
        public void AdministratorAndTeacherLogInToTheirHomes()
        {
            Browser admin = Browser.Admin();
            // Each role must end up on its own home page and hold its own cookie.
            Assert.Equal("/JW/manager/index.aspx", admin.LastUrl);
            Assert.NotNull(Cookie(admin, SOLLAZO_TeacherBasic_BLL.Admin));

            SOLLAZO_TeacherBasic_Model teacher;
            Browser b = Browser.Teacher(out teacher);
            Assert.Equal("/JW/teacher/index/index.aspx", b.LastUrl);
            Assert.NotNull(Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndHomeWithoutCookieSendsToLogin()
        {
            SOLLAZO_TeacherBasic_Model teacher = Browser.NewTeacher();
            Browser b = new Browser();
            // A failed login must leave no teacher cookie, and the teacher home then answers with
            // the login page path.
            Assert.Contains("用户名或密码错误", b.Login(teacher.tb_user, "wrong"));
            Assert.Null(Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher));
            Assert.Contains("/JW/login/SysLogin.aspx", b.Get("/JW/teacher/index/index.aspx"));
        }

        /// <summary>The pages behind the frames ask for a login: a visitor reads and deletes nothing, a teacher nothing of the administrator's.</summary>
        [Fact]
        public void PagesBehindTheFramesSendWhoIsNotLoggedInToLogin()
        {
            SOLLAZO_SchoolYear_Model year = Data.Year();
            SOLLAZO_TeacherBasic_Model tm;
            Browser teacher = Browser.Teacher(out tm), visitor = new Browser();
            SOLLAZO_Class_Model c = Data.Class();
            SOLLAZO_StudentBasic_Model s = Data.Student(c.c_id);
            SOLLAZO_Class_Subject_Model cs = Data.ClassSubject(c.c_id, tm.tb_id);
            // The manager delete page sends both the anonymous visitor and a logged-in teacher to
            // login, and the year still exists afterwards, so nothing was deleted.
            foreach (Browser b in new[] { visitor, teacher })
            {
                Assert.Contains("/JW/login/SysLogin.aspx", b.Get("/JW/manager/SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Delete.aspx?deleteList=" + year.sy_id));
            }
            Assert.NotNull(new SOLLAZO_SchoolYear_BLL().GetModel(year.sy_id));
            // A teacher page refuses the visitor: the class subject survives, and the student
            // lookup by number must not reveal the name.
            Assert.Contains("/JW/login/SysLogin.aspx", visitor.Get("/JW/teacher/SOLLAZO_Class_Subject/SOLLAZO_Class_Subject_Delete.aspx?deleteList=" + cs.ct_id));
            Assert.NotNull(new SOLLAZO_Class_Subject_BLL().GetModel(cs.ct_id));
            Assert.DoesNotContain(s.sb_name, visitor.Get("/JW/teacher/SOLLAZO_Class_Student/SOLLAZO_Class_Student_Insert.aspx?key=" + s.sb_number));
        }

        [Fact]
        public void TeacherChangesPasswordAndLeaves()
        {
            SOLLAZO_TeacherBasic_Model teacher;
            Browser b = Browser.Teacher(out teacher);
            // The first submit gives a wrong current password and is refused. The second uses
            // secret1, the password this test expects Browser.Teacher to have set, and after it
            // only the new password logs in through the BLL.
            var form = new Dictionary<string, string> { { "txtUserName", teacher.tb_user }, { "txtPass", "wrong" }, { "txtNewPass", "newpass1" }, { "txtNewPass2", "newpass1" } };
            Assert.Contains("用户名和密码错误", b.Submit("/JW/teacher/index/UpdatePass.aspx", form, "btnSubmit"));
            form["txtPass"] = "secret1";
            Assert.Contains("密码修改成功", b.Submit("/JW/teacher/index/UpdatePass.aspx", form, "btnSubmit"));
            Assert.Null(new SOLLAZO_TeacherBasic_BLL().Login(teacher.tb_user, "secret1"));
            Assert.NotNull(new SOLLAZO_TeacherBasic_BLL().Login(teacher.tb_user, "newpass1"));

            // After Exit, the teacher cookie is either gone or empty, and both count as logged
            // out.
            Assert.Contains("SysLogin.aspx", b.Get("/JW/teacher/index/Exit.aspx"));
            Assert.True(Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher) == null || Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher).Value == "");
        }
    }
}
