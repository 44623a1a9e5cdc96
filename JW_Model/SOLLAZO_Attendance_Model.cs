/*
 * Holds one attendance record as a mutable object whose properties pass values straight to their
 * backing fields, with no validation or defaults beyond those of the field types.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 考勤数据实体
	/// </summary>
	public class SOLLAZO_Attendance_Model {

		private Guid _a_id;
		private int _a_index;
		private int _a_sort;
		/// <summary>
		/// These three Guid fields start as Guid.Empty, and nothing in this class checks that a
		/// value set here matches any other record.
		/// </summary>
		private Guid _a_cid;
		private Guid _a_atid;
		private Guid _a_sbid;
		private string _a_note;
		private DateTime _a_date;

		public Guid a_id { get { return _a_id; } set { _a_id=value; } }
		public int a_index { get { return _a_index; } set { _a_index=value; } }
		public int a_sort { get { return _a_sort; } set { _a_sort=value; } }
		public Guid a_cid { get { return _a_cid; } set { _a_cid=value; } }
		public Guid a_atid { get { return _a_atid; } set { _a_atid=value; } }
		public Guid a_sbid { get { return _a_sbid; } set { _a_sbid=value; } }
		public string a_note { get { return _a_note; } set { _a_note=value; } }
		public DateTime a_date { get { return _a_date; } set { _a_date=value; } }
	}
}
