/*
 * Builds database rows for tests by filling a model with a fresh Guid key, passing it to the
 * matching BLL Add, and returning the model so callers can read back ids and names. Some helpers
 * chain. Class first creates a year, a term under that year and a grade. Student(cid) and
 * ClassSubject add a link row on top of a newly made student or subject. Xls turns string arrays
 * into an in-memory .xls workbook for upload tests.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using JW_BLL;
using JW_Model;

namespace JW.Tests
{
    /// <summary>Makes the rows a test stands on through the project's BLL, each under a new name.</summary>
    public static class Data
    {
        public static SOLLAZO_SchoolYear_Model Year()
        {
            var m = new SOLLAZO_SchoolYear_Model { sy_id = Guid.NewGuid(), sy_name = Browser.Unique("学年"), sy_sort = 1, sy_cdate = DateTime.Now };
            new SOLLAZO_SchoolYear_BLL().Add(m);
            return m;
        }

        public static SOLLAZO_Term_Model Term(Guid syid)
        {
            var m = new SOLLAZO_Term_Model { t_id = Guid.NewGuid(), t_syid = syid, t_name = Browser.Unique("学期"), t_sort = 1, t_cdate = DateTime.Now };
            new SOLLAZO_Term_BLL().Add(m);
            return m;
        }

        public static SOLLAZO_Grade_Model Grade()
        {
            var m = new SOLLAZO_Grade_Model { g_id = Guid.NewGuid(), g_name = Browser.Unique("年级"), g_sort = 1, g_cdate = DateTime.Now };
            new SOLLAZO_Grade_BLL().Add(m);
            return m;
        }

        /// <summary>A class in a new year, term and grade.</summary>
        public static SOLLAZO_Class_Model Class()
        {
            // Term(Year()) runs first, so one call adds four rows: year, term, grade and class.
            // Tests reach the year back through c_tid and then the term's t_syid.
            var m = new SOLLAZO_Class_Model { c_id = Guid.NewGuid(), c_tid = Term(Year().sy_id).t_id, c_grade = Grade().g_id, c_name = Browser.Unique("班级"), c_sort = 1, c_cdate = DateTime.Now };
            new SOLLAZO_Class_BLL().Add(m);
            return m;
        }

        public static SOLLAZO_StudentBasic_Model Student()
        {
            // One key feeds both the number ("S" + key) and the name, so a student's number and
            // name share the same suffix.
            string key = Browser.Unique("");
            var m = new SOLLAZO_StudentBasic_Model
            {
                sb_id = Guid.NewGuid(), sb_year = "2015", sb_number = "S" + key, sb_name = "学生" + key, sb_sex = "女",
                sb_bdate = new DateTime(2001, 3, 4), sb_rxdate = new DateTime(2015, 9, 1), sb_cdate = DateTime.Now, sb_note = ""
            };
            new SOLLAZO_StudentBasic_BLL().Add(m);
            return m;
        }

        /// <summary>A new student on the roster of the class.</summary>
        public static SOLLAZO_StudentBasic_Model Student(Guid cid)
        {
            var s = Student();
            // The link row points at the student's sb_id; its own cs_id is the id that the roster
            // Delete page takes.
            new SOLLAZO_Class_Student_BLL().Add(new SOLLAZO_Class_Student_Model { cs_id = Guid.NewGuid(), cs_cid = cid, cs_sbid = s.sb_id, cs_sort = 1, cs_udate = DateTime.Now });
            return s;
        }

        public static SOLLAZO_Subject_Model Subject()
        {
            var m = new SOLLAZO_Subject_Model { s_id = Guid.NewGuid(), s_name = Browser.Unique("课程"), s_sort = 1, s_cdate = DateTime.Now, s_note = "" };
            new SOLLAZO_Subject_BLL().Add(m);
            return m;
        }

        /// <summary>A new subject taught in the class by the teacher.</summary>
        public static SOLLAZO_Class_Subject_Model ClassSubject(Guid cid, Guid tbid)
        {
            // Each call makes a fresh subject, so two calls for the same class give two distinct
            // subjects rather than a duplicate.
            var m = new SOLLAZO_Class_Subject_Model { ct_id = Guid.NewGuid(), ct_cid = cid, ct_sid = Subject().s_id, ct_tbid = tbid, ct_sort = 1, ct_udate = DateTime.Now };
            new SOLLAZO_Class_Subject_BLL().Add(m);
            return m;
        }

        public static SOLLAZO_TestItem_Model TestItem()
        {
            var m = new SOLLAZO_TestItem_Model { ti_id = Guid.NewGuid(), ti_name = Browser.Unique("考试"), ti_sort = 1, ti_udate = DateTime.Now, ti_note = "" };
            new SOLLAZO_TestItem_BLL().Add(m);
            return m;
        }

        public static SOLLAZO_AttendanceType_Model AttendanceType()
        {
            var m = new SOLLAZO_AttendanceType_Model { at_id = Guid.NewGuid(), at_name = Browser.Unique("迟到"), at_sort = 1, at_cdate = DateTime.Now };
            new SOLLAZO_AttendanceType_BLL().Add(m);
            return m;
        }

        /// <summary>Makes the teacher a class teacher of the class.</summary>
        public static void ClassTeacher(Guid cid, Guid tbid)
        {
            // Adds only the link row; both ids come from rows made elsewhere.
            new SOLLAZO_TeacherClass_BLL().Add(new SOLLAZO_TeacherClass_Model { tc_id = Guid.NewGuid(), tc_cid = cid, tc_tbid = tbid, tc_sort = 1, tc_cdate = DateTime.Now });
        }

        /// <summary>An .xls whose first sheet holds the header row, then the rows, all cells text.</summary>
        public static byte[] Xls(string[] header, params string[][] rows)
        {
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            // The loop runs rows.Length + 1 times. r = 0 writes the header and r = k writes
            // rows[k-1], so two data rows fill sheet rows 0, 1 and 2. Rows may differ in length
            // because each one is written cell by cell.
            for (int r = 0; r <= rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                string[] cells = r == 0 ? header : rows[r - 1];
                for (int i = 0; i < cells.Length; i++) row.CreateCell(i).SetCellValue(cells[i]);
            }
            // The workbook is written to memory and returned as bytes, ready to post as a file
            // upload.
            var ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }
    }
}
