using System;

namespace JW_Model {

	/// <summary>
	/// 科目数据实体
	/// </summary>
	public class SOLLAZO_Subject_Model {

		/// <summary>
		/// s_note is optional text and stays null unless set.
		/// </summary>
		private Guid _s_id;
		private int _s_index;
		private string _s_name;
		private int _s_sort;
		/// <summary>
		/// s_cdate is DateTime.MinValue until assigned, because nothing stamps it automatically.
		/// </summary>
		private DateTime _s_cdate;
		private string _s_note;

		public Guid s_id { get { return _s_id; } set { _s_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int s_index { get { return _s_index; } set { _s_index=value; } }
		/// <summary>
		/// 科目名称
		/// </summary>
		public string s_name { get { return _s_name; } set { _s_name=value; } }
		/// <summary>
		/// 排序
		/// </summary>
		public int s_sort { get { return _s_sort; } set { _s_sort=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime s_cdate { get { return _s_cdate; } set { _s_cdate=value; } }
		/// <summary>
		/// 备注
		/// </summary>
		public string s_note { get { return _s_note; } set { _s_note=value; } }
	}
}
