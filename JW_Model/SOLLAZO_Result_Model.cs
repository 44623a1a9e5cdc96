/*
 * Holds one exam result as a mutable object whose properties pass values directly to their backing
 * fields without checks.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 考试结果数据实体
	/// </summary>
	public class SOLLAZO_Result_Model {

		private Guid _r_id;
		private Guid _r_sbid;
		private Guid _r_ctid;
		/// <summary>
		/// r_ctid and r_tiid start as Guid.Empty, and nothing here confirms they match existing
		/// records.
		/// </summary>
		private Guid _r_tiid;
		private int _r_index;
		private Nullable<decimal> _r_score;
		private DateTime _r_udate;

		public Guid r_id { get { return _r_id; } set { _r_id=value; } }
		public Guid r_sbid { get { return _r_sbid; } set { _r_sbid=value; } }
		/// <summary>
		/// 班级科目ID
		/// </summary>
		public Guid r_ctid { get { return _r_ctid; } set { _r_ctid=value; } }
		public Guid r_tiid { get { return _r_tiid; } set { _r_tiid=value; } }
		public int r_index { get { return _r_index; } set { _r_index=value; } }
		/// <summary>
		/// Because r_score is Nullable&lt;decimal&gt;, null means no score was set, which is
		/// different from a score of 0; use HasValue or GetValueOrDefault before doing arithmetic.
		/// </summary>
		public Nullable<decimal> r_score { get { return _r_score; } set { _r_score=value; } }
		public DateTime r_udate { get { return _r_udate; } set { _r_udate=value; } }
	}
}
