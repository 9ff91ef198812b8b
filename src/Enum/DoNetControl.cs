using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 表单控件类型
    /// </summary>
    public enum DoNetControl
    {
        /// <summary>
        /// 文本框
        /// </summary>
        [Description("文本框")]
        Text = 0,
        /// <summary>
        /// 单选按钮
        /// </summary>
        [Description("单选按钮")]
        Radio = 1,
        /// <summary>
        /// 编辑器
        /// </summary>
        [Description("编辑器")]
        EditorValue = 2,
        /// <summary>
        /// 多行文本
        /// </summary>
        [Description("多行文本")]
        TextArea = 3,
        /// <summary>
        /// 文本显示
        /// </summary>
        [Description("文本显示")]
        Label = 4,
        /// <summary>
        /// 单张图片
        /// </summary>
        [Description("单张图片")]
        SingleImage = 5,
        /// <summary>
        /// 多张图片
        /// </summary>
        [Description("多张图片")]
        Photos = 6,
        /// <summary>
        /// 单个文件
        /// </summary>
        [Description("单个文件")]
        SingleFile = 7,
        /// <summary>
        /// 地图坐标
        /// </summary>
        [Description("地图坐标")]
        Map = 8,
        /// <summary>
        /// 下拉选择
        /// </summary>
        [Description("下拉选择")]
        select = 9,
        /// <summary>
        /// 输入框
        /// </summary>
        [Description("输入框")]
        input = 10,
        /// <summary>
        /// 复选框
        /// </summary>
        [Description("复选框")]
        checkbox = 11,
    }
}
