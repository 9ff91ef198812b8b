using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 站点语言
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// 简体中文
        /// </summary>
        [Description("简体中文")]
        zh_cn = 0,
        /// <summary>
        /// English
        /// </summary>
        [Description("English")]
        en = 1,
    }
}
