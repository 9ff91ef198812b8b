using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 表格行按钮类型
    /// </summary>
    public enum GridColumnButtonType
    {
        /// <summary>
        /// 打开页面
        /// </summary>
        [Description("打开页面")]
        ToPageForm = 0,
        /// <summary>
        /// 链接
        /// </summary>
        [Description("链接")]
        Link = 1,
    }
}
