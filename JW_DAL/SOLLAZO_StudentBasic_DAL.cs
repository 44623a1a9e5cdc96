/*
 * Data access for the SOLLAZO_StudentBasic table: it builds parameterized SQL text for inserting,
 * updating, reading, deleting, existence checks and filtered or paged queries, and hands each
 * statement to SQLServerHelper or to the inherited paging routine. Column names are published as
 * static strings, and every column factory returns a fresh SqlParameter that callers pass into
 * isExist and the GetWhere methods. The writing methods accept an optional SqlTransaction: with
 * one they run inside it, and with null they use their own connection from
 * WebConnection.ConnectionString. DeleteList opens one transaction and calls DeleteItem for each
 * key. Passwords go through EncryptString.Encrypt on insert, and the login lookup compares against
 * that same encrypted form.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using JW_DBUtility;
using JW_Common;

namespace JW_DAL
{
	/// <summary>
	/// 学生基础资料表 数据访问类.
	/// </summary>
	public class SOLLAZO_StudentBasic_DAL : SqlPagingHandler
	{
		#region 字段定义
        /// <summary>
        /// 学生基础资料表
        /// </summary>
        public static string TableName = "SOLLAZO_StudentBasic";
        /// <summary>
        /// GUID 自动生成
        /// </summary>
        public static string sb_id = "sb_id";
        /// <summary>
        /// 序号 自增
        /// </summary>
        public static string sb_index = "sb_index";
        /// <summary>
        /// 届次
        /// </summary>
        public static string sb_year = "sb_year";
        /// <summary>
        /// 学号
        /// </summary>
        public static string sb_number = "sb_number";
        /// <summary>
        /// 姓名
        /// </summary>
        public static string sb_name = "sb_name";
        /// <summary>
        /// 性别
        /// </summary>
        public static string sb_sex = "sb_sex";
        /// <summary>
        /// 出生日期
        /// </summary>
        public static string sb_bdate = "sb_bdate";
        /// <summary>
        /// 入学日期
        /// </summary>
        public static string sb_rxdate = "sb_rxdate";
        /// <summary>
        /// 籍贯
        /// </summary>
        public static string sb_native = "sb_native";
        /// <summary>
        /// 联系电话
        /// </summary>
        public static string sb_lxdh = "sb_lxdh";
        /// <summary>
        /// 家庭地址
        /// </summary>
        public static string sb_address = "sb_address";
        /// <summary>
        /// 原毕业学校
        /// </summary>
        public static string sb_ybyxx = "sb_ybyxx";
        /// <summary>
        /// 照片
        /// </summary>
        public static string sb_zp = "sb_zp";
        /// <summary>
        /// 创建日期
        /// </summary>
        public static string sb_cdate = "sb_cdate";
        /// <summary>
        /// 备注
        /// </summary>
        public static string sb_note = "sb_note";
        /// <summary>
        /// 登录密码
        /// </summary>
        public static string sb_pass = "sb_pass";

        /// <summary>
        /// GUID 自动生成
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_idParam()
        {
            // Each call creates a new SqlParameter, so a caller can set its Value without
            // affecting any other caller. SourceColumn links it to the same-named DataTable column
            // when it is used with a data adapter.
            SqlParameter param = new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "sb_id";
            return param;
        }
        /// <summary>
        /// 序号 自增
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_indexParam()
        {
            // Int is declared with size 4. As with the other factories, the type and size match
            // the declarations that Add and Update build inline.
            SqlParameter param = new SqlParameter("@sb_index", SqlDbType.Int, 4);
            param.SourceColumn = "sb_index";
            return param;
        }
        /// <summary>
        /// 届次
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_yearParam()
        {
            // The NVarChar sizes in these factories, such as 50 here, are the same as those used
            // for the matching parameters in Add and Update.
            SqlParameter param = new SqlParameter("@sb_year", SqlDbType.NVarChar, 50);
            param.SourceColumn = "sb_year";
            return param;
        }
        /// <summary>
        /// 学号
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_numberParam()
        {
            SqlParameter param = new SqlParameter("@sb_number", SqlDbType.NVarChar, 50);
            param.SourceColumn = "sb_number";
            return param;
        }
        /// <summary>
        /// 姓名
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_nameParam()
        {
            SqlParameter param = new SqlParameter("@sb_name", SqlDbType.NVarChar, 50);
            param.SourceColumn = "sb_name";
            return param;
        }
        /// <summary>
        /// 性别
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_sexParam()
        {
            // sb_sex is the narrowest text column, with size 2.
            SqlParameter param = new SqlParameter("@sb_sex", SqlDbType.NVarChar, 2);
            param.SourceColumn = "sb_sex";
            return param;
        }
        /// <summary>
        /// 出生日期
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_bdateParam()
        {
            // DateTime parameters take no size argument.
            SqlParameter param = new SqlParameter("@sb_bdate", SqlDbType.DateTime);
            param.SourceColumn = "sb_bdate";
            return param;
        }
        /// <summary>
        /// 入学日期
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_rxdateParam()
        {
            SqlParameter param = new SqlParameter("@sb_rxdate", SqlDbType.DateTime);
            param.SourceColumn = "sb_rxdate";
            return param;
        }
        /// <summary>
        /// 籍贯
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_nativeParam()
        {
            SqlParameter param = new SqlParameter("@sb_native", SqlDbType.NVarChar, 50);
            param.SourceColumn = "sb_native";
            return param;
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_lxdhParam()
        {
            SqlParameter param = new SqlParameter("@sb_lxdh", SqlDbType.NVarChar, 50);
            param.SourceColumn = "sb_lxdh";
            return param;
        }
        /// <summary>
        /// 家庭地址
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_addressParam()
        {
            SqlParameter param = new SqlParameter("@sb_address", SqlDbType.NVarChar, 255);
            param.SourceColumn = "sb_address";
            return param;
        }
        /// <summary>
        /// 原毕业学校
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_ybyxxParam()
        {
            SqlParameter param = new SqlParameter("@sb_ybyxx", SqlDbType.NVarChar, 50);
            param.SourceColumn = "sb_ybyxx";
            return param;
        }
        /// <summary>
        /// 照片
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_zpParam()
        {
            SqlParameter param = new SqlParameter("@sb_zp", SqlDbType.NVarChar, 500);
            param.SourceColumn = "sb_zp";
            return param;
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_cdateParam()
        {
            SqlParameter param = new SqlParameter("@sb_cdate", SqlDbType.DateTime);
            param.SourceColumn = "sb_cdate";
            return param;
        }
        /// <summary>
        /// 备注
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_noteParam()
        {
            SqlParameter param = new SqlParameter("@sb_note", SqlDbType.NVarChar, 255);
            param.SourceColumn = "sb_note";
            return param;
        }

        /// <summary>
        /// 导入键
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_importKeyParam()
        {
            // No static column-name string exists for sb_importKey. In this class, only this
            // factory and Add refer to the column.
            SqlParameter param = new SqlParameter("@sb_importKey", SqlDbType.NVarChar, 36);
            param.SourceColumn = "sb_importKey";
            return param;
        }

        /// <summary>
        /// 登录密码
        /// </summary>
        /// <returns></returns>
        public static SqlParameter sb_passParam()
        {
            // A value set on this parameter is sent exactly as given. Only Add and GetStudent run
            // passwords through EncryptString.Encrypt.
            SqlParameter param = new SqlParameter("@sb_pass", SqlDbType.NVarChar, 100);
            param.SourceColumn = "sb_pass";
            return param;
        }

		#endregion

        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(JW_Model.SOLLAZO_StudentBasic_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            // Inserts one row from the model and returns true when the database reports at least
            // one affected row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            // sb_index is left out of the column list, so the table supplies its value.
            // sb_importKey is written here, but none of the select statements in this class read
            // it back.
            strSql.Append("sb_id,sb_year,sb_number,sb_name,sb_sex,sb_bdate,sb_rxdate,sb_native,sb_lxdh,sb_address,sb_ybyxx,sb_zp,sb_cdate,sb_note,sb_importKey,sb_pass");
            strSql.Append(") values (");
            strSql.Append("@sb_id,@sb_year,@sb_number,@sb_name,@sb_sex,@sb_bdate,@sb_rxdate,@sb_native,@sb_lxdh,@sb_address,@sb_ybyxx,@sb_zp,@sb_cdate,@sb_note,@sb_importKey,@sb_pass");
            strSql.Append(") ");

            // The array order must stay in step with the index assignments below: parameters[0] is
            // @sb_id and parameters[15] is @sb_pass. Inserting a parameter in the middle shifts
            // every index after it.
            SqlParameter[] parameters = {
					new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@sb_year", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_number", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_name", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@sb_bdate", SqlDbType.DateTime),
					new SqlParameter("@sb_rxdate", SqlDbType.DateTime),
					new SqlParameter("@sb_native", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_lxdh", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_address", SqlDbType.NVarChar,255),
					new SqlParameter("@sb_ybyxx", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_zp", SqlDbType.NVarChar,500),
					new SqlParameter("@sb_cdate", SqlDbType.DateTime),
					new SqlParameter("@sb_note", SqlDbType.NVarChar,255),
                    new SqlParameter("@sb_importKey", SqlDbType.NVarChar,36),
                    new SqlParameter("@sb_pass", SqlDbType.NVarChar,100)};
            // Guid.Empty and DateTime.MinValue serve as "not set" markers and are sent as DBNull,
            // so the column receives NULL instead of the marker. For example, a model whose
            // sb_bdate was never assigned holds DateTime.MinValue and inserts NULL.
            parameters[0].Value = (model.sb_id == System.Guid.Empty ? DBNull.Value : (object)model.sb_id);
            parameters[1].Value = model.sb_year;
            parameters[2].Value = model.sb_number;
            parameters[3].Value = model.sb_name;
            parameters[4].Value = model.sb_sex;
            parameters[5].Value = (model.sb_bdate == DateTime.MinValue ? DBNull.Value : (object)model.sb_bdate);
            parameters[6].Value = (model.sb_rxdate == DateTime.MinValue ? DBNull.Value : (object)model.sb_rxdate);
            parameters[7].Value = model.sb_native;
            parameters[8].Value = model.sb_lxdh;
            parameters[9].Value = model.sb_address;
            parameters[10].Value = model.sb_ybyxx;
            parameters[11].Value = model.sb_zp;
            parameters[12].Value = (model.sb_cdate == DateTime.MinValue ? DBNull.Value : (object)model.sb_cdate);
            parameters[13].Value = model.sb_note;
            parameters[14].Value = model.sb_importKey;
            // The stored password is the output of EncryptString.Encrypt under the shared passKey.
            // GetStudent encrypts the entered password with the same key and compares the results,
            // so both places must keep the same key and method.
            parameters[15].Value = EncryptString.Encrypt(model.sb_pass, EncryptString.passKey);
            int rows = 0;
            // With a transaction, the insert joins it and becomes permanent only when the caller
            // commits. With null, it runs on a separate connection from
            // WebConnection.ConnectionString.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // An exception from the helper is not caught here and reaches the caller. A false
            // result only means no row was affected.
            if (rows > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Every piece of the paged statement comes from the query object: source, column list,
            // order, reverse order, filter and parameters. The inherited PageInfo runs it for the
            // requested page and size and reports the total match count through count.
            DataTable dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize,
                query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);

            // The sort is applied only when the page has rows. An empty page is returned
            // untouched.
            if (dt.Rows.Count > 0)
            {
                // Setting DefaultView.Sort orders only the view; the row order in dt.Rows stays as
                // PageInfo returned it.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // The whole statement comes from query.ToSql(), and values are bound from
            // query.ToParameter(). This method adds no table name or filter of its own.
            string strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(JW_Model.SOLLAZO_StudentBasic_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            // Overwrites every editable column of the row identified by model.sb_id. It returns
            // true when at least one row was changed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" sb_year = @sb_year , ");
            strSql.Append(" sb_number = @sb_number , ");
            strSql.Append(" sb_name = @sb_name , ");
            strSql.Append(" sb_sex = @sb_sex , ");
            strSql.Append(" sb_bdate = @sb_bdate , ");
            strSql.Append(" sb_rxdate = @sb_rxdate , ");
            strSql.Append(" sb_native = @sb_native , ");
            strSql.Append(" sb_lxdh = @sb_lxdh , ");
            strSql.Append(" sb_address = @sb_address , ");
            strSql.Append(" sb_ybyxx = @sb_ybyxx , ");
            strSql.Append(" sb_zp = @sb_zp , ");
            strSql.Append(" sb_cdate = @sb_cdate,  ");
            strSql.Append(" sb_note = @sb_note,  ");
            strSql.Append(" sb_pass = @sb_pass  ");
            // Rows are matched by sb_id only. sb_index and sb_importKey are not in the set list,
            // so they keep their stored values.
            strSql.Append(" where sb_id=@sb_id  ");

            // This array has fifteen entries, with @sb_pass at index 14 because @sb_importKey is
            // not part of the update.
            SqlParameter[] parameters = {
					new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@sb_year", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_number", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_name", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@sb_bdate", SqlDbType.DateTime),
					new SqlParameter("@sb_rxdate", SqlDbType.DateTime),
					new SqlParameter("@sb_native", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_lxdh", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_address", SqlDbType.NVarChar,255),
					new SqlParameter("@sb_ybyxx", SqlDbType.NVarChar,50),
					new SqlParameter("@sb_zp", SqlDbType.NVarChar,500),
					new SqlParameter("@sb_cdate", SqlDbType.DateTime),
					new SqlParameter("@sb_note", SqlDbType.NVarChar,255),
                    new SqlParameter("@sb_pass", SqlDbType.NVarChar,100)};
            // An empty sb_id is sent as NULL, and the comparison sb_id = NULL matches no row in
            // SQL. The update then affects zero rows and the method returns false.
            parameters[0].Value = (model.sb_id == System.Guid.Empty) ? DBNull.Value : (object)model.sb_id;
            parameters[1].Value = model.sb_year;
            parameters[2].Value = model.sb_number;
            parameters[3].Value = model.sb_name;
            parameters[4].Value = model.sb_sex;
            // The same DateTime.MinValue rule as in Add applies, so an unset date clears the
            // stored date to NULL.
            parameters[5].Value = model.sb_bdate == DateTime.MinValue ? DBNull.Value : (object)model.sb_bdate;
            parameters[6].Value = model.sb_rxdate == DateTime.MinValue ? DBNull.Value : (object)model.sb_rxdate;
            parameters[7].Value = model.sb_native;
            parameters[8].Value = model.sb_lxdh;
            parameters[9].Value = model.sb_address;
            parameters[10].Value = model.sb_ybyxx;
            parameters[11].Value = model.sb_zp;
            parameters[12].Value = (model.sb_cdate == DateTime.MinValue ? DBNull.Value : (object)model.sb_cdate);
            parameters[13].Value = model.sb_note;
            // sb_pass is stored exactly as the model holds it, with no Encrypt call. GetStudent
            // only matches a value that is already in the EncryptString.Encrypt form that Add
            // produces.
            parameters[14].Value = model.sb_pass;
            int rows = 0;
            // The choice between the caller's transaction and a separate connection is the same as
            // in Add.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得数据实体对象
        /// </summary>
        /// <returns></returns>
        public DataRow GetDataItem(System.Guid sb_id)
        {
            // Reads one row by sb_id through SQLServerHelper.DataRow. The select list covers every
            // column declared above, including sb_pass in its stored form, but not sb_importKey.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sb_id, sb_index, sb_year, sb_number, sb_name, sb_sex, sb_bdate, sb_rxdate, sb_native, sb_lxdh, sb_address, sb_ybyxx, sb_zp, sb_cdate,sb_note,sb_pass");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where sb_id=@sb_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = sb_id;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Finds a student whose number and password both match in the same row. Because the
        /// entered password is encrypted before the comparison, a row written by Add matches when
        /// the caller supplies the plain password.
        /// </summary>
        public DataRow GetStudent(string number, string pass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sb_id, sb_index, sb_year, sb_number, sb_name, sb_sex, sb_bdate, sb_rxdate, sb_native, sb_lxdh, sb_address, sb_ybyxx, sb_zp, sb_cdate,sb_note,sb_pass");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where sb_number=@sb_number AND sb_pass=@sb_pass ");
            SqlParameter[] parameters = {            
              new SqlParameter("@sb_number", SqlDbType.NVarChar,50),
              new SqlParameter("@sb_pass", SqlDbType.NVarChar,100)};
            parameters[0].Value = number;
            // The same EncryptString.Encrypt call and passKey as in Add, so the two sides of the
            // comparison are produced the same way.
            parameters[1].Value = EncryptString.Encrypt(pass, EncryptString.passKey);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <returns></returns>
        public int DeleteList(string[] keys)
        {
            // Deletes every listed key inside one transaction, so the whole batch is either
            // committed together or rolled back together.
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction on one open connection is shared by every DeleteItem call in the
                // loop, which is why the overload that takes a transaction is used.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // new Guid(key) throws on text that is not a Guid. That exception is handled
                    // by the catch below, so one bad key undoes all deletes already done in this
                    // call.
                    foreach (string key in keys)
                    {
                        /** 同数据库操作 **/
                        if (DeleteItem(new System.Guid(key), tran))
                        {
                            // Only keys that actually removed a row are counted. A repeated key
                            // finds its row already gone, so keys {a, a, b} with both rows present
                            // return 2.
                            count++;
                        }
                    }
                    // The commit runs only after every key has been processed. An empty array
                    // commits an empty transaction and returns 0.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A failing rollback is swallowed so that the exception thrown by the loop
                        // is the one rethrown.
                        tran.Rollback();
                    }
                    catch { }
                    throw ex;
                }
            }
            // The connection is closed by the using block before the count is returned.
            return count;
        }
        /// <summary>
        /// 删除一条数据 带事务
        /// </summary>
        /// <returns></returns>
        public bool DeleteItem(System.Guid key, SqlTransaction tran)
        {
            // Deletes by primary key and returns true when a row was removed. A key with no
            // matching row returns false rather than throwing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where sb_id=@sb_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@sb_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;
            int rows = 0;
            // A non-null transaction is used by DeleteList. Null means a separate connection, as
            // in the one-argument overload below.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteItem(System.Guid key)
        {
            // Passing null makes the overload above run the delete on its own connection.
            return DeleteItem(key, null);
        }

        /// <summary>
        /// 列名加方括号
        /// </summary>
        private static string QuoteColumn(string name)
        {
            // Wraps a name in square brackets and doubles any closing bracket inside it, so "a]b"
            // becomes "[a]]b]". A null name becomes "[]".
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 参数名去掉前缀
        /// </summary>
        private static string ParamName(SqlParameter param)
        {
            // Strips leading @ characters, so "@sb_number" becomes "sb_number". isExist then adds
            // exactly one @ back when it builds the placeholder.
            return (param.ParameterName ?? string.Empty).TrimStart('@');
        }
        
        /// <summary>
        /// 检查记录是否已存在
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The column name is bracket-quoted, the table name is inserted as is, and the
            // placeholder is rebuilt from the parameter's own name. With "sb_number" and
            // sb_numberParam(), the text is Select count(*) From SOLLAZO_StudentBasic where
            // [sb_number]=@sb_number.
            string strSql = string.Format("Select count(*) From {1} where {0}=@{2}", QuoteColumn(column_Name), TableName, ParamName(param));
            // The value is written onto the caller's parameter object. Each factory call such as
            // sb_nameParam() gives a fresh object for this.
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param));
            // True for one or more matching rows, so it cannot tell a single match from
            // duplicates.
            if (result > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 通用查询，按操作类型比较参数
        /// </summary>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The where text comes from MyQuery.Where, which also receives the value and the
            // comparison type. This method does not assign sqlParameter.Value itself and passes
            // the same parameter object on to the helper.
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }
        /// <summary>
        /// 通用查询，按操作类型比较参数
        /// </summary>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Builds the filter the same way as GetWhereDataTable, but asks the helper for a
            // single DataRow instead of a table.
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }
        /// <summary>
        /// 通用查询，按操作类型比较参数
        /// </summary>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same filter construction and returns the row count converted to int from
            // the scalar result.
            string strSql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
        }
        #endregion  BasicMethod
	}
} 
