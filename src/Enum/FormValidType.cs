using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 表单校验类型
    /// </summary>
    public enum FormValidType
    {
        /// <summary>
        /// 固定长度
        /// </summary>
        [Description("固定长度")]
        Fixedlength = 0,
        /// <summary>
        /// 长度范围
        /// </summary>
        [Description("长度范围")]
        length = 1,
        /// <summary>
        /// 数字范围
        /// </summary>
        [Description("数字范围")]
        num = 2,
    }
}
