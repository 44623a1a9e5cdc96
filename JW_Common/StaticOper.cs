/*
 * Helpers for web pages. They load a two-column DataTable into a ListControl or into HTML option
 * markup, turn an application-relative URL into an absolute path, and check whether a file is an
 * image, either by its extension or by decoding it. The methods share no state.
 */
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace JW_Common
{
    /// <summary>
    /// 公共操作
    /// </summary>
    public class StaticOper
    {
        /// <summary>
        /// 填充列表控件：值为第一列，文本为第二列
        /// </summary>
        public static void FillDwList(DataTable dt, ListControl list, bool addBlank)
        {
            // Clearing first makes repeated calls replace the items rather than append to them.
            // With addBlank set, the empty entry sits at index 0, before the rows.
            list.Items.Clear();
            if (addBlank)
            {
                list.Items.Add(new ListItem("", ""));
            }
            foreach (DataRow row in dt.Rows)
            {
                list.Items.Add(new ListItem(row[1].ToString(), row[0].ToString()));
            }
        }
        /// <summary>
        /// 生成下拉框的 option 列表
        /// </summary>
        public static void FillSBDWList(DataTable dt, StringBuilder sb, bool addBlank)
        {
            if (addBlank)
            {
                sb.Append("<option value=''></option>");
            }
            foreach (DataRow row in dt.Rows)
            {
                sb.AppendFormat("<option value='{0}'>{1}</option>", HttpUtility.HtmlAttributeEncode(row[0].ToString()), HttpUtility.HtmlEncode(row[1].ToString()));
            }
        }
        public static string ResolveUrl(string url)
        {
            return VirtualPathUtility.ToAbsolute(url);
        }
        /// <summary>
        /// 文件名是否为图片扩展名
        /// </summary>
        public static bool IsImageExtension(string fileName)
        {
            // ToLower lets ".JPG" match. A name without an extension matches none of the five
            // entries.
            return System.Array.IndexOf(new string[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, System.IO.Path.GetExtension(fileName).ToLower()) >= 0;
        }
        /// <summary>
        /// 文件是否为有效图片
        /// </summary>
        public static bool IsImage(string physicalPath)
        {
            try
            {
                // FromFile throws for a missing or undecodable file, and the catch turns that into
                // false. The using disposes the image at once, so the file handle is released.
                using (System.Drawing.Image.FromFile(physicalPath))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
