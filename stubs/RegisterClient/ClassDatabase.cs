// Stand-in for the licence client library's ClassDatabase (the real library cannot be had):
// runs the SQL Register.aspx gives it on ConnKeyStr through SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace RegisterClientDatabase
{
    public class ClassDatabase
    {
        /// <summary>The connection string.</summary>
        public string ConnKeyStr { get; set; }

        public DataTable SqlDataTable(string sql)
        {
            DataTable dt = new DataTable();
            new SqlDataAdapter(sql, ConnKeyStr).Fill(dt);
            return dt;
        }

        public bool IsExistInTable(string sql)
        {
            return SqlDataTable(sql).Rows.Count > 0;
        }

        public int ExcuteCommandSql(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnKeyStr))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
