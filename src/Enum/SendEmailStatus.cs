using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 发送邮件状态
    /// </summary>
    public enum SendEmailStatus
    {
        /// <summary>
        /// 未发送
        /// </summary>
        [Description("未发送")]
        未发送 = 0,
        /// <summary>
        /// 发送失败
        /// </summary>
        [Description("发送失败")]
        发送失败 = 1,
        /// <summary>
        /// 发送成功
        /// </summary>
        [Description("发送成功")]
        发送成功 = 2,
    }
}
