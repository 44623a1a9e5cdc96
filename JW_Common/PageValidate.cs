/*
 * Trims a user string, cuts it to a maximum length and then HTML-encodes it.
 */
namespace JW_Common
{
    /// <summary>
    /// 页面输入验证
    /// </summary>
    public class PageValidate
    {
        /// <summary>
        /// 检查输入：去空格、截断到最大长度、编码 HTML 与单引号
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            text = (text ?? "").Trim();
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            // Encoding runs after truncation, so the result can exceed maxLength: with maxLength
            // 3, "a<b" becomes "a&lt;b", six characters.
            return text.Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }
    }
}
