using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 表格按钮类型
    /// </summary>
    public enum GridButtonType
    {
        /// <summary>
        /// 打开页面
        /// </summary>
        [Description("打开页面")]
        ToPageForm = 0,
        /// <summary>
        /// 提交选中项
        /// </summary>
        [Description("提交选中项")]
        ToAjax = 1,
        /// <summary>
        /// 链接
        /// </summary>
        [Description("链接")]
        Link = 2,
        /// <summary>
        /// 提交选中项ID
        /// </summary>
        [Description("提交选中项ID")]
        LinkSid = 3,
    }
}
