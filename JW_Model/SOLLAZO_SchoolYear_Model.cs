using System;

namespace JW_Model {

	/// <summary>
	/// 学年数据实体
	/// </summary>
	public class SOLLAZO_SchoolYear_Model {

		/// <summary>
		/// sy_name is free text and nothing here parses it. Ordering relies on the separate ints
		/// sy_sort and sy_index.
		/// </summary>
		private Guid _sy_id;
		private int _sy_index;
		private string _sy_name;
		private int _sy_sort;
		private DateTime _sy_cdate;

		public Guid sy_id { get { return _sy_id; } set { _sy_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int sy_index { get { return _sy_index; } set { _sy_index=value; } }
		/// <summary>
		/// 学年名称
		/// </summary>
		public string sy_name { get { return _sy_name; } set { _sy_name=value; } }
		/// <summary>
		/// 排序
		/// </summary>
		public int sy_sort { get { return _sy_sort; } set { _sy_sort=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime sy_cdate { get { return _sy_cdate; } set { _sy_cdate=value; } }
	}
}
