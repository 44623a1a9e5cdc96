/*
 * Calls NotLoginBack with the Admin and Teacher values on every load and has no other server-side
 * logic.
 */
using System;
using Jayrock.Json;
using JW_BLL;
using JW_Common;
using JW_DAL;
using JW_DBUtility;

public partial class JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_Query : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		SOLLAZO_TeacherBasic_BLL.NotLoginBack(SOLLAZO_TeacherBasic_BLL.Admin, SOLLAZO_TeacherBasic_BLL.Teacher);
	}
}
