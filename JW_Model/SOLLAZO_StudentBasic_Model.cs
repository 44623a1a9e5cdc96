/*
 * Holds one basic student record as a mutable object: every property reads and writes its own
 * private field, and none of the setters validates, trims or converts. Reference-type fields start
 * as null, the dates start as DateTime.MinValue, and sb_id starts as Guid.Empty, so a new instance
 * has placeholder values until a caller fills it in.
 */
using System;

namespace JW_Model {

	/// <summary>
	/// 学生基础数据实体
	/// </summary>
	public class SOLLAZO_StudentBasic_Model {

		private Guid _sb_id;
		private int _sb_index;
		/// <summary>
		/// sb_year and sb_number are strings, so leading zeros are kept and the values sort as
		/// text, not as numbers.
		/// </summary>
		private string _sb_year;
		private string _sb_number;
		private string _sb_name;
		private string _sb_sex;
		/// <summary>
		/// Both dates are non-nullable DateTime, so a missing birth or enrolment date reads as
		/// DateTime.MinValue, never null.
		/// </summary>
		private DateTime _sb_bdate;
		private DateTime _sb_rxdate;
		private string _sb_native;
		private string _sb_lxdh;
		private string _sb_address;
		private string _sb_ybyxx;
		/// <summary>
		/// sb_zp holds a string, not image bytes, and starts as null.
		/// </summary>
		private string _sb_zp;
		private DateTime _sb_cdate;
		private string _sb_note;

		/// <summary>
		/// sb_importKey and sb_pass have no XML comment; like the other fields they return exactly
		/// what was last assigned, with no conversion in this class.
		/// </summary>
		private string _sb_importKey;
		private string _sb_pass; 

		public Guid sb_id { get { return _sb_id; } set { _sb_id=value; } }
		public int sb_index { get { return _sb_index; } set { _sb_index = value; } } 
		/// <summary>
		/// 入学年份
		/// </summary>
		public string sb_year { get { return _sb_year; } set { _sb_year=value; } }
		/// <summary>
		/// 学号
		/// </summary>
		public string sb_number { get { return _sb_number; } set { _sb_number=value; } }
		/// <summary>
		/// 姓名
		/// </summary>
		public string sb_name { get { return _sb_name; } set { _sb_name=value; } }
		/// <summary>
		/// 性别
		/// </summary>
		public string sb_sex { get { return _sb_sex; } set { _sb_sex=value; } }
		/// <summary>
		/// 出生年月
		/// </summary>
		public DateTime sb_bdate { get { return _sb_bdate; } set { _sb_bdate=value; } }
		/// <summary>
		/// 入学时间
		/// </summary>
		public DateTime sb_rxdate { get { return _sb_rxdate; } set { _sb_rxdate=value; } }
		/// <summary>
		/// 籍贯
		/// </summary>
		public string sb_native { get { return _sb_native; } set { _sb_native=value; } }
		/// <summary>
		/// 联系电话
		/// </summary>
		public string sb_lxdh { get { return _sb_lxdh; } set { _sb_lxdh=value; } }
		/// <summary>
		/// 家庭地址
		/// </summary>
		public string sb_address { get { return _sb_address; } set { _sb_address=value; } }
		/// <summary>
		/// 原毕业学校
		/// </summary>
		public string sb_ybyxx { get { return _sb_ybyxx; } set { _sb_ybyxx=value; } }
		/// <summary>
		/// 照片
		/// </summary>
		public string sb_zp { get { return _sb_zp; } set { _sb_zp=value; } }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime sb_cdate { get { return _sb_cdate; } set { _sb_cdate=value; } }
		/// <summary>
		/// 备注
		/// </summary>
		public string sb_note { get { return _sb_note; } set { _sb_note=value; } }
		public string sb_importKey { get { return _sb_importKey; } set { _sb_importKey = value; } } 
		/// <summary>
		/// sb_pass is an ordinary string property, so whatever the caller assigns is stored and
		/// returned unchanged.
		/// </summary>
		public string sb_pass { get { return _sb_pass; } set { _sb_pass = value; } } 
	}
}
