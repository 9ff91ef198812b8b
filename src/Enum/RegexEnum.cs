using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 正则校验类型
    /// </summary>
    public enum RegexEnum
    {
        /// <summary>
        /// 不校验
        /// </summary>
        [Description("不校验")]
        None = 0,
        /// <summary>
        /// 电子邮箱
        /// </summary>
        [Description("电子邮箱")]
        Email = 1,
        /// <summary>
        /// 手机号码
        /// </summary>
        [Description("手机号码")]
        Mobile = 2,
        /// <summary>
        /// 网址
        /// </summary>
        [Description("网址")]
        Url = 3,
        /// <summary>
        /// 纯数字
        /// </summary>
        [Description("纯数字")]
        Number = 4,
    }
}
