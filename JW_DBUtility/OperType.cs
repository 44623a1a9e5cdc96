using System.Web;
using System.Xml.Serialization;

namespace JW_DBUtility
{
    /// <summary>
    /// 比较符
    /// </summary>
    public enum OperType
    {
        /// <summary>
        /// 等于
        /// </summary>
        Equals = 1,
        /// <summary>
        /// 不等于
        /// </summary>
        NotEquals,
        /// <summary>
        /// 包含
        /// </summary>
        Contains,
        /// <summary>
        /// 大于
        /// </summary>
        GreaterThan,
        /// <summary>
        /// 小于
        /// </summary>
        LessThan,
        /// <summary>
        /// 不包含
        /// </summary>
        NotContains,
        /// <summary>
        /// 以什么开始
        /// </summary>
        StartContains,
        /// <summary>
        /// 以什么结束
        /// </summary>
        EndContains,
        /// <summary>
        /// 不以什么开头
        /// </summary>
        NotStartContains,
        /// <summary>
        /// 不以什么结尾
        /// </summary>
        NotEndContains,
        /// <summary>
        /// 是否为空
        /// </summary>
        isNull,
        /// <summary>
        /// 是否不是空
        /// </summary>
        isNotNull,
        /// <summary>
        /// 大于等于
        /// </summary>
        GreaterThanAndEquals,
        /// <summary>
        /// 小于等于
        /// </summary>
        LessThanAndEquals
    }
}
