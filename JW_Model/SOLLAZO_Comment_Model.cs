/*
 * Holds one conduct-comment record as a mutable object; each property reads and writes its backing
 * field with no validation.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 操行评语数据实体
	/// </summary>
	public class SOLLAZO_Comment_Model {

		private Guid _c_id;
		private int _c_index;
		private Guid _c_cid;
		private int _c_sort;
		/// <summary>
		/// c_content is a string that starts as null, so callers reading it should allow for null
		/// as well as empty text.
		/// </summary>
		private string _c_content;
		private Guid _c_sbid;
		private DateTime _c_cdate;

		public Guid c_id { get { return _c_id; } set { _c_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int c_index { get { return _c_index; } set { _c_index=value; } }
		/// <summary>
		/// 班级ID
		/// </summary>
		public Guid c_cid { get { return _c_cid; } set { _c_cid=value; } }
		public int c_sort { get { return _c_sort; } set { _c_sort=value; } }
		/// <summary>
		/// 评语内容
		/// </summary>
		public string c_content { get { return _c_content; } set { _c_content=value; } }
		/// <summary>
		/// c_sbid starts as Guid.Empty, and c_cdate starts as DateTime.MinValue, until they are
		/// assigned.
		/// </summary>
		public Guid c_sbid { get { return _c_sbid; } set { _c_sbid=value; } }
		public DateTime c_cdate { get { return _c_cdate; } set { _c_cdate=value; } }
	}
}
