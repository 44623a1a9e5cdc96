/*
 * Builds a parameterized SELECT statement from parts. MyFrom accumulates the table text with its
 * inner joins. MyQuery collects columns, WHERE conditions with their SqlParameters, and ORDER BY
 * entries. Callers add parts in any order, then read ToSql or the separate To* pieces together
 * with ToParameter, whose parameters carry the placeholder names written into the conditions.
 * Table and column text is inserted verbatim, while filter values travel through parameters.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace JW_DBUtility
{
    /// <summary>
    /// 查询的数据来源：表及其内连接
    /// </summary>
    public class MyFrom
    {
        private string from;
        public MyFrom(string table)
        {
            from = table;
        }
        public void InnerJoin(string leftTable, string rightTable, string leftColumn, string rightColumn)
        {
            // Example: InnerJoin("a", "b", "x", "y") appends " INNER JOIN b ON a.x = b.y".
            // Repeated calls chain the joins left to right.
            from += string.Format(" INNER JOIN {1} ON {0}.{2} = {1}.{3}", leftTable, rightTable, leftColumn, rightColumn);
        }
        public override string ToString()
        {
            return from;
        }
    }

    /// <summary>
    /// 查询条件构造：列、条件参数、排序
    /// </summary>
    public class MyQuery
    {
        private MyFrom from;
        private List<string> columns = new List<string>();
        private List<string> wheres = new List<string>();
        private List<SqlParameter> parameters = new List<SqlParameter>();
        private List<string> orders = new List<string>();
        /// <summary>
        /// orders and descs are parallel lists that AddOrder keeps at the same length. Index i in
        /// one describes index i in the other.
        /// </summary>
        private List<bool> descs = new List<bool>();

        public MyQuery(MyFrom from)
        {
            this.from = from;
        }
        public void AddColumn(string column)
        {
            columns.Add(column);
        }
        public void AddParam(DbParameter p, object value, OperType op = OperType.Equals)
        {
            // If a parameter with this name is already present, the call is a no-op. The first
            // condition for a name wins, so the SQL never holds two placeholders with the same
            // name.
            if (parameters.Exists(x => x.ParameterName == p.ParameterName))
            {
                return;
            }
            string col = p.SourceColumn, name = p.ParameterName;
            switch (op)
            {
                case OperType.NotEquals: wheres.Add(col + " <> " + name); break;
                case OperType.GreaterThan: wheres.Add(col + " > " + name); break;
                case OperType.LessThan: wheres.Add(col + " < " + name); break;
                case OperType.GreaterThanAndEquals: wheres.Add(col + " >= " + name); break;
                case OperType.LessThanAndEquals: wheres.Add(col + " <= " + name); break;
                // The LIKE cases wrap the value in wildcards here. For example, Contains with "Li"
                // sends "%Li%", while the SQL text stays col LIKE name.
                case OperType.Contains: wheres.Add(col + " LIKE " + name); value = "%" + value + "%"; break;
                case OperType.NotContains: wheres.Add(col + " NOT LIKE " + name); value = "%" + value + "%"; break;
                case OperType.StartContains: wheres.Add(col + " LIKE " + name); value = value + "%"; break;
                case OperType.NotStartContains: wheres.Add(col + " NOT LIKE " + name); value = value + "%"; break;
                case OperType.EndContains: wheres.Add(col + " LIKE " + name); value = "%" + value; break;
                case OperType.NotEndContains: wheres.Add(col + " NOT LIKE " + name); value = "%" + value; break;
                // The null tests need no value, so they return before the value is set or the
                // parameter is added.
                case OperType.isNull: wheres.Add(col + " IS NULL"); return;
                case OperType.isNotNull: wheres.Add(col + " IS NOT NULL"); return;
                default: wheres.Add(col + " = " + name); break;
            }
            p.Value = value;
            parameters.Add((SqlParameter)p);
        }
        /// <summary>
        /// 单个条件：按操作类型给参数赋值，返回其 WHERE 条件
        /// </summary>
        public static string Where(SqlParameter p, object value, OperType op)
        {
            p.Value = value;
            // The throwaway query has no FROM. This works because only ToWhere is called, and
            // ToWhere never reads from.
            MyQuery query = new MyQuery(null);
            query.AddParam(p, value, op);
            return query.ToWhere();
        }
        public void AddOrder(string column)
        {
            AddOrder(column, false);
        }
        public void AddOrder(string column, bool desc)
        {
            orders.Add(column);
            descs.Add(desc);
        }
        public string ToSql()
        {
            string sql = string.Format("SELECT {0} FROM {1}", ToColumn(), ToFrom());
            if (wheres.Count > 0)
            {
                sql += " WHERE " + ToWhere();
            }
            if (orders.Count > 0)
            {
                sql += " ORDER BY " + ToOrder();
            }
            return sql;
        }
        public string ToFrom()
        {
            return from.ToString();
        }
        public string ToColumn()
        {
            return columns.Count > 0 ? string.Join(",", columns) : "*";
        }
        public string ToWhere()
        {
            return string.Join(" AND ", wheres);
        }
        public string ToOrder()
        {
            return Order(false);
        }
        public string ToReverseOrder()
        {
            return Order(true);
        }
        public List<SqlParameter> ToParameter()
        {
            return parameters;
        }
        private string Order(bool reverse)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < orders.Count; i++)
            {
                // A column is DESC when its flag differs from reverse. desc=true gives DESC
                // normally and ASC reversed; desc=false gives ASC normally and DESC reversed.
                list.Add(orders[i] + (descs[i] != reverse ? " DESC" : " ASC"));
            }
            return string.Join(", ", list);
        }
    }
}
