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
        private static Cookie Cookie(Browser b, string name)
        {
            return b.Cookies.GetCookies(new System.Uri(Browser.Root)).Cast<Cookie>().FirstOrDefault(c => c.Name == name);
        }

        [Fact]
        public void AdministratorAndTeacherLogInToTheirHomes()
        {
            Browser admin = Browser.Admin();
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
            Assert.Contains("用户名或密码错误", b.Login(teacher.tb_user, "wrong"));
            Assert.Null(Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher));
            Assert.Contains("/JW/login/SysLogin.aspx", b.Get("/JW/teacher/index/index.aspx"));
        }

        [Fact]
        public void TeacherChangesPasswordAndLeaves()
        {
            SOLLAZO_TeacherBasic_Model teacher;
            Browser b = Browser.Teacher(out teacher);
            var form = new Dictionary<string, string> { { "txtUserName", teacher.tb_user }, { "txtPass", "wrong" }, { "txtNewPass", "newpass1" }, { "txtNewPass2", "newpass1" } };
            Assert.Contains("用户名和密码错误", b.Submit("/JW/teacher/index/UpdatePass.aspx", form, "btnSubmit"));
            form["txtPass"] = "secret1";
            Assert.Contains("密码修改成功", b.Submit("/JW/teacher/index/UpdatePass.aspx", form, "btnSubmit"));
            Assert.Null(new SOLLAZO_TeacherBasic_BLL().Login(teacher.tb_user, "secret1"));
            Assert.NotNull(new SOLLAZO_TeacherBasic_BLL().Login(teacher.tb_user, "newpass1"));

            Assert.Contains("SysLogin.aspx", b.Get("/JW/teacher/index/Exit.aspx"));
            Assert.True(Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher) == null || Cookie(b, SOLLAZO_TeacherBasic_BLL.Teacher).Value == "");
        }
    }
}
