using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 站点复制类型
    /// </summary>
    public enum CopyWebType
    {
        /// <summary>
        /// 普通站点
        /// </summary>
        [Description("普通站点")]
        None = 0,
        /// <summary>
        /// 复制站点
        /// </summary>
        [Description("复制站点")]
        Copy = 1,
        /// <summary>
        /// 复制数据
        /// </summary>
        [Description("复制数据")]
        Data = 2,
        /// <summary>
        /// 复制数据及栏目
        /// </summary>
        [Description("复制数据及栏目")]
        Data_WebType = 3,
    }
}
