/*
 * Holds one term record as a mutable object; every property reads and writes its backing field
 * directly, with no validation.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 学期数据实体
	/// </summary>
	public class SOLLAZO_Term_Model {

		private Guid _t_id;
		/// <summary>
		/// t_syid is a Guid that starts as Guid.Empty, and this class does not check it against any
		/// other record.
		/// </summary>
		private Guid _t_syid;
		private int _t_index;
		private string _t_name;
		/// <summary>
		/// t_sort and t_index are independent ints that both start at 0.
		/// </summary>
		private int _t_sort;
		private DateTime _t_cdate;

		public Guid t_id { get { return _t_id; } set { _t_id=value; } }
		public Guid t_syid { get { return _t_syid; } set { _t_syid=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int t_index { get { return _t_index; } set { _t_index=value; } }
		/// <summary>
		/// 学期名称
		/// </summary>
		public string t_name { get { return _t_name; } set { _t_name=value; } }
		/// <summary>
		/// 排序
		/// </summary>
		public int t_sort { get { return _t_sort; } set { _t_sort=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime t_cdate { get { return _t_cdate; } set { _t_cdate=value; } }
	}
}
