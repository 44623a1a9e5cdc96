/*
 * Covers pages reached without an administrator sign-in: the public student query page, the
 * licence registration page, the password tool and the GongZi page. For the query page, records of
 * one student (a result, an award, a punishment, a comment and an attendance) are added directly
 * through the BLL Add methods with new Guid keys. Each matching BLL lookup must then return them.
 * The registration test expects a failure to reach the licence server and checks that no teacher
 * login is left behind.
 */
using System;
using System.Collections.Generic;
using JW_BLL;
using JW_Common;
using JW_Model;
using Xunit;

namespace JW.Tests
{
    public class StudentQueryRegisterTests
    {
        [Fact]
        public void StudentQueryRefusesAWrongCodeAndFindsTheStudentsRecords()
        {
            Browser b = new Browser();
            Assert.Contains("成绩查询", b.Get("/JW/JW_StudentQuery.aspx"));
            // The check-code page is fetched with this Browser before the query is posted; the
            // posted code "####" is expected not to match.
            b.Get("/JW/JW_CheckCode.aspx");
            // An ASP.NET image button is posted as its click coordinates in "ImageButton1.x" and
            // "ImageButton1.y", which is why the button argument to Submit is null here.
            var form = new Dictionary<string, string> { { "txtQuery", "S000" }, { "txtPass", "" }, { "txtValidCode", "####" }, { "ddlQueryType", "成绩" }, { "ImageButton1.x", "3" }, { "ImageButton1.y", "3" } };
            Assert.Contains("验证码输入不正确！", b.Submit("/JW/JW_StudentQuery.aspx", form, null));

            SOLLAZO_Class_Model cls = Data.Class();
            SOLLAZO_StudentBasic_Model s = Data.Student(cls.c_id);
            Guid teacher = Browser.NewTeacher().tb_id;
            // The result needs a class subject, which in turn needs a teacher, plus a test item;
            // its score is 91.5.
            new SOLLAZO_Result_BLL().Add(new SOLLAZO_Result_Model { r_id = Guid.NewGuid(), r_sbid = s.sb_id, r_ctid = Data.ClassSubject(cls.c_id, teacher).ct_id, r_tiid = Data.TestItem().ti_id, r_score = 91.5m, r_udate = DateTime.Now });
            new SOLLAZO_Award_BLL().Add(new SOLLAZO_Award_Model { a_id = Guid.NewGuid(), a_cid = cls.c_id, a_sbid = s.sb_id, a_title = "三好学生", a_content = "表现优秀", a_sort = 1, a_cdate = new DateTime(2016, 1, 5) });
            new SOLLAZO_Punishment_BLL().Add(new SOLLAZO_Punishment_Model { p_id = Guid.NewGuid(), p_cid = cls.c_id, p_sbid = s.sb_id, p_title = "警告", p_content = "迟到", p_sort = 1, p_cdate = DateTime.Now });
            new SOLLAZO_Comment_BLL().Add(new SOLLAZO_Comment_Model { c_id = Guid.NewGuid(), c_cid = cls.c_id, c_sbid = s.sb_id, c_content = "学习认真", c_sort = 1, c_cdate = DateTime.Now });
            new SOLLAZO_Attendance_BLL().Add(new SOLLAZO_Attendance_Model { a_id = Guid.NewGuid(), a_cid = cls.c_id, a_sbid = s.sb_id, a_atid = Data.AttendanceType().at_id, a_note = "", a_sort = 1, a_date = DateTime.Now });

            // An unknown student number with an empty password yields null rather than an error.
            Assert.Null(new SOLLAZO_StudentBasic_BLL().GetStudent("无此学号", ""));
            Assert.Equal(s.sb_id, new SOLLAZO_StudentBasic_BLL().GetStudent(s.sb_number, "").sb_id);
            Assert.Equal(91.5, Convert.ToDouble(new SOLLAZO_Result_BLL().StudentAllResult(s.sb_id).Rows[0]["分数"]));
            // Each of these lookups must return exactly one row, since the student is new and got
            // one record of each kind above.
            Assert.Equal(1, new SOLLAZO_Award_BLL().StudentAllAward(s.sb_id).Rows.Count);
            Assert.Equal(1, new SOLLAZO_Punishment_BLL().StudentAllPunishment(s.sb_id).Rows.Count);
            Assert.Equal(1, new SOLLAZO_Comment_BLL().StudentALLComment(s.sb_id).Rows.Count);
            Assert.Equal(1, new SOLLAZO_Attendance_BLL().StudentAllAttendance(s.sb_id).Rows.Count);
        }

        [Fact]
        public void LicenceRegistrationChecksTheFormAndIsRefusedByTheLicenceServer()
        {
            Browser b = new Browser();
            string page = b.Get("/Register.aspx");
            // The MAC box must come prefilled with exactly 12 uppercase hexadecimal digits.
            Assert.Matches("value=\"[0-9A-F]{12}\"[^>]*name=\"TxtMAC\"", page);
            string user = Browser.Unique("reg");
            var form = new Dictionary<string, string> { { "TxtUser", user }, { "TxtPassword", "pass123" }, { "TxtCustName", "实验中学" }, { "TxtDomainName", "http://jw.example" },
                { "TxtContacts", "张老师" }, { "TxtQQ", "" }, { "TxtTelePhone", "12345678" }, { "TxtEmail", "jw@example.com" },
                { "__EVENTTARGET", "btnAdd" }, { "__EVENTARGUMENT", "Click" } };
            // An empty QQ number must be refused before any server call.
            Assert.Contains("请输入QQ", b.PostBack("/Register.aspx", page, form, null));
            form["TxtQQ"] = "12345";
            // With QQ filled in, the form passes its checks and the page must report the
            // connection failure.
            Assert.Contains("连接服务器异常", b.Submit("/Register.aspx", form, null));
            // After the failure the chosen user name must not be able to sign in as a teacher.
            Assert.Null(new SOLLAZO_TeacherBasic_BLL().Login(user, "pass123"));
        }

        [Fact]
        public void PasswordToolEncryptsUnderEitherKeyAndGongZiOpens()
        {
            Browser b = new Browser();
            var form = new Dictionary<string, string> { { "txtPass", "abc123" } };
            // btnSubmit must output the password encrypted under defaultKey and Button1 the same
            // password under passKey, each matching what EncryptString produces in the test.
            Assert.Contains(EncryptString.Encrypt("abc123", EncryptString.defaultKey), b.Submit("/Associated_Site/Pass.aspx", form, "btnSubmit"));
            Assert.Contains(EncryptString.Encrypt("abc123", EncryptString.passKey), b.Submit("/Associated_Site/Pass.aspx", form, "Button1"));
            Assert.Contains("Button1", b.Get("/GongZi/Default.aspx"));
        }
    }
}
