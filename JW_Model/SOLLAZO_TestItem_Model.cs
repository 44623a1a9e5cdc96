/*
 * Holds one test-item record as a mutable object whose properties pass values directly to their
 * private fields without checks.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 考试项数据实体
	/// </summary>
	public class SOLLAZO_TestItem_Model {

		private Guid _ti_id;
		private int _ti_index;
		/// <summary>
		/// ti_index and ti_sort are separate ints that both start at 0; neither setter touches the
		/// other.
		/// </summary>
		private int _ti_sort;
		private string _ti_name;
		private DateTime _ti_udate;
		/// <summary>
		/// ti_note starts as null, and ti_udate starts as DateTime.MinValue until they are
		/// assigned.
		/// </summary>
		private string _ti_note;

		public Guid ti_id { get { return _ti_id; } set { _ti_id=value; } }
		public int ti_index { get { return _ti_index; } set { _ti_index=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int ti_sort { get { return _ti_sort; } set { _ti_sort=value; } }
		/// <summary>
		/// 考试项名称
		/// </summary>
		public string ti_name { get { return _ti_name; } set { _ti_name=value; } }
		/// <summary>
		/// 修改时间
		/// </summary>
		public DateTime ti_udate { get { return _ti_udate; } set { _ti_udate=value; } }
		/// <summary>
		/// 备注
		/// </summary>
		public string ti_note { get { return _ti_note; } set { _ti_note=value; } }
	}
}
