/*
 * Holds one award record as a mutable object; every property is a direct pass-through to its
 * private field with no checks.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 表彰数据实体
	/// </summary>
	public class SOLLAZO_Award_Model {

		private Guid _a_id;
		private int _a_index;
		private int _a_sort;
		private Guid _a_cid;
		private string _a_title;
		private string _a_content;
		/// <summary>
		/// a_sbid starts as Guid.Empty, like a_id and a_cid, so a new instance is not tied to any
		/// record until these are set.
		/// </summary>
		private Guid _a_sbid;
		private DateTime _a_cdate;

		public Guid a_id { get { return _a_id; } set { _a_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int a_index { get { return _a_index; } set { _a_index=value; } }
		public int a_sort { get { return _a_sort; } set { _a_sort=value; } }
		/// <summary>
		/// 班级ID
		/// </summary>
		public Guid a_cid { get { return _a_cid; } set { _a_cid=value; } }
		/// <summary>
		/// 表彰标题
		/// </summary>
		public string a_title { get { return _a_title; } set { _a_title=value; } }
		/// <summary>
		/// 表彰内容
		/// </summary>
		public string a_content { get { return _a_content; } set { _a_content=value; } }
		public Guid a_sbid { get { return _a_sbid; } set { _a_sbid=value; } }
		/// <summary>
		/// a_cdate is a non-nullable DateTime, so an instance whose date was never set reports
		/// DateTime.MinValue rather than null.
		/// </summary>
		public DateTime a_cdate { get { return _a_cdate; } set { _a_cdate=value; } }
	}
}
