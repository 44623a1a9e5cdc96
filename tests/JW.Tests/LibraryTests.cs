/*
 * Unit checks of shared helpers: SQL building with MyQuery and MyFrom, the BLL Where queries with
 * operator types, EncryptString, PageValidate.InputText and StaticOper.FillDwList. Only the Where
 * test touches the database, through a subject made by Data.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using JW_Common;
using JW_DAL;
using JW_DBUtility;
using Xunit;

namespace JW.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void MyQueryBuildsConditionsOrdersAndParameters()
        {
            MyFrom from = new MyFrom(SOLLAZO_Term_DAL.TableName);
            from.InnerJoin(SOLLAZO_Term_DAL.TableName, SOLLAZO_SchoolYear_DAL.TableName, SOLLAZO_Term_DAL.t_syid, SOLLAZO_SchoolYear_DAL.sy_id);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Term_DAL.t_name);
            query.AddColumn(SOLLAZO_SchoolYear_DAL.sy_name);
            // t_sort is added twice, with 3 and then 9, yet the expected SQL and parameters hold
            // only the first, so the second AddParam on that column is dropped. The isNull
            // condition becomes IS NULL and binds no parameter, which leaves two parameters in
            // total.
            query.AddParam(SOLLAZO_Term_DAL.t_sortParam(), 3);
            query.AddParam(SOLLAZO_Term_DAL.t_nameParam(), "上", OperType.Contains);
            query.AddParam(SOLLAZO_Term_DAL.t_sortParam(), 9);
            query.AddParam(SOLLAZO_Term_DAL.t_cdateParam(), null, OperType.isNull);
            query.AddOrder(SOLLAZO_Term_DAL.t_sort);
            // ToReverseOrder flips each direction, ASC to DESC and back, and omits the ORDER BY
            // keyword.
            query.AddOrder(SOLLAZO_Term_DAL.t_index, true);

            Assert.Equal("SELECT t_name,sy_name FROM SOLLAZO_Term INNER JOIN SOLLAZO_SchoolYear ON SOLLAZO_Term.t_syid = SOLLAZO_SchoolYear.sy_id"
                + " WHERE t_sort = @t_sort AND t_name LIKE @t_name AND t_cdate IS NULL ORDER BY t_sort ASC, t_index DESC", query.ToSql());
            Assert.Equal("t_sort DESC, t_index ASC", query.ToReverseOrder());
            Assert.Equal(2, query.ToParameter().Count);
            Assert.Equal(3, query.ToParameter()[0].Value);
            // Contains wraps the value in % wildcards before it is bound to the LIKE parameter.
            Assert.Equal("%上%", query.ToParameter()[1].Value);
        }

        [Fact]
        public void WhereQueriesCompareByTheGivenOperator()
        {
            JW_Model.SOLLAZO_Subject_Model s = Data.Subject();
            JW_BLL.SOLLAZO_Subject_BLL bll = new JW_BLL.SOLLAZO_Subject_BLL();
            // Substring(2) drops the first two characters, so the rest is a tail of the name and
            // both Contains and EndContains match it. The count of 1 relies on the name from Data
            // being unique.
            Assert.Equal(1, bll.GetWhereCount(SOLLAZO_Subject_DAL.s_nameParam(), s.s_name.Substring(2), OperType.Contains));
            Assert.Equal(s.s_id, (System.Guid)bll.GetWhereDataRow(SOLLAZO_Subject_DAL.s_nameParam(), s.s_name.Substring(2), OperType.EndContains)["s_id"]);
            // NotEquals must leave this subject's own name out of the result table.
            Assert.Equal(0, bll.GetWhereDataTable(SOLLAZO_Subject_DAL.s_nameParam(), s.s_name, OperType.NotEquals).Select("s_name = '" + s.s_name + "'").Length);
        }

        [Fact]
        public void EncryptStringIsDeterministicAndReversible()
        {
            // The same input and key give the same output, written as lowercase hex in
            // 16-character groups, that is, whole 8-byte blocks. Text that is not valid cipher
            // text decrypts to "", and a null input encrypts to "".
            string secret = EncryptString.Encrypt("密码abc", EncryptString.passKey);
            Assert.Equal(secret, EncryptString.Encrypt("密码abc", EncryptString.passKey));
            Assert.Matches("^([0-9a-f]{16})+$", secret);
            Assert.Equal("密码abc", EncryptString.Decrypt(secret, EncryptString.passKey));
            Assert.Equal("", EncryptString.Decrypt("not a cipher", EncryptString.passKey));
            Assert.Equal("", EncryptString.Encrypt(null, EncryptString.passKey));
        }

        [Fact]
        public void InputTextTrimsCutsAndEncodes()
        {
            // Trimming comes before the length cut and encoding after it: "  <b>'x  " trims to
            // five characters, which fit within 6, and then <, > and the apostrophe are encoded;
            // "abcdef" cut to 3 gives "abc".
            Assert.Equal("&lt;b&gt;&#39;x", PageValidate.InputText("  <b>'x  ", 6));
            Assert.Equal("abc", PageValidate.InputText("abcdef", 3));
        }

        [Fact]
        public void FillDwListWithAndWithoutBlank()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("id");
            dt.Columns.Add("name");
            dt.Rows.Add("k1", "一");
            dt.Rows.Add("k2", "二");
            DropDownList list = new DropDownList();
            // With the blank flag set, an empty-value item comes first, then one item per row,
            // with the id column as value and name as text. Refilling without the flag replaces
            // the items instead of appending, which leaves two.
            StaticOper.FillDwList(dt, list, true);
            Assert.Equal(new[] { "", "k1", "k2" }, new[] { list.Items[0].Value, list.Items[1].Value, list.Items[2].Value });
            list.Text = "k2";
            Assert.Equal("二", list.SelectedItem.Text);
            StaticOper.FillDwList(dt, list, false);
            Assert.Equal(2, list.Items.Count);
            Assert.Equal("一", list.Items[0].Text);
        }
    }
}
