/*
 * Holds one punishment record as a mutable object; every property passes straight to its private
 * field, with no checks and no defaults beyond the field types.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 处罚数据实体
	/// </summary>
	public class SOLLAZO_Punishment_Model {

		private Guid _p_id;
		private int _p_index;
		private int _p_sort;
		private Guid _p_cid;
		private string _p_title;
		/// <summary>
		/// p_title and p_content start as null, and the setters accept any string, including null
		/// or empty.
		/// </summary>
		private string _p_content;
		private Guid _p_sbid;
		private DateTime _p_cdate;

		public Guid p_id { get { return _p_id; } set { _p_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int p_index { get { return _p_index; } set { _p_index=value; } }
		public int p_sort { get { return _p_sort; } set { _p_sort=value; } }
		/// <summary>
		/// 班级ID
		/// </summary>
		public Guid p_cid { get { return _p_cid; } set { _p_cid=value; } }
		/// <summary>
		/// 处罚标题
		/// </summary>
		public string p_title { get { return _p_title; } set { _p_title=value; } }
		/// <summary>
		/// 处罚内容
		/// </summary>
		public string p_content { get { return _p_content; } set { _p_content=value; } }
		/// <summary>
		/// p_sbid starts as Guid.Empty, and this class does not check it against any other record.
		/// </summary>
		public Guid p_sbid { get { return _p_sbid; } set { _p_sbid=value; } }
		public DateTime p_cdate { get { return _p_cdate; } set { _p_cdate=value; } }
	}
}
