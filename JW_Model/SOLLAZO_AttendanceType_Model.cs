/*
 * Holds one attendance type record as a plain mutable object: each property reads and writes its
 * own backing field with no checks, so an unset at_name stays null and at_cdate stays
 * DateTime.MinValue.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 考勤类型数据实体
	/// </summary>
	public class SOLLAZO_AttendanceType_Model {

		private Guid _at_id;
		private int _at_index;
		private int _at_sort;
		private string _at_name;
		private DateTime _at_cdate;

		public Guid at_id { get { return _at_id; } set { _at_id=value; } }
		public int at_index { get { return _at_index; } set { _at_index=value; } }
		public int at_sort { get { return _at_sort; } set { _at_sort=value; } }
		public string at_name { get { return _at_name; } set { _at_name=value; } }
		public DateTime at_cdate { get { return _at_cdate; } set { _at_cdate=value; } }
	}
}
