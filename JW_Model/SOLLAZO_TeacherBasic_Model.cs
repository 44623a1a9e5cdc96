/*
 * Holds one basic teacher record as a mutable object: each property reads and writes its own
 * private field, and no setter validates or converts anything. Strings start as null, ints as 0,
 * bools as false, dates as DateTime.MinValue and tb_id as Guid.Empty, so a new instance has only
 * these default values until a caller assigns real ones.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 老师基础数据实体
	/// </summary>
	public class SOLLAZO_TeacherBasic_Model {

		private Guid _tb_id;
		private int _tb_index;
		private string _tb_number;
		private string _tb_name;
		private string _tb_sex;
		private DateTime _tb_bdate;
		private string _tb_native;
		private string _tb_nation;
		private string _tb_zzmm;
		private string _tb_degree;
		private string _tb_title;
		private string _tb_post;
		/// <summary>
		/// tb_eage and tb_bzrnx are plain ints that start at 0, so 0 cannot be told apart from a
		/// value that was never entered.
		/// </summary>
		private int _tb_eage;
		private int _tb_bzrnx;
		/// <summary>
		/// tb_grade is a free-text string, unlike the Guid c_grade on the class record, so matching
		/// the two needs a lookup or a text comparison.
		/// </summary>
		private string _tb_grade;
		private DateTime _tb_cdate;
		private string _tb_note;
		/// <summary>
		/// tb_importKey, tb_user and tb_pass have no XML comment and are stored exactly as
		/// assigned.
		/// </summary>
		private string _tb_importKey;
		private string _tb_user;
		private string _tb_pass;
		/// <summary>
		/// The field is spelled _tb_isadmin but the property is tb_isAdmin; reflection or mapping
		/// code that goes by member name sees the property spelling.
		/// </summary>
		private bool _tb_isadmin;
		private bool _tb_isUse;

		public Guid tb_id { get { return _tb_id; } set { _tb_id=value; } }
		/// <summary>
		/// 序列
		/// </summary>
		public int tb_index { get { return _tb_index; } set { _tb_index=value; } }
		/// <summary>
		/// 工号
		/// </summary>
		public string tb_number { get { return _tb_number; } set { _tb_number=value; } }
		/// <summary>
		/// 姓名
		/// </summary>
		public string tb_name { get { return _tb_name; } set { _tb_name=value; } }
		/// <summary>
		/// 性别
		/// </summary>
		public string tb_sex { get { return _tb_sex; } set { _tb_sex=value; } }
		/// <summary>
		/// 出生年月
		/// </summary>
		public DateTime tb_bdate { get { return _tb_bdate; } set { _tb_bdate=value; } }
		/// <summary>
		/// 籍贯
		/// </summary>
		public string tb_native { get { return _tb_native; } set { _tb_native=value; } }
		/// <summary>
		/// 民族
		/// </summary>
		public string tb_nation { get { return _tb_nation; } set { _tb_nation=value; } }
		/// <summary>
		/// 政治面貌
		/// </summary>
		public string tb_zzmm { get { return _tb_zzmm; } set { _tb_zzmm=value; } }
		/// <summary>
		/// 学位
		/// </summary>
		public string tb_degree { get { return _tb_degree; } set { _tb_degree=value; } }
		/// <summary>
		/// 职称
		/// </summary>
		public string tb_title { get { return _tb_title; } set { _tb_title=value; } }
		/// <summary>
		/// 职务
		/// </summary>
		public string tb_post { get { return _tb_post; } set { _tb_post=value; } }
		/// <summary>
		/// 教龄
		/// </summary>
		public int tb_eage { get { return _tb_eage; } set { _tb_eage=value; } }
		/// <summary>
		/// 班主任年限
		/// </summary>
		public int tb_bzrnx { get { return _tb_bzrnx; } set { _tb_bzrnx=value; } }
		/// <summary>
		/// 授课年级
		/// </summary>
		public string tb_grade { get { return _tb_grade; } set { _tb_grade=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime tb_cdate { get { return _tb_cdate; } set { _tb_cdate=value; } }
		/// <summary>
		/// 备注
		/// </summary>
		public string tb_note { get { return _tb_note; } set { _tb_note=value; } }
		public string tb_importKey { get { return _tb_importKey; } set { _tb_importKey = value; } } 
		public string tb_user { get { return _tb_user; } set { _tb_user = value; } } 
		public string tb_pass { get { return _tb_pass; } set { _tb_pass = value; } }

		public bool tb_isAdmin { get { return _tb_isadmin; } set { _tb_isadmin = value; } }
		/// <summary>
		/// tb_isAdmin and tb_isUse both start as false, so a new instance has neither flag set
		/// until a caller assigns it.
		/// </summary>
		public bool tb_isUse { get { return _tb_isUse; } set { _tb_isUse = value; } }
		
	}
}
