/*
 * Stores a string in a cookie as encrypted text under the shared default key and reads it back, so
 * callers handle only plain values; both methods need a current HTTP request.
 */
using System.Web;

namespace JW_Common
{
    /// <summary>
    /// 加密的 Cookie 读写
    /// </summary>
    public class CookieEncrypt
    {
        public static string GetEncryptedCookieValue(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                return null;
            }
            string value = EncryptString.Decrypt(cookie.Value, EncryptString.defaultKey);
            // An empty result means a failed decryption or an encrypted empty value, and both read
            // as absent.
            return value == "" ? null : value;
        }
        public static void SetEncryptedCookieValue(string name, string value)
        {
            HttpCookie cookie = new HttpCookie(name, EncryptString.Encrypt(value, EncryptString.defaultKey));
            // The cookie is sent for every path on the site, and with no expiry set it lasts only
            // for the browser session.
            cookie.Path = "/";
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
