using System.ComponentModel;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 表单参数日志类型
    /// </summary>
    public enum WebFormParamLogType
    {
        /// <summary>
        /// 表单参数设置
        /// </summary>
        [Description("表单参数设置")]
        WebFormParam = 1000,
    }
}
