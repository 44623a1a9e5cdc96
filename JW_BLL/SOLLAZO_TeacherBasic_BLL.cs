/*
 * Business layer for teacher records. Most instance methods forward to a single
 * SOLLAZO_TeacherBasic_DAL instance, and DataRowToModel and DataTableToList turn its DataRow and
 * DataTable results into SOLLAZO_TeacherBasic_Model objects. A separate group of static helpers
 * handles web login state. isLogin reads an encrypted cookie named by the type argument, treats
 * its value as a teacher key and checks the record through GetModel. NotLoginBack and Exit send
 * the browser to the login page through back, which writes a script and ends the response.
 * CreateDefaultSystemAdmin opens its own connection and runs a delete followed by an insert in one
 * transaction, committing only when the insert reports success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using JW_DBUtility;
using JW_Model;
using JW_DAL;
using JW_Common;

namespace JW_BLL
{
	/// <summary>
	/// SOLLAZO_TeacherBasic 的摘要说明。
	/// </summary>
    public class SOLLAZO_TeacherBasic_BLL
	{
		/// <summary>
		/// Every instance method that reaches the data layer uses this object, and each BLL
		/// instance creates its own.
		/// </summary>
		private readonly SOLLAZO_TeacherBasic_DAL service = new SOLLAZO_TeacherBasic_DAL();
        public static string Admin = "JW_Admin_1342";
        public static string Teacher = "JW_Teacher_1342";
		public SOLLAZO_TeacherBasic_BLL()
		{
		}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_TeacherBasic_Model model,System.Data.SqlClient.SqlTransaction tran)
		{
			// Nothing here commits or rolls back tran; that stays with the caller.
			return service.Add(model,tran);
		}
        public bool Add(SOLLAZO_TeacherBasic_Model model)
        {
            // Same insert with null as the transaction, for callers that are not inside one.
            return service.Add(model, null);
        }

        /// <summary>
        /// 分页获取数据列表.
        /// </summary>
        /// <param name="pageindex">要获取的页码</param>
        /// <param name="pagesize">每页显示数据的条数</param>
        /// <param name="count">总条数</param>
        /// <returns>tablename:"SOLLAZO_TeacherBasic"</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }


		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(SOLLAZO_TeacherBasic_Model model)
		{
			return service.Update(model,null);
		}
        public bool Update(SOLLAZO_TeacherBasic_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{			
			return service.DeleteItem(key,null);
		}
        public bool DeleteItem(Guid key, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }



		/// <summary>
		/// 批量删除数据
		/// </summary>
		public int DeleteList(string[] keys)
        {
            return service.DeleteList( keys);
		}

        ///<summary>
        ///获得某个对象实体
        ///</summary>
        public SOLLAZO_TeacherBasic_Model GetModel(Guid key)
        {
            // GetDataItem's row goes straight into DataRowToModel, so when no row comes back
            // (null) the result is null rather than an empty model.
            return DataRowToModel(service.GetDataItem(key));
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public JW_Model.SOLLAZO_TeacherBasic_Model DataRowToModel(DataRow row)
		{
			// The model is built before the null check but is only returned when a row exists.
			JW_Model.SOLLAZO_TeacherBasic_Model model=new JW_Model.SOLLAZO_TeacherBasic_Model();
			if (row != null)
			{
				// DBNull.Value.ToString() is an empty string, so this test skips both NULL and
				// empty columns and leaves the model's default. A non-empty value that is not a
				// valid Guid makes new Guid throw FormatException.
				if(row["tb_id"].ToString()!="")
				{
					model.tb_id= new Guid(row["tb_id"].ToString());
				}
				if(row["tb_index"].ToString()!="")
				{
					// int.Parse throws on non-numeric text such as "12a", so the column must hold
					// plain integers.
					model.tb_index=int.Parse(row["tb_index"].ToString());
				}
				// Text columns are copied without a check, so a NULL becomes an empty string
				// rather than null.
				model.tb_number=row["tb_number"].ToString();
				model.tb_name=row["tb_name"].ToString();
				model.tb_sex=row["tb_sex"].ToString();
				if(row["tb_bdate"].ToString()!="")
				{
					// DateTime.Parse uses the current culture, so stored dates must be readable in
					// it.
					model.tb_bdate=DateTime.Parse(row["tb_bdate"].ToString());
				}
				model.tb_native=row["tb_native"].ToString();
				model.tb_nation=row["tb_nation"].ToString();
				model.tb_zzmm=row["tb_zzmm"].ToString();
				model.tb_degree=row["tb_degree"].ToString();
				model.tb_title=row["tb_title"].ToString();
				model.tb_post=row["tb_post"].ToString();
				if(row["tb_eage"].ToString()!="")
				{
					model.tb_eage=int.Parse(row["tb_eage"].ToString());
				}
				if(row["tb_bzrnx"].ToString()!="")
				{
					model.tb_bzrnx=int.Parse(row["tb_bzrnx"].ToString());
				}
				model.tb_grade=row["tb_grade"].ToString();
				if(row["tb_cdate"].ToString()!="")
				{
					model.tb_cdate=DateTime.Parse(row["tb_cdate"].ToString());
				}
				model.tb_note=row["tb_note"].ToString();
				model.tb_importKey=row["tb_importKey"].ToString();
				model.tb_user=row["tb_user"].ToString();
				model.tb_pass=row["tb_pass"].ToString();
				if(row["tb_isAdmin"].ToString()!="")
				{
					// Only "1" or a case-insensitive "true" count as true. A SQL bit read back as
					// "True" gives true, while "0", "False" or "yes" all give false.
					if((row["tb_isAdmin"].ToString()=="1")||(row["tb_isAdmin"].ToString().ToLower()=="true"))
					{
						model.tb_isAdmin=true;
					}
					else
					{
						model.tb_isAdmin=false;
					}
				}
				if(row["tb_isUse"].ToString()!="")
				{
					// Same rule as tb_isAdmin; an empty value leaves the model's default
					// untouched.
					if((row["tb_isUse"].ToString()=="1")||(row["tb_isUse"].ToString().ToLower()=="true"))
					{
						model.tb_isUse=true;
					}
					else
					{
						model.tb_isUse=false;
					}
				}
				return model;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// 　　Method tableToList
		///    功    能：数据表对象换成实体对象集合.
		/// </summary>
		public List<JW_Model.SOLLAZO_TeacherBasic_Model> DataTableToList(DataTable dt)
		{
			List<JW_Model.SOLLAZO_TeacherBasic_Model> modelList = new List<JW_Model.SOLLAZO_TeacherBasic_Model>();
			// A null dt throws here on dt.Rows; an empty table skips the loop and returns an empty
			// list.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				JW_Model.SOLLAZO_TeacherBasic_Model model;
				for (int i = 0; i < rowsCount; i++)
				{
					model = new JW_Model.SOLLAZO_TeacherBasic_Model();
					// This repeats the column mapping of DataRowToModel row by row. A column added
					// or renamed must be changed in both places for the two methods to give the
					// same result.
					if(dt.Rows[i]["tb_id"].ToString()!="")
					{
						model.tb_id= new Guid(dt.Rows[i]["tb_id"].ToString());
					}
					if(dt.Rows[i]["tb_index"].ToString()!="")
					{
						model.tb_index=int.Parse(dt.Rows[i]["tb_index"].ToString());
					}
					model.tb_number=dt.Rows[i]["tb_number"].ToString();
					model.tb_name=dt.Rows[i]["tb_name"].ToString();
					model.tb_sex=dt.Rows[i]["tb_sex"].ToString();
					if(dt.Rows[i]["tb_bdate"].ToString()!="")
					{
						model.tb_bdate=DateTime.Parse(dt.Rows[i]["tb_bdate"].ToString());
					}
					model.tb_native=dt.Rows[i]["tb_native"].ToString();
					model.tb_nation=dt.Rows[i]["tb_nation"].ToString();
					model.tb_zzmm=dt.Rows[i]["tb_zzmm"].ToString();
					model.tb_degree=dt.Rows[i]["tb_degree"].ToString();
					model.tb_title=dt.Rows[i]["tb_title"].ToString();
					model.tb_post=dt.Rows[i]["tb_post"].ToString();
					if(dt.Rows[i]["tb_eage"].ToString()!="")
					{
						model.tb_eage=int.Parse(dt.Rows[i]["tb_eage"].ToString());
					}
					if(dt.Rows[i]["tb_bzrnx"].ToString()!="")
					{
						model.tb_bzrnx=int.Parse(dt.Rows[i]["tb_bzrnx"].ToString());
					}
					model.tb_grade=dt.Rows[i]["tb_grade"].ToString();
					if(dt.Rows[i]["tb_cdate"].ToString()!="")
					{
						model.tb_cdate=DateTime.Parse(dt.Rows[i]["tb_cdate"].ToString());
					}
					model.tb_note=dt.Rows[i]["tb_note"].ToString();
					model.tb_importKey=dt.Rows[i]["tb_importKey"].ToString();
					model.tb_user=dt.Rows[i]["tb_user"].ToString();
					model.tb_pass=dt.Rows[i]["tb_pass"].ToString();
					if(dt.Rows[i]["tb_isAdmin"].ToString()!="")
					{
						// Same true test as DataRowToModel: "1", or "true" in any case.
						if((dt.Rows[i]["tb_isAdmin"].ToString()=="1")||(dt.Rows[i]["tb_isAdmin"].ToString().ToLower()=="true"))
						{
							model.tb_isAdmin=true;
						}
						else
						{
							model.tb_isAdmin=false;
						}
					}
					if(dt.Rows[i]["tb_isUse"].ToString()!="")
					{
						if((dt.Rows[i]["tb_isUse"].ToString()=="1")||(dt.Rows[i]["tb_isUse"].ToString().ToLower()=="true"))
						{
							model.tb_isUse=true;
						}
						else
						{
							model.tb_isUse=false;
						}
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion  BasicMethod
		
		#region ExtensionMethod


        /// <summary>
        /// 指定的列是否有重复数据行.返回true则说明存在该数据行,否则不存在.通常用于在增加记录时判断指定列的数据是否存在
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="param">SQlParameter Class Type</param>
        /// <param name="p_name">要过滤的列值</param>
        public bool isExist(string name, System.Data.SqlClient.SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }


        /// <summary>
        /// 根据条件返回查询结果集
        /// </summary>
        public DataTable GetWhereDataTable(System.Data.SqlClient.SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        /// <summary>
        /// 根据条件返回查询结果集
        /// </summary>
        public DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }

        /// <summary>
        /// 根据条件返回查询集的数据行数
        /// </summary>
        public int GetWhereCount(System.Data.SqlClient.SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }

        /// <summary>
        /// Finds the teachers tied to one class through SOLLAZO_TeacherClass. The subquery collects
        /// tc_tbid values for the given tc_cid, and the outer query returns those teachers. Because
        /// it uses IN, a teacher linked to the class by two rows still appears once.
        /// </summary>
        public DataTable GetClassManagerTeacher(Guid c_id)
        {
            string sql = "select * from SOLLAZO_TeacherBasic where tb_id in (select tc_tbid From SOLLAZO_TeacherClass where tc_cid=@tc_cid )";
            // The class id goes in as a 16-byte uniqueidentifier parameter instead of being
            // written into the SQL text.
            SqlParameter param=new SqlParameter("@tc_cid",SqlDbType.UniqueIdentifier,16);
                param.Value =c_id;
            // Runs directly through SQLServerHelper on the web connection string, outside the DAL
            // and outside any transaction.
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
        }

		public DataTable getDwData()
		{
			// Selects only tb_id and tb_name, sorted by tb_name, with no filter, so every teacher
			// row is returned.
			MyQuery query = new MyQuery(new MyFrom(SOLLAZO_TeacherBasic_DAL.TableName));
			query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_id);
			query.AddColumn(SOLLAZO_TeacherBasic_DAL.tb_name);
			query.AddOrder(SOLLAZO_TeacherBasic_DAL.tb_name);

			return Query(query);
		}
        public JW_Model.SOLLAZO_TeacherBasic_Model Login(string username, string password)
        {
            JW_DAL.SOLLAZO_TeacherBasic_DAL dal = new JW_DAL.SOLLAZO_TeacherBasic_DAL();
            // When the DAL returns no row, DataRowToModel yields null, so callers must test the
            // result for null.
            DataRow row = dal.Login(username, password);
            return DataRowToModel(row);
        }

       

        /// <summary>
        /// 用户是否已经登录?true已经登录,false可以继续判断当前页面的访问权限是否合法.只能在需要用户验证身份的页面使用. 
        /// </summary>
       
        public static bool NotLoginBack(string type)
        {
           // With no valid login, back writes a redirect script to the login page and calls
           // Response.End, which in ASP.NET normally stops the request. The final return false is
           // reached only if execution goes on past that.
           if(!isLogin(type))
           {
               back(StaticOper.ResolveUrl("~/JW/login/SysLogin.aspx"), true, "您还未登录或登录已超时或用户已不存在！");
           }
           else
           {
               return true;
           }

            return false;
        }
        /// <summary>
        /// 两种身份之一已登录即可，否则同 NotLoginBack(otherType)
        /// </summary>
        public static bool NotLoginBack(string type, string otherType)
        {
            // This short-circuits. If type is logged in, otherType is never checked and no
            // redirect happens; otherwise both the result and any redirect come from
            // NotLoginBack(otherType).
            return isLogin(type) || NotLoginBack(otherType);
        }
        /// <summary>
        /// 用户是否已经登录?true or false
        /// </summary>

        public static bool isLogin(string type)
        {
            // The type argument is the cookie name.
            string cookieValue = CookieEncrypt.GetEncryptedCookieValue(type);

            // A missing or empty cookie counts as logged out without touching the database.
            if (cookieValue != null && cookieValue != "")
            {
                SOLLAZO_TeacherBasic_BLL  bll=new SOLLAZO_TeacherBasic_BLL ();
                // The cookie value must be a Guid string, or new Guid throws FormatException. A
                // well-formed key with no matching teacher row gives a null model and so false.
                JW_Model.SOLLAZO_TeacherBasic_Model mod = bll.GetModel(new Guid(cookieValue));
                if (mod == null)
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// 返回已登录的用户CookID
        /// </summary>
        public static string getUser(string type)
        {
            // Returns the raw decrypted cookie, the same string isLogin parses as a teacher key.
            // Null or empty is what isLogin treats as logged out.
            return CookieEncrypt.GetEncryptedCookieValue(type);
            
        }

        /// <summary>
        /// 退出，并返回登录页
        /// </summary>
        /// <param name="url">转向的页面地址</param>
        /// <param name="confirm">是否需要确认</param>
        /// <param name="message">确认框中的提示信息</param>
        public static void back(string url, bool confirm, string message)
        {
            string str = null;
            // With confirm, the user's choice only decides which frame moves: OK sends the top
            // window to url and Cancel sends the current frame, so both leave the page. A trailing
            // "！" is appended to message inside the script.
            if (confirm)
            {
                str = "<Script Language='JavaScript'>if ( window.confirm('" + message + "！')) { top.location.href='" + url + "' }else{ location.href='" + url + "' } </script>";

            }
            else
            {
                str = "<Script Language='JavaScript'>top.location.href='" + url + "'</script>";
            }
            // Response.End stops output after the script, so nothing the page writes afterwards
            // reaches the browser.
            HttpContext.Current.Response.Write(str);
            HttpContext.Current.Response.End();
        }


        /// <summary>
        /// 创建系统高级管理员
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        public bool CreateDefaultSystemAdmin(string UserName, string Password )
        {
            // The connection lives only for this call, and the transaction below is committed or
            // rolled back before the using block disposes it.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();

                // The delete and the insert both run on this one transaction, so a failed insert
                // also undoes the delete.
                SqlTransaction tran = conn.BeginTransaction();

                SOLLAZO_TeacherBasic_Model tmodel = new SOLLAZO_TeacherBasic_Model();

                //---1先删除之前的所有系统管理员
                DeleteSysAdmin(UserName, tran);
                //---2 add sysadmin

                tmodel.tb_id = Guid.NewGuid();
                // The new admin gets tb_isUse set to false and fixed profile values. Only tb_user
                // and tb_pass come from the arguments, and Password is stored as passed in without
                // any change here.
                tmodel.tb_isAdmin = true;
                tmodel.tb_isUse = false;
                tmodel.tb_name = "系统授权创建管理员";
                tmodel.tb_nation = "汉";
                tmodel.tb_native = "宁波慈溪";
                tmodel.tb_note = string.Empty ;
                tmodel.tb_number = "syadmin" ;
                tmodel.tb_post = "系统管理员" ;
                tmodel.tb_title = "授权管理员";
                tmodel.tb_pass = Password; 
                tmodel.tb_sex = "男" ;
                tmodel.tb_zzmm = "反共产党人士" ;
                tmodel.tb_degree = "社会大学" ;
                // Both dates take the moment of creation.
                tmodel.tb_bdate = DateTime.Now  ;
                tmodel.tb_eage = 30 ;
                tmodel.tb_bzrnx = 6 ;
                tmodel.tb_grade = "无级"  ;
                tmodel.tb_cdate = DateTime.Now;
                tmodel.tb_note = string.Empty;
                tmodel.tb_user = UserName;

                // Commit happens only when the insert returns true. A false result rolls back,
                // which also restores any admins removed by DeleteSysAdmin.
                if (AddSystemAdmin(tmodel, tran))
                {
                    tran.Commit();
                    return true;
                }
                else
                {
                    tran.Rollback();
                    return false;
                }
            }

        }
        /// <summary>
        /// These private wrappers keep the delete-then-insert pair in CreateDefaultSystemAdmin on
        /// the caller's transaction.
        /// </summary>
        private bool AddSystemAdmin(SOLLAZO_TeacherBasic_Model tmodel, SqlTransaction tran)
        {
            return service.AddSystemAdmin(tmodel, tran);
        }
        private bool DeleteSysAdmin(string UserName, SqlTransaction tran)
        {
            return service.DeleteSysAdmin(UserName, tran);
        }

        /// <summary>
        /// 用户退出
        /// </summary>
        public static void Exit(string type)
        {
            //---置空
            HttpContext.Current.Response.Cookies[type].Value = "";
            //---过期
            HttpContext.Current.Response.Cookies[type].Expires = System.DateTime.Now.AddDays(-1);
            // Emptying the cookie and dating it a day back makes the browser drop it, so the next
            // isLogin call for this type returns false. The redirect then runs without a confirm
            // box.
            back(StaticOper.ResolveUrl("~/JW/login/SysLogin.aspx"), false, "");
        }

		#endregion  ExtensionMethod
    }
}
