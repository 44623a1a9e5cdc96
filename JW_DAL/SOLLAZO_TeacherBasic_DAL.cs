/*
 * Reads and writes rows of the SOLLAZO_TeacherBasic table in SQL Server, and checks account logins
 * against it. The insert, update and delete methods take an optional SqlTransaction: when it is
 * non-null the statement runs on the caller's transaction, otherwise on a new connection from
 * WebConnection.ConnectionString. Each of them reports success as "at least one row affected".
 * Add, AddSystemAdmin and Login pass passwords through JW_Common.EncryptString.Encrypt with
 * passKey, so Login finds an account only when the stored text equals the encrypted input. The
 * static factories build typed parameters whose SourceColumn the GetWhere* queries validate, and
 * DeleteList wraps many DeleteItem calls in one transaction of its own.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace JW_DAL {
  /// <summary>
  /// 数据访问类:SOLLAZO_TeacherBasic
  /// </summary>
  public class SOLLAZO_TeacherBasic_DAL :JW_DBUtility.SqlPagingHandler {
    public SOLLAZO_TeacherBasic_DAL() { }
    #region  BasicMethod

    /// <summary>
    /// TableName is formatted into the statements built below through string.Format, so they follow
    /// its value; DeleteSysAdmin names the table as a literal and does not. The column-name strings
    /// that follow hold the same text as the columns used in the SQL.
    /// </summary>
    public static string TableName = "SOLLAZO_TeacherBasic";
    public static string tb_id = "tb_id";
    public static string tb_index = "tb_index";
    public static string tb_number = "tb_number";
    public static string tb_name = "tb_name";
    public static string tb_sex = "tb_sex";
    public static string tb_bdate = "tb_bdate";
    public static string tb_native = "tb_native";
    public static string tb_nation = "tb_nation";
    public static string tb_zzmm = "tb_zzmm";
    public static string tb_degree = "tb_degree";
    public static string tb_title = "tb_title";
    public static string tb_post = "tb_post";
    public static string tb_eage = "tb_eage";
    public static string tb_bzrnx = "tb_bzrnx";
    public static string tb_grade = "tb_grade";
    public static string tb_cdate = "tb_cdate";
    public static string tb_note = "tb_note";
    public static string tb_user = "tb_user";
    public static string tb_pass = "tb_pass";
    public static string tb_isUse = "tb_isUse";

      /// <summary>
      /// 参数：tb_id
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_idParam()
      {
          // Each factory call returns a new SqlParameter with its name, SQL type, size and
          // SourceColumn set, so a caller can give it a Value for one query without sharing the
          // instance with another. GetWhereDataTable, GetWhereDataRow and GetWhereCount pass this
          // SourceColumn to CheckColumn. Sizes match those in the Add and Update arrays, for
          // example 16 bytes for the uniqueidentifier.
          SqlParameter param = new SqlParameter("@tb_id", System.Data.SqlDbType.UniqueIdentifier, 16);
                param.SourceColumn = "tb_id";
                    return param;
      }
      /// <summary>
      /// 参数：tb_index
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_indexParam()
      {
          // GetDataItem and Login read tb_index, but no statement here writes it. This factory
          // still lets a caller filter on it through a GetWhere* query.
          SqlParameter param = new SqlParameter("@tb_index", System.Data.SqlDbType.Int, 4);
                param.SourceColumn = "tb_index";
                    return param;
      }
      /// <summary>
      /// 参数：tb_number
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_numberParam()
      {
          SqlParameter param = new SqlParameter("@tb_number", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_number";
                    return param;
      }
      /// <summary>
      /// 参数：tb_name
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_nameParam()
      {
          // tb_name is limited to 10 characters, the same size that Add, Update and AddSystemAdmin
          // give @tb_name.
          SqlParameter param = new SqlParameter("@tb_name", System.Data.SqlDbType.NVarChar, 10);
                param.SourceColumn = "tb_name";
                    return param;
      }
      /// <summary>
      /// 参数：tb_sex
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_sexParam()
      {
          SqlParameter param = new SqlParameter("@tb_sex", System.Data.SqlDbType.NVarChar, 2);
                param.SourceColumn = "tb_sex";
                    return param;
      }
      /// <summary>
      /// 参数：tb_bdate
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_bdateParam()
      {
          // DateTime parameters carry no size because the fixed-size type needs none.
          SqlParameter param = new SqlParameter("@tb_bdate", System.Data.SqlDbType.DateTime);
                param.SourceColumn = "tb_bdate";
                    return param;
      }
      /// <summary>
      /// 参数：tb_native
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_nativeParam()
      {
          SqlParameter param = new SqlParameter("@tb_native", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_native";
                    return param;
      }
      /// <summary>
      /// 参数：tb_nation
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_nationParam()
      {
          SqlParameter param = new SqlParameter("@tb_nation", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_nation";
                    return param;
      }
      /// <summary>
      /// 参数：tb_zzmm
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_zzmmParam()
      {
          SqlParameter param = new SqlParameter("@tb_zzmm", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_zzmm";
                    return param;
      }
      /// <summary>
      /// 参数：tb_degree
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_degreeParam()
      {
          SqlParameter param = new SqlParameter("@tb_degree", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_degree";
                    return param;
      }
      /// <summary>
      /// 参数：tb_title
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_titleParam()
      {
          SqlParameter param = new SqlParameter("@tb_title", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_title";
                    return param;
      }
      /// <summary>
      /// 参数：tb_post
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_postParam()
      {
          SqlParameter param = new SqlParameter("@tb_post", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_post";
                    return param;
      }
      /// <summary>
      /// 参数：tb_eage
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_eageParam()
      {
          // tb_eage and tb_bzrnx are 4-byte Int values. A model's 0 is stored as 0, not NULL,
          // because only the Guid and DateTime fields are turned into DBNull by the write methods.
          SqlParameter param = new SqlParameter("@tb_eage", System.Data.SqlDbType.Int, 4);
                param.SourceColumn = "tb_eage";
                    return param;
      }
      /// <summary>
      /// 参数：tb_bzrnx
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_bzrnxParam()
      {
          SqlParameter param = new SqlParameter("@tb_bzrnx", System.Data.SqlDbType.Int, 4);
                param.SourceColumn = "tb_bzrnx";
                    return param;
      }
      /// <summary>
      /// 参数：tb_grade
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_gradeParam()
      {
          SqlParameter param = new SqlParameter("@tb_grade", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_grade";
                    return param;
      }
      /// <summary>
      /// 参数：tb_cdate
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_cdateParam()
      {
          SqlParameter param = new SqlParameter("@tb_cdate", System.Data.SqlDbType.DateTime);
                param.SourceColumn = "tb_cdate";
                    return param;
      }
      /// <summary>
      /// 参数：tb_note
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_noteParam()
      {
          // tb_note allows 255 characters, the widest string parameter in this class.
          SqlParameter param = new SqlParameter("@tb_note", System.Data.SqlDbType.NVarChar, 255);
                param.SourceColumn = "tb_note";
                    return param;
      }
      /// <summary>
      /// 参数：tb_importKey
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_importKeyParam()
      {
          // Add and AddSystemAdmin write tb_importKey and GetDataItem reads it, while Update
          // leaves it untouched.
          SqlParameter param = new SqlParameter("@tb_importKey", System.Data.SqlDbType.NVarChar, 36);
                param.SourceColumn = "tb_importKey";
                    return param;
      }
      /// <summary>
      /// 参数：tb_user
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_userParam()
      {
          SqlParameter param = new SqlParameter("@tb_user", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_user";
                    return param;
      }
      /// <summary>
      /// 参数：tb_pass
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_passParam()
      {
          SqlParameter param = new SqlParameter("@tb_pass", System.Data.SqlDbType.NVarChar, 50);
                param.SourceColumn = "tb_pass";
                    return param;
      }
        /// <summary>
        /// 参数：tb_isAdmin
        /// </summary>
        /// <returns></returns>
        public static SqlParameter tb_isAdminParam()
        {
            // Bit parameters need no size. Update and AddSystemAdmin write tb_isAdmin, and
            // GetDataItem and Login return it.
            SqlParameter param = new SqlParameter("@tb_isAdmin", System.Data.SqlDbType.Bit);
            param.SourceColumn = "tb_isAdmin";
            return param;
        }
      /// <summary>
      /// 参数：tb_isUse
      /// </summary>
      /// <returns></returns>
      public static SqlParameter tb_isUseParam()
      {
          // Only Update writes tb_isUse; neither insert method includes it.
          SqlParameter param = new SqlParameter("@tb_isUse", System.Data.SqlDbType.Bit);
                param.SourceColumn = "tb_isUse";
                    return param;
      }

    /// <summary>
    /// 检查字段名只含字母、数字和下划线
    /// </summary>
    private static string CheckColumn(string column_Name)
    {
        // The pattern needs a letter or underscore first, then only letters, digits or
        // underscores. So "tb_user" passes, while "1tb", "tb user" and "tb_user;x" throw
        // ArgumentException, and so does a null name. Column names cannot be bound as parameters,
        // so callers format the returned name straight into SQL text.
        if (column_Name == null || !System.Text.RegularExpressions.Regex.IsMatch(column_Name, "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
            throw new ArgumentException("无效的字段名", "column_Name");
        }
        // Returning the argument lets a caller run the check inline inside string.Format, as
        // isExist does.
        return column_Name;
    }

    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(JW_Model.SOLLAZO_TeacherBasic_Model model, SqlTransaction tran)
    {
        // Builds a 19-column insert. tb_index, tb_isAdmin and tb_isUse are not listed, so this
        // statement gives them no value.
        StringBuilder strSql = new StringBuilder();
        strSql.Append(string.Format("insert into {0}(", TableName));
        strSql.Append("tb_id,tb_number,tb_name,tb_sex,tb_bdate,tb_native,tb_nation,tb_zzmm,tb_degree,tb_title,tb_post,tb_eage,tb_bzrnx,tb_grade,tb_cdate,tb_note,tb_importKey,tb_user,tb_pass");
        strSql.Append(") values (");
        strSql.Append("@tb_id,@tb_number,@tb_name,@tb_sex,@tb_bdate,@tb_native,@tb_nation,@tb_zzmm,@tb_degree,@tb_title,@tb_post,@tb_eage,@tb_bzrnx,@tb_grade,@tb_cdate,@tb_note,@tb_importKey,@tb_user,@tb_pass");
        strSql.Append(") ");
        // Parameters are filled by array position, not by name, so this order must stay aligned
        // with the index assignments on the next line.
        SqlParameter[] parameters = {
					new SqlParameter("@tb_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tb_number", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_name", SqlDbType.NVarChar,10),
					new SqlParameter("@tb_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@tb_bdate", SqlDbType.DateTime),
					new SqlParameter("@tb_native", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_nation", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_zzmm", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_degree", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_title", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_post", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_eage", SqlDbType.Int,4),
					new SqlParameter("@tb_bzrnx", SqlDbType.Int,4),
					new SqlParameter("@tb_grade", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_cdate", SqlDbType.DateTime),
					new SqlParameter("@tb_note", SqlDbType.NVarChar,255),
					new SqlParameter("@tb_importKey", SqlDbType.NVarChar,36),
					new SqlParameter("@tb_user", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_pass", SqlDbType.NVarChar,50)};
        // Guid.Empty and DateTime.MinValue mark "no value" and are sent as DBNull. A model whose
        // tb_bdate holds default(DateTime), which equals MinValue, stores NULL rather than year 1,
        // which SQL Server datetime cannot hold. Only tb_pass is transformed, through Encrypt with
        // passKey, so Login can later compare against the same encrypted form.
        parameters[0].Value = model.tb_id.Equals(Guid.Empty) ? Convert.DBNull : (object)model.tb_id;            parameters[1].Value = model.tb_number;            parameters[2].Value = model.tb_name;            parameters[3].Value = model.tb_sex;            parameters[4].Value = model.tb_bdate.Equals(DateTime.MinValue) ? Convert.DBNull : (object)model.tb_bdate;            parameters[5].Value = model.tb_native;            parameters[6].Value = model.tb_nation;            parameters[7].Value = model.tb_zzmm;            parameters[8].Value = model.tb_degree;            parameters[9].Value = model.tb_title;            parameters[10].Value = model.tb_post;            parameters[11].Value = model.tb_eage ;            parameters[12].Value = model.tb_bzrnx ;            parameters[13].Value = model.tb_grade;            parameters[14].Value = model.tb_cdate.Equals(DateTime.MinValue) ? Convert.DBNull : (object)model.tb_cdate;            parameters[15].Value = model.tb_note;            parameters[16].Value = model.tb_importKey;            parameters[17].Value = model.tb_user;            parameters[18].Value = JW_Common.EncryptString.Encrypt(model.tb_pass,JW_Common.EncryptString.passKey);        int rows = 0;
        // With a transaction, the insert joins the caller's unit of work and the caller decides on
        // commit or rollback. Without one, it runs by itself on a new connection.
        if (tran != null)
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
        }
        else
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        // The result is true exactly when the helper reports more than zero affected rows.
        if (rows > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 支持分页的查询
    /// </summary>
    /// <param name="pageindex">页索引从1开始</param>
    /// <param name="pagesize">每页大小</param>
    /// <param name="query">查询条件</param>
    /// <param name="count">记录总数</param>
    /// <returns></returns>
    public DataTable PageingQuery(int pageindex, int pagesize, JW_DBUtility.MyQuery query, out int count)
    {
        // PageInfo, from the base class, receives the connection string along with the FROM text,
        // column list, order, reverse order, WHERE text and parameters that query produces. The
        // total record count comes back through the out argument.
        DataTable dt = PageInfo(JW_DBUtility.WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
        // Setting DefaultView.Sort to the same order text reorders only the view, not dt.Rows. It
        // is skipped when the page came back empty.
        if (dt.Rows.Count > 0) { dt.DefaultView.Sort = query.ToOrder(); }
        return dt;
    }
    /// <summary>
    /// 查询数据
    /// </summary>
    public DataTable QueryData(JW_DBUtility.MyQuery query)
    {
        // The whole statement and its parameters come from query, so this method adds no table or
        // condition of its own.
        string strSql = query.ToSql();
        return JW_DBUtility.SQLServerHelper.DataTable(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(JW_Model.SOLLAZO_TeacherBasic_Model model, SqlTransaction tran)
    {
        // Every listed column is overwritten from the model. Unless the model was filled from the
        // current row first, for example through GetDataItem, any field the caller did not set
        // replaces the stored value. tb_index and tb_importKey are not touched.
        StringBuilder strSql=new StringBuilder();
        strSql.Append(string.Format("update {0} set ",TableName));
        strSql.Append(" tb_number = @tb_number , ");
        strSql.Append(" tb_name = @tb_name , ");
        strSql.Append(" tb_sex = @tb_sex , ");
        strSql.Append(" tb_bdate = @tb_bdate , ");
        strSql.Append(" tb_native = @tb_native , ");
        strSql.Append(" tb_nation = @tb_nation , ");
        strSql.Append(" tb_zzmm = @tb_zzmm , ");
        strSql.Append(" tb_degree = @tb_degree , ");
        strSql.Append(" tb_title = @tb_title , ");
        strSql.Append(" tb_post = @tb_post , ");
        strSql.Append(" tb_eage = @tb_eage , ");
        strSql.Append(" tb_bzrnx = @tb_bzrnx , ");
        strSql.Append(" tb_grade = @tb_grade , ");
        strSql.Append(" tb_cdate = @tb_cdate , ");
        strSql.Append(" tb_note = @tb_note ,");
        strSql.Append(" tb_user = @tb_user ,");
        strSql.Append(" tb_pass = @tb_pass,");
        strSql.Append(" tb_isUse = @tb_isUse,");


        strSql.Append(" tb_isAdmin = @tb_isAdmin");
        // Rows are matched by tb_id only. A Guid.Empty id is sent as DBNull, and "tb_id=NULL"
        // matches nothing under standard NULL comparison, so such a model makes Update return
        // false.
        strSql.Append(" where tb_id=@tb_id  ");
        SqlParameter[] parameters = {
					new SqlParameter("@tb_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tb_number", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_name", SqlDbType.NVarChar,10),
					new SqlParameter("@tb_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@tb_bdate", SqlDbType.DateTime),
					new SqlParameter("@tb_native", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_nation", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_zzmm", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_degree", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_title", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_post", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_eage", SqlDbType.Int,4),
					new SqlParameter("@tb_bzrnx", SqlDbType.Int,4),
					new SqlParameter("@tb_grade", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_cdate", SqlDbType.DateTime),
					new SqlParameter("@tb_note", SqlDbType.NVarChar,255),
					new SqlParameter("@tb_user", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_pass", SqlDbType.NVarChar,50),
                    new SqlParameter("@tb_isUse", SqlDbType.Bit,1),
                    new SqlParameter("@tb_isAdmin", SqlDbType.Bit,1)};
        // tb_pass is passed through unchanged here. Login compares against Encrypt(password), so
        // logins keep working only if the model holds the already-encrypted text, such as the
        // value GetDataItem returns.
        parameters[0].Value = model.tb_id.Equals(Guid.Empty) ? Convert.DBNull : (object)model.tb_id;            parameters[1].Value = model.tb_number;            parameters[2].Value = model.tb_name;            parameters[3].Value = model.tb_sex;            parameters[4].Value = model.tb_bdate.Equals(DateTime.MinValue) ? Convert.DBNull : (object)model.tb_bdate;            parameters[5].Value = model.tb_native;            parameters[6].Value = model.tb_nation;            parameters[7].Value = model.tb_zzmm;            parameters[8].Value = model.tb_degree;            parameters[9].Value = model.tb_title;            parameters[10].Value = model.tb_post;            parameters[11].Value = model.tb_eage ;            parameters[12].Value = model.tb_bzrnx ;            parameters[13].Value = model.tb_grade;            parameters[14].Value = model.tb_cdate.Equals(DateTime.MinValue) ? Convert.DBNull : (object)model.tb_cdate;            parameters[15].Value = model.tb_note;            parameters[16].Value = model.tb_user;            parameters[17].Value = model.tb_pass;
        // Indices 18 and 19 are the last two entries of the array, the two Bit parameters.
        parameters[18].Value = model.tb_isUse;
        parameters[19].Value = model.tb_isAdmin;
        int rows=0;
        if (tran != null)
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
        }
        else {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);        
        }		
		if (rows > 0)
		{
			return true;
		}
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public DataRow GetDataItem(Guid tb_id)
    {
        // The select lists 22 columns, including tb_pass and both bit flags, so the returned row
        // carries the stored password text as it is in the table.
        StringBuilder strSql = new StringBuilder();
        strSql.Append("select tb_id, tb_index, tb_number, tb_name, tb_sex, tb_bdate, tb_native, tb_nation, tb_zzmm, tb_degree, tb_title, tb_post, tb_eage, tb_bzrnx, tb_grade, tb_cdate, tb_note, tb_importKey, tb_user, tb_pass, tb_isAdmin, tb_isUse  ");
        strSql.Append(string.Format("  from {0} ", TableName));
        strSql.Append(" where tb_id=@tb_id ");
        SqlParameter[] parameters = {
					new SqlParameter("@tb_id", SqlDbType.UniqueIdentifier,16)			};
        parameters[0].Value = tb_id;

        return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
    }
    /// <summary>
    /// 删除多条数据
    /// </summary>
    public int DeleteList(string[] keys)
    {
        // count includes only deletes that matched a row. For keys {A, A, B} with A and B present,
        // the second A finds nothing, so 2 is returned.
        int count = 0;
        using (SqlConnection conn = new SqlConnection(JW_DBUtility.WebConnection.ConnectionString))
        {
            conn.Open();
            // One transaction spans all keys, so either every delete is committed or, if any
            // exception occurs, none is.
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                foreach (string key in keys)
                {
                    // new Guid(key) throws FormatException for text that is not a GUID and
                    // ArgumentNullException for null, and either one leads to the rollback below.
                    if (DeleteItem(new Guid(key), tran))
                    {
                        count++;
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                // A failing Rollback is swallowed, so the exception that gets rethrown is the
                // original one.
                try
                {
                    tran.Rollback();
                }
                catch { }
                throw err;
            }
        }
        // This line is reached only after Commit, and by then the using block has disposed the
        // connection.
        return count;
    }
    /// <summary>
    /// 删除一条数据
    /// </summary>
    public bool DeleteItem(Guid key,SqlTransaction tran)
    {
        StringBuilder strSql = new StringBuilder();
        // Removes the row whose tb_id equals key. A key with no row gives zero affected rows and
        // therefore false.
        strSql.Append(string.Format("delete from {0} ",TableName));
        strSql.Append(" where tb_id=@tb_id ");
        SqlParameter[] parameters = {
					new SqlParameter("@tb_id", SqlDbType.UniqueIdentifier,16)			};
        parameters[0].Value = key;
        int rows=0;
        if (tran != null)
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
        }
        else
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        if (rows > 0)
        {
            return true;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Passing null sends DeleteItem down its own-connection branch.
    /// </summary>
    public bool DeleteItem(Guid key) {
        return DeleteItem(key, null);
    }
    /// <summary>
    /// 判断指定字段的值的数据是否已经存在
    /// </summary>
    /// <param name="column_Name">字段名</param>
    /// <param name="value">值</param>
    /// <returns>true 已经存在，false 不存在</returns>
    public bool isExist(string column_Name, SqlParameter param,object value)
    {
        // Both the column and the parameter name come from column_Name. For example,
        // isExist("tb_user", tb_userParam(), "x") builds "Select count(*) From
        // SOLLAZO_TeacherBasic where tb_user=@tb_user", so param must be named "@" plus
        // column_Name for the statement to bind.
        string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",CheckColumn(column_Name),TableName);
        // Setting Value overwrites whatever param carried, so pass a fresh instance from a factory
        // method rather than one another query still uses.
        param.Value = value;
        int count = Convert.ToInt32(JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, param));
        // One or more matching rows give true, and a count of zero gives false.
        if (count > 0)
        {
            return true;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// 查询指定字段的值，并返回DataTable对象。
    /// </summary>
    /// <param name="sqlParameter">参数构造</param>
    /// <param name="value">参数值</param>
    /// <param name="operType">查询操作类型</param>
    /// <returns></returns>
    public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
    {
        // The return value is discarded. The call only throws, before any SQL is built, when
        // SourceColumn is null or not a plain identifier.
        CheckColumn(sqlParameter.SourceColumn);
        // MyQuery.Where turns the parameter, value and operType into the condition text, and the
        // same sqlParameter is then handed to the helper to bind it.
        string strSql = string.Format("Select * From {1} where {0}", JW_DBUtility.MyQuery.Where(sqlParameter, value, operType), TableName);
        return JW_DBUtility.SQLServerHelper.DataTable(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
    }
    /// <summary>
    /// 查询指定字段的值，并返回DataRow对象。
    /// </summary>
    /// <param name="sqlParameter">参数构造</param>
    /// <param name="value">参数值</param>
    /// <param name="operType">查询操作类型</param>
    /// <returns></returns>
    public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
    {
        // Uses the same validation and condition as GetWhereDataTable; only the helper call
        // differs, yielding a single DataRow.
        CheckColumn(sqlParameter.SourceColumn);
        string strSql = string.Format("Select * From {1} where {0}", JW_DBUtility.MyQuery.Where(sqlParameter, value, operType), TableName);
        return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
    }
    /// <summary>
    /// 查询指定字段的满足条件的条数
    /// </summary>
    /// <param name="sqlParameter">参数构造</param>
    /// <param name="value">参数值</param>
    /// <param name="operType">查询操作类型</param>
    /// <returns></returns>
    public int GetWhereCount(SqlParameter sqlParameter, object value, JW_DBUtility.OperType operType)
    {
        CheckColumn(sqlParameter.SourceColumn);
        // Counts rows under the same condition, and Convert.ToInt32 turns the returned scalar into
        // an int.
        string strSql = string.Format("Select count(*) From {1} where {0}", JW_DBUtility.MyQuery.Where(sqlParameter, value, operType), TableName);
        return Convert.ToInt32(JW_DBUtility.SQLServerHelper.ExecuteScalar(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
    }
    /// <summary>
    /// 用户登录
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public DataRow Login(string username, string password)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("select tb_id, tb_index, tb_number, tb_name, tb_sex, tb_bdate, tb_native, tb_nation, tb_zzmm, tb_degree, tb_title, tb_post, tb_eage, tb_bzrnx, tb_grade, tb_cdate, tb_note, tb_importKey, tb_user, tb_pass, tb_isAdmin, tb_isUse  ");
        strSql.Append(string.Format("  from {0} ", TableName));
        // The account name and the password must match in the same row. The password is compared
        // as encrypted text; nothing is decrypted.
        strSql.Append(" where tb_user=@tb_user AND tb_pass=@tb_pass ");

        SqlParameter[] parameters = {
					new SqlParameter("@tb_user", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_pass", SqlDbType.NVarChar,200)};
        parameters[0].Value = username;
        // Encrypt must give the same output for the same input and key as it did when Add or
        // AddSystemAdmin stored the account, or no row matches.
        parameters[1].Value = JW_Common.EncryptString.Encrypt(password,JW_Common.EncryptString.passKey);

        return JW_DBUtility.SQLServerHelper.DataRow(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
    }


    /// <summary>
    /// 删除指定用户名账户
    /// </summary>
    /// <param name="UserName"></param>
    public bool DeleteSysAdmin(string UserName, SqlTransaction tran)
    {
        // Deletes every row with this tb_user rather than one row chosen by tb_id. It always goes
        // through the helper overload that takes tran.
        string strSql="Delete From SOLLAZO_TeacherBasic Where tb_user=@tb_user";
        SqlParameter sqlP = new SqlParameter("@tb_user", SqlDbType.NVarChar);
        sqlP.Value = UserName;
        int res = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text , strSql, sqlP);
        // False means no account had that name.
        if (res <= 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 增加一个系统账户
    /// </summary>
    /// <param name="model"></param>
    /// <param name="tran"></param>
    public bool AddSystemAdmin(JW_Model.SOLLAZO_TeacherBasic_Model model, SqlTransaction tran)
    {
        // Works like Add but with tb_isAdmin as a twentieth column, so the flag is set when the
        // account is created. tb_isUse is still not written.
        StringBuilder strSql = new StringBuilder();
        strSql.Append(string.Format("insert into {0}(", TableName));
        strSql.Append("tb_id,tb_number,tb_name,tb_sex,tb_bdate,tb_native,tb_nation,tb_zzmm,tb_degree,tb_title,tb_post,tb_eage,tb_bzrnx,tb_grade,tb_cdate,tb_note,tb_importKey,tb_user,tb_pass,tb_isAdmin");
        strSql.Append(") values (");
        strSql.Append("@tb_id,@tb_number,@tb_name,@tb_sex,@tb_bdate,@tb_native,@tb_nation,@tb_zzmm,@tb_degree,@tb_title,@tb_post,@tb_eage,@tb_bzrnx,@tb_grade,@tb_cdate,@tb_note,@tb_importKey,@tb_user,@tb_pass,@tb_isAdmin");
        strSql.Append(") ");

        SqlParameter[] parameters = {
					new SqlParameter("@tb_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tb_number", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_name", SqlDbType.NVarChar,10),
					new SqlParameter("@tb_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@tb_bdate", SqlDbType.DateTime),
					new SqlParameter("@tb_native", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_nation", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_zzmm", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_degree", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_title", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_post", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_eage", SqlDbType.Int,4),
					new SqlParameter("@tb_bzrnx", SqlDbType.Int,4),
					new SqlParameter("@tb_grade", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_cdate", SqlDbType.DateTime),
					new SqlParameter("@tb_note", SqlDbType.NVarChar,255),
					new SqlParameter("@tb_importKey", SqlDbType.NVarChar,36),
					new SqlParameter("@tb_user", SqlDbType.NVarChar,50),
					new SqlParameter("@tb_pass", SqlDbType.NVarChar,50),
                    new SqlParameter("@tb_isAdmin", SqlDbType.Bit)};
        // Applies the same conversions as Add: an empty Guid and DateTime.MinValue become DBNull,
        // and tb_pass is encrypted before it is stored.
        parameters[0].Value = model.tb_id.Equals(Guid.Empty) ? Convert.DBNull : (object)model.tb_id; 
        parameters[1].Value = model.tb_number;            
        parameters[2].Value = model.tb_name;            
        parameters[3].Value = model.tb_sex;            
        parameters[4].Value = model.tb_bdate.Equals(DateTime.MinValue) ? Convert.DBNull : (object)model.tb_bdate;           
        parameters[5].Value = model.tb_native;            
        parameters[6].Value = model.tb_nation;            
        parameters[7].Value = model.tb_zzmm;            
        parameters[8].Value = model.tb_degree;
        parameters[9].Value = model.tb_title;            
        parameters[10].Value = model.tb_post;            
        parameters[11].Value = model.tb_eage ;            
        parameters[12].Value = model.tb_bzrnx ;            
        parameters[13].Value = model.tb_grade;            
        parameters[14].Value = model.tb_cdate.Equals(DateTime.MinValue) ? Convert.DBNull : (object)model.tb_cdate;            
        parameters[15].Value = model.tb_note;            
        parameters[16].Value = model.tb_importKey;            
        parameters[17].Value = model.tb_user;            
        parameters[18].Value = JW_Common.EncryptString.Encrypt(model.tb_pass,JW_Common.EncryptString.passKey);
        parameters[19].Value = model.tb_isAdmin;
        int rows = 0;
        if (tran != null)
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
        }
        else
        {
            rows = JW_DBUtility.SQLServerHelper.ExecuteNonQuery(JW_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        if (rows > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion  BasicMethod
  }
}
