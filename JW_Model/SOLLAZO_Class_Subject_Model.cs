/*
 * Holds one class-subject record as a mutable object; the properties pass values directly to
 * private fields and perform no checks.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 班级科目数据实体
	/// </summary>
	public class SOLLAZO_Class_Subject_Model {

		private Guid _ct_id;
		private int _ct_index;
		private int _ct_sort;
		/// <summary>
		/// The three Guid links ct_cid, ct_sid and ct_tbid start as Guid.Empty, and this class does
		/// not verify them against any other object.
		/// </summary>
		private Guid _ct_cid;
		private Guid _ct_sid;
		private Guid _ct_tbid;
		/// <summary>
		/// ct_udate is never set automatically; callers must assign it, or it stays
		/// DateTime.MinValue.
		/// </summary>
		private DateTime _ct_udate;

		public Guid ct_id { get { return _ct_id; } set { _ct_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int ct_index { get { return _ct_index; } set { _ct_index=value; } }
		public int ct_sort { get { return _ct_sort; } set { _ct_sort=value; } }
		/// <summary>
		/// 班级ID
		/// </summary>
		public Guid ct_cid { get { return _ct_cid; } set { _ct_cid=value; } }
		/// <summary>
		/// 科目ID
		/// </summary>
		public Guid ct_sid { get { return _ct_sid; } set { _ct_sid=value; } }
		/// <summary>
		/// 老师ID
		/// </summary>
		public Guid ct_tbid { get { return _ct_tbid; } set { _ct_tbid=value; } }
		/// <summary>
		/// 修改时间
		/// </summary>
		public DateTime ct_udate { get { return _ct_udate; } set { _ct_udate=value; } }
	}
}
