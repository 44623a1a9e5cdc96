using System;

namespace JW_Model {

	/// <summary>
	/// 年级数据实体
	/// </summary>
	public class SOLLAZO_Grade_Model {

		/// <summary>
		/// Defaults apply until set: g_name is null and g_cdate is DateTime.MinValue. g_sort has no
		/// range rule.
		/// </summary>
		private Guid _g_id;
		private int _g_index;
		private string _g_name;
		private int _g_sort;
		private DateTime _g_cdate;

		public Guid g_id { get { return _g_id; } set { _g_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int g_index { get { return _g_index; } set { _g_index=value; } }
		/// <summary>
		/// 年级名称
		/// </summary>
		public string g_name { get { return _g_name; } set { _g_name=value; } }
		/// <summary>
		/// 排序
		/// </summary>
		public int g_sort { get { return _g_sort; } set { _g_sort=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime g_cdate { get { return _g_cdate; } set { _g_cdate=value; } }
	}
}
