/*
 * Exercises the data layer directly, without HTTP: BLL round trips, MyQuery paging, a multi-row
 * delete and SQLServerHelper.ExecuteScalar. Rows come from Data and Browser.NewTeacher. Each test
 * checks what the database hands back rather than any page output.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JW_BLL;
using JW_DAL;
using JW_DBUtility;
using JW_Model;
using Xunit;

namespace JW.Tests
{
    /// <summary>The BLL → DAL → SQLServerHelper → SqlClient → SQL Server stand-in path.</summary>
    public class DatabaseTests
    {
        [Fact]
        public void RoundTripsKeepEveryColumnType()
        {
            // The teacher from Browser.NewTeacher is expected to carry the birth date, tb_eage and
            // flags checked below; tb_index is never set here, so only a positive value is
            // required.
            var bll = new SOLLAZO_TeacherBasic_BLL();
            SOLLAZO_TeacherBasic_Model teacher = Browser.NewTeacher();
            SOLLAZO_TeacherBasic_Model read = bll.GetModel(teacher.tb_id);
            Assert.Equal(teacher.tb_name, read.tb_name);
            Assert.Equal(new DateTime(1980, 5, 1), read.tb_bdate);
            Assert.Equal(10, read.tb_eage);
            Assert.True(read.tb_index > 0);
            Assert.False(read.tb_isAdmin);
            // Changing a string and a bool and then re-reading shows that Update writes both
            // column types.
            read.tb_name = "王老师";
            read.tb_isUse = true;
            Assert.True(bll.Update(read));
            read = bll.GetModel(teacher.tb_id);
            Assert.Equal("王老师", read.tb_name);
            Assert.True(read.tb_isUse);

            SOLLAZO_Class_Model cls = Data.Class();
            SOLLAZO_StudentBasic_Model student = Data.Student(cls.c_id);
            // A result needs a student on a class roster, a class subject and a test item. 88.5
            // must come back equal to 88.50m; decimal equality ignores the difference in scale.
            var result = new SOLLAZO_Result_Model { r_id = Guid.NewGuid(), r_sbid = student.sb_id, r_ctid = Data.ClassSubject(cls.c_id, Browser.NewTeacher().tb_id).ct_id, r_tiid = Data.TestItem().ti_id, r_score = 88.5m, r_udate = DateTime.Now };
            new SOLLAZO_Result_BLL().Add(result);
            Assert.Equal(88.50m, new SOLLAZO_Result_BLL().GetModel(result.r_id).r_score);
            // 3,010 characters of Chinese text check that long content is stored without
            // truncation.
            string content = "热爱集体，乐于助人。" + new string('奖', 3000);
            var award = new SOLLAZO_Award_Model { a_id = Guid.NewGuid(), a_cid = cls.c_id, a_sbid = student.sb_id, a_title = "三好学生", a_content = content, a_sort = 1, a_cdate = DateTime.Now };
            new SOLLAZO_Award_BLL().Add(award);
            Assert.Equal(content, new SOLLAZO_Award_BLL().GetModel(award.a_id).a_content);

            new SOLLAZO_Result_BLL().DeleteItem(result.r_id);
            new SOLLAZO_Award_BLL().DeleteItem(award.a_id);
            // After a successful DeleteItem, GetModel returns null for the missing id.
            Assert.True(bll.DeleteItem(teacher.tb_id));
            Assert.Null(bll.GetModel(teacher.tb_id));
        }

        [Fact]
        public void PagingReturnsEachPageInReverseOrderWithTheTotal()
        {
            // Five terms, T1 to T5, are made under a new year with sort values 1 to 5 and paged
            // two at a time by ascending t_sort. The expected strings show that each page comes
            // back reversed: page 1 holds T1 and T2 as "T2T1", page 3 holds only T5, and page 4 is
            // empty while count still reports 5.
            SOLLAZO_SchoolYear_Model year = Data.Year();
            for (int i = 1; i <= 5; i++)
            {
                new SOLLAZO_Term_BLL().Add(new SOLLAZO_Term_Model { t_id = Guid.NewGuid(), t_syid = year.sy_id, t_name = "T" + i, t_sort = i, t_cdate = DateTime.Now });
            }
            Func<int, string> page = n =>
            {
                // The query is rebuilt for each page; filtering on the new year keeps terms from
                // other tests out of the count.
                var query = new MyQuery(new MyFrom(SOLLAZO_Term_DAL.TableName));
                query.AddColumn(SOLLAZO_Term_DAL.t_name);
                query.AddColumn(SOLLAZO_Term_DAL.t_sort);
                query.AddParam(SOLLAZO_Term_DAL.t_syidParam(), year.sy_id);
                query.AddOrder(SOLLAZO_Term_DAL.t_sort);
                int count;
                DataTable dt = new SOLLAZO_Term_BLL().PageingQuery(n, 2, query, out count);
                Assert.Equal(5, count);
                string names = "";
                foreach (DataRow row in dt.Rows)
                {
                    names += row["t_name"];
                }
                return names;
            };
            Assert.Equal("T2T1", page(1));
            Assert.Equal("T4T3", page(2));
            Assert.Equal("T5", page(3));
            Assert.Equal("", page(4));
        }

        [Fact]
        public void DeleteListRollsBackWhenARowIsStillReferenced()
        {
            // "used" gets a term, so deleting it fails. DeleteList must then raise a SqlException
            // and also undo the delete of "free", leaving both years in place.
            SOLLAZO_SchoolYear_Model free = Data.Year(), used = Data.Year();
            Data.Term(used.sy_id);
            Assert.ThrowsAny<SqlException>(() => new SOLLAZO_SchoolYear_BLL().DeleteList(new[] { free.sy_id.ToString(), used.sy_id.ToString() }));
            Assert.NotNull(new SOLLAZO_SchoolYear_BLL().GetModel(free.sy_id));
            Assert.NotNull(new SOLLAZO_SchoolYear_BLL().GetModel(used.sy_id));
        }

        [Fact]
        public void ExistsAndMaxAnswerNothingOnNoRow()
        {
            SOLLAZO_SchoolYear_Model year = Data.Year();
            // isExistTerm is false before any term exists for the year, and true after one is
            // added.
            Assert.False(new SOLLAZO_Term_BLL().isExistTerm(year.sy_id));
            Data.Term(year.sy_id);
            Assert.True(new SOLLAZO_Term_BLL().isExistTerm(year.sy_id));
            // Max over no matching rows yields SQL NULL, which ExecuteScalar returns as
            // DBNull.Value rather than null; a random Guid matches no term.
            SqlParameter id = SOLLAZO_Term_DAL.t_syidParam();
            id.Value = Guid.NewGuid();
            Assert.Equal(DBNull.Value, SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, "Select Max(t_sort) From SOLLAZO_Term where t_syid=@t_syid", id));
        }
    }
}
