using System.ComponentModel;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 表单信息日志类型
    /// </summary>
    public enum WebFormTypeLogType
    {
        /// <summary>
        /// 表单信息设置
        /// </summary>
        [Description("表单信息设置")]
        WebFormType = 1000,
    }
}
