/*
 * Reads and writes rows of the SOLLAZO_Class_Subject table, where each row ties a class (ct_cid)
 * to a subject (ct_sid) with a sort value, a ct_tbid reference and an update date. Add, Update and
 * DeleteItem build parameterized SQL around the static TableName field. Each of them either joins
 * a transaction the caller passes in or, when that is null, runs on its own connection from
 * WebConnection.ConnectionString. DeleteList opens one transaction and drives DeleteItem once per
 * key. Reads go through SQLServerHelper, the MyQuery builder or the inherited PageInfo, and the
 * static parameter factories supply ready-typed parameters whose SourceColumn the GetWhere*
 * methods check.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using JW_DBUtility;
using JW_Common;
using JW_Model;
using System.Text;


namespace JW_DAL
{
    /// <summary>
    /// 表：SOLLAZO_Class_Subject 的数据访问层
    /// </summary>
    public class SOLLAZO_Class_Subject_DAL:SqlPagingHandler
    {
        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_idParam()
        {
             // Each call returns a new parameter, so callers can set Value without affecting other
             // queries; SourceColumn carries the column name that GetWhereDataTable,
             // GetWhereDataRow and GetWhereCount validate.
             SqlParameter param =new SqlParameter("@ct_id",SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "ct_id";
            return param; 
        }

        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_indexParam()
        {
             // ct_index is read by GetDataItem but never written by Add or Update, so its value
             // comes from the database side.
             SqlParameter param =new SqlParameter("@ct_index",SqlDbType.Int,4);
            param.SourceColumn = "ct_index";
            return param; 
        }

        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_sortParam()
        {
             SqlParameter param =new SqlParameter("@ct_sort",SqlDbType.Int,4);
            param.SourceColumn = "ct_sort";
            return param; 
        }

        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_cidParam()
        {
             SqlParameter param =new SqlParameter("@ct_cid",SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "ct_cid";
            return param; 
        }

        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_sidParam()
        {
             SqlParameter param =new SqlParameter("@ct_sid",SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "ct_sid";
            return param; 
        }

        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_tbidParam()
        {
             SqlParameter param =new SqlParameter("@ct_tbid",SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "ct_tbid";
            return param; 
        }

        /// <summary>
        /// 获取列的字段名称，对应模式的字段名
        /// </summary>
        public static SqlParameter ct_udateParam()
        {
             // No size is given because DateTime is a fixed-size SQL type.
             SqlParameter param =new SqlParameter("@ct_udate",SqlDbType.DateTime);
            param.SourceColumn = "ct_udate";
            return param; 
        }


        /// <summary>
        /// 插入记录
        /// </summary>
        public bool Add(SOLLAZO_Class_Subject_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(",TableName));
            // The column list leaves out ct_index, matching the six parameters below in the same
            // order.
            strSql.Append("ct_id,ct_sort,ct_cid,ct_sid,ct_tbid,ct_udate");
            strSql.Append(") values (");
            strSql.Append("@ct_id,@ct_sort,@ct_cid,@ct_sid,@ct_tbid,@ct_udate");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@ct_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_sort", SqlDbType.Int,4),
					new SqlParameter("@ct_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_sid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_tbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_udate", SqlDbType.DateTime)};
            // A Guid.Empty key is sent as NULL rather than as the all-zero GUID, so a model built
            // without assigning ct_cid inserts NULL in that column; ct_sort has no such mapping,
            // so 0 is stored as 0.
            parameters[0].Value = model.ct_id == Guid.Empty ? DBNull.Value : (object)model.ct_id;
            parameters[1].Value = model.ct_sort;
            parameters[2].Value = model.ct_cid == Guid.Empty ? DBNull.Value : (object)model.ct_cid;
            parameters[3].Value = model.ct_sid == Guid.Empty ? DBNull.Value : (object)model.ct_sid;
            parameters[4].Value = model.ct_tbid == Guid.Empty ? DBNull.Value : (object)model.ct_tbid;
            // DateTime.MinValue (year 1) lies outside the SQL DateTime range, which starts in
            // 1753, so an unset date is sent as NULL instead of failing the insert.
            parameters[5].Value = (model.ct_udate == DateTime.MinValue)? DBNull.Value : (object)model.ct_udate;

            int rows = 0;
            // With a transaction the insert joins the caller's unit of work, and the caller must
            // commit; without one it runs and commits on its own connection.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            // Success means at least one row was affected.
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
        /// 分页获取数据列表
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // PageInfo comes from SqlPagingHandler; every SQL fragment (source, columns, order,
            // reverse order, where) and the parameter list come from the same MyQuery, and count
            // receives the total row count.
            DataTable dt =
            this.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);

            if (dt.Rows.Count > 0)
            {
                // Sorting DefaultView leaves the order of dt.Rows unchanged, so only consumers
                // that bind through the default view see this ordering.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            // The whole statement comes from MyQuery, and its parameters are passed alongside it.
            string strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }



        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(SOLLAZO_Class_Subject_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except the key ct_id and ct_index is overwritten, so fields left unset
            // in the model also replace stored values (Guid.Empty and MinValue become NULL).
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" ct_sort = @ct_sort , ");
            strSql.Append(" ct_cid = @ct_cid , ");
            strSql.Append(" ct_sid = @ct_sid , ");
            strSql.Append(" ct_tbid = @ct_tbid , ");
            strSql.Append(" ct_udate = @ct_udate  ");
            strSql.Append(" where ct_id=@ct_id  ");


            SqlParameter[] parameters = {
					new SqlParameter("@ct_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_sort", SqlDbType.Int,4),
					new SqlParameter("@ct_cid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_sid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_tbid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ct_udate", SqlDbType.DateTime)};
            // If the model's ct_id is Guid.Empty it becomes NULL, and under the default ANSI_NULLS
            // setting "ct_id = NULL" matches no row, so Update returns false.
            parameters[0].Value = model.ct_id == Guid.Empty ? DBNull.Value : (object)model.ct_id;
            parameters[1].Value = model.ct_sort;
            parameters[2].Value = model.ct_cid == Guid.Empty ? DBNull.Value : (object)model.ct_cid;
            parameters[3].Value = model.ct_sid == Guid.Empty ? DBNull.Value : (object)model.ct_sid;
            parameters[4].Value = model.ct_tbid == Guid.Empty ? DBNull.Value : (object)model.ct_tbid;
            parameters[5].Value = (model.ct_udate == DateTime.MinValue)? DBNull.Value : (object)model.ct_udate;

            int rows = 0;

            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            // false also covers the case where no row had the given ct_id.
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
        /// 根据主键对象得到实体数据对象
        /// </summary>
        public DataRow GetDataItem(Guid ct_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Columns are listed explicitly, so the returned row includes ct_index even though Add
            // and Update never set it.
            strSql.Append("select ct_id, ct_index, ct_sort, ct_cid, ct_sid, ct_tbid, ct_udate  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where ct_id=@ct_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@ct_id", SqlDbType.UniqueIdentifier,16)			};
            // Guid.Empty is passed as is here, unlike in Add and Update, so it is compared as the
            // all-zero GUID.
            parameters[0].Value = ct_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

        }


        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Only keys whose delete affected a row are counted: for three keys where one no
            // longer exists, the result is 2.
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();

                try
                {
                    // new Guid(pk) throws on a malformed string; that exception, like any database
                    // error, lands in the catch below, so deletes already made for earlier keys
                    // are rolled back.
                    foreach (string pk in keys)
                    {
                        if (this.DeleteItem(new Guid(pk), tran)) count++;
                    }
                    // Commit happens only after every key was processed, making the batch all or
                    // nothing.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Roll back the transaction. 
                    try
                    {
                        // A failure during rollback is swallowed so that the original exception is
                        // the one rethrown.
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw ex;
                }


            }
            return count;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, System.Data.SqlClient.SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where ct_id=@ct_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@ct_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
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
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passing null makes the delete run on its own connection outside any transaction.
            return DeleteItem(key, null);

        }

        #region  扩展方法==========

        /// <summary>
        /// 校验列名，只允许字母、数字和下划线
        /// </summary>
        private static string CheckColumnName(string column_Name)
        {
            // Column names are spliced into SQL text because parameters cannot carry identifiers,
            // so only a letter or underscore followed by letters, digits or underscores is
            // accepted: "ct_sid" passes, while "ct sid" or a null name throws ArgumentException.
            if (column_Name == null || !Regex.IsMatch(column_Name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("列名无效", "column_Name");
            }
            return column_Name;
        }

        /// <summary>
        /// 查询值是否存在
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The column name serves as both the column and the parameter name, so the supplied
            // parameter must be named "@" plus column_Name; for "ct_sid" that is the parameter
            // from ct_sidParam().
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}",CheckColumnName(column_Name),TableName);

            // The value is written onto the caller's parameter object, which keeps it after the
            // call.
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));

            if (count > 0) return true;

            return false;
        }

        /// <summary>
        /// 查询DataTable By参数
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Only the check's exception matters here; the WHERE text itself is produced by
            // MyQuery.Where from the parameter, value and operator type.
            CheckColumnName(sqlParameter.SourceColumn);
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// 查询DataRow By参数 
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same validation and WHERE construction as GetWhereDataTable, but returns a single
            // row.
            CheckColumnName(sqlParameter.SourceColumn);
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// 查询值的数量
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Counts the rows matching the same condition that GetWhereDataTable would return.
            CheckColumnName(sqlParameter.SourceColumn);
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Where(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }

        /// <summary>
        /// 判断班级科目是否已存在
        /// </summary>
        public bool isExistSubject(Guid classID, Guid subjectID)
        {
            // "Select 1 where Exists(...)" yields one row holding 1 when a class/subject pair
            // matches and no row otherwise, so the scalar result is null exactly when the pair is
            // absent.
            string sql = string.Format("Select 1 where Exists(Select * From {0} where ct_cid =@ct_cid AND ct_sid=@ct_sid) ", TableName);
            SqlParameter param1 = ct_cidParam();
            param1.Value = classID;
            SqlParameter param2 = ct_sidParam();
            param2.Value = subjectID;


            // Both parameters come from the static factories, so their names match @ct_cid and
            // @ct_sid in the statement.
            var result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param1, param2);
            if (result == null) return false;
            return true;
        }

        /// <summary>
        /// Looks up a class-subject row by subject name instead of subject id, joining to
        /// SOLLAZO_Subject on ct_sid = s_id; returns the ct_id as a string, or null when the class
        /// has no subject with that name.
        /// </summary>
        public string GetNameKey(Guid ClassKey, string SubjectName)
        {
            // The table name is written literally here, so changing TableName does not affect this
            // query or GetClassSubject.
            string sql = @"
                                                        Select ct_id From SOLLAZO_Class_Subject as st 
                                                        inner join SOLLAZO_Subject as subject  
                                                        on st.ct_sid = subject.s_id  where ct_cid=@ct_cid AND s_name=@s_name";

            SqlParameter param1 = new SqlParameter("@ct_cid", SqlDbType.UniqueIdentifier);
            param1.Value = ClassKey;
            // No size is given, so the parameter size follows the length of SubjectName.
            SqlParameter param2 = new SqlParameter("@s_name", SqlDbType.NVarChar);
            param2.Value = SubjectName;


            var result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param1, param2);
            if (result != null)
            {
                return result.ToString();
            }

            return null;
        }

        /// <summary>
        /// 获得班级的科目
        /// </summary>
        public DataTable GetClassSubject(Guid ClassKey)
        {
            // Returns only the subject names (s_name) linked to the class, one row per
            // class-subject entry.
            string sql = @"Select s_name From SOLLAZO_Class_Subject as st 
                                                        inner join SOLLAZO_Subject as subject  
                                                        on st.ct_sid = subject.s_id 
                                                        where ct_cid=@ct_cid
                                       ";

            SqlParameter param1 = new SqlParameter("@ct_cid", SqlDbType.UniqueIdentifier);
            param1.Value = ClassKey;


            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param1);
        }

        #endregion


        #region   表名和字段名
        /// <summary>
        /// TableName is a public static field read each time a statement is built, so assigning it
        /// redirects every query here except the two joined lookups.
        /// </summary>
        public static string TableName = "SOLLAZO_Class_Subject";
        /// <summary>
        /// These column-name strings let callers name columns without typing literals; they match
        /// the columns used in the statements above.
        /// </summary>
        public static string ct_id = "ct_id";
        public static string ct_index = "ct_index";
        public static string ct_sort = "ct_sort";
        public static string ct_cid = "ct_cid";
        public static string ct_sid = "ct_sid";
        public static string ct_tbid = "ct_tbid";
        public static string ct_udate = "ct_udate";
        #endregion
    }

}
