/*
 * Holds one class record as a mutable object; each property reads and writes its backing field
 * directly, and no value is checked.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 班级数据实体
	/// </summary>
	public class SOLLAZO_Class_Model {

		private Guid _c_id;
		/// <summary>
		/// c_grade and c_tid are Guids rather than text, default to Guid.Empty, and nothing in this
		/// class confirms they match existing records.
		/// </summary>
		private Guid _c_grade;
		private Guid _c_tid;
		private int _c_index;
		private string _c_name;
		/// <summary>
		/// c_sort and c_index are separate ints that both start at 0, and neither is derived from
		/// the other.
		/// </summary>
		private int _c_sort;
		private DateTime _c_cdate;

		public Guid c_id { get { return _c_id; } set { _c_id=value; } }
		public Guid c_grade { get { return _c_grade; } set { _c_grade=value; } }
		public Guid c_tid { get { return _c_tid; } set { _c_tid=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int c_index { get { return _c_index; } set { _c_index=value; } }
		/// <summary>
		/// 班级名称
		/// </summary>
		public string c_name { get { return _c_name; } set { _c_name=value; } }
		/// <summary>
		/// 排序
		/// </summary>
		public int c_sort { get { return _c_sort; } set { _c_sort=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime c_cdate { get { return _c_cdate; } set { _c_cdate=value; } }
	}
}
