using System.ComponentModel;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 表单记录日志类型
    /// </summary>
    public enum WebFormLogLogType
    {
        /// <summary>
        /// 表单记录管理列表
        /// </summary>
        [Description("表单记录管理列表")]
        WebFormLogList = 1,
    }
}
