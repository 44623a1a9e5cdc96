/*
 * Emits alert or raw script blocks into an ASP.NET page; Show and LoadShow register under the same
 * type and key, so only the first message registered during a request is shown.
 */
using System.Web;
using System.Web.UI;

namespace JW_Common
{
    /// <summary>
    /// 页面消息提示
    /// </summary>
    public class MessageBox
    {
        /// <summary>
        /// 显示消息提示对话框
        /// </summary>
        public static void Show(Page page, string msg)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "<script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');</script>");
        }
        /// <summary>
        /// 直接向响应输出脚本
        /// </summary>
        public static void ResponseScript(Page page, string js)
        {
            // Unlike Show, the text goes out as given and at once, before the page's own markup is
            // rendered.
            page.Response.Write("<script>" + js + "</script>");
        }
        /// <summary>
        /// 页面加载完成后显示消息提示对话框
        /// </summary>
        public static void LoadShow(Page page, string msg)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "<script>window.onload=function(){alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');};</script>");
        }
    }
}
