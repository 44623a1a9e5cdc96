using System.Configuration;

namespace JW_DBUtility
{
    /// <summary>
    /// 数据库连接字符串（配置文件 connectionStrings 中的 ConnectionString）
    /// </summary>
    public class WebConnection
    {
        public static string ConnectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
    }
}
