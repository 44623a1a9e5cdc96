/*
 * Holds one class-student record as a mutable object whose properties pass values directly to
 * their backing fields without validation.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 班级学生数据实体
	/// </summary>
	public class SOLLAZO_Class_Student_Model {

		private Guid _cs_id;
		private int _cs_index;
		private int _cs_sort;
		private Guid _cs_cid;
		private Guid _cs_sbid;
		private DateTime _cs_udate;

		public Guid cs_id { get { return _cs_id; } set { _cs_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int cs_index { get { return _cs_index; } set { _cs_index=value; } }
		public int cs_sort { get { return _cs_sort; } set { _cs_sort=value; } }
		/// <summary>
		/// 班级ID
		/// </summary>
		public Guid cs_cid { get { return _cs_cid; } set { _cs_cid=value; } }
		/// <summary>
		/// cs_sbid starts as Guid.Empty, and cs_udate starts as DateTime.MinValue until a caller
		/// assigns them.
		/// </summary>
		public Guid cs_sbid { get { return _cs_sbid; } set { _cs_sbid=value; } }
		public DateTime cs_udate { get { return _cs_udate; } set { _cs_udate=value; } }
	}
}
