/*
 * Holds one teacher-class record as a mutable object whose properties pass values directly to
 * their private fields without checks.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 老师班级数据实体
	/// </summary>
	public class SOLLAZO_TeacherClass_Model {

		private Guid _tc_id;
		/// <summary>
		/// tc_sort is declared before tc_index here, unlike the other models; both start at 0.
		/// </summary>
		private int _tc_sort;
		private int _tc_index;
		private Guid _tc_cid;
		private Guid _tc_tbid;
		private DateTime _tc_cdate;

		public Guid tc_id { get { return _tc_id; } set { _tc_id=value; } }
		public int tc_sort { get { return _tc_sort; } set { _tc_sort=value; } }
		public int tc_index { get { return _tc_index; } set { _tc_index=value; } }
		/// <summary>
		/// 班级ID
		/// </summary>
		public Guid tc_cid { get { return _tc_cid; } set { _tc_cid=value; } }
		/// <summary>
		/// 老师ID
		/// </summary>
		public Guid tc_tbid { get { return _tc_tbid; } set { _tc_tbid=value; } }
		/// <summary>
		/// tc_cdate starts as DateTime.MinValue and is never filled in automatically.
		/// </summary>
		public DateTime tc_cdate { get { return _tc_cdate; } set { _tc_cdate=value; } }
	}
}
