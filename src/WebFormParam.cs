/*
 * Describes one field of a web form type: its key, label, control kind, display hint, required and
 * disabled flags, and length and pattern checks. WebFormTypeManager turns lists of these into add
 * and read-only form validators, and seeds two of them when a new form type is created with
 * IsAppend set.
 */
using System;

namespace Lanravia
{
    [Serializable]
    public class WebFormParam : IModels
    {
        public long ID { get; set; }
        public long WebFormTypeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public Lanravia.Enum.DoNetControl DoNetControl { get; set; } = Lanravia.Enum.DoNetControl.Text;
        public long Pid { get; set; }
        public string Param { get; set; } = string.Empty;
        public string OnShow { get; set; } = string.Empty;
        public bool IsDisabled { get; set; }
        public bool IsRequired { get; set; }
        public Lanravia.Enum.FormValidType FormValidType { get; set; } = Lanravia.Enum.FormValidType.Fixedlength;
        /// <summary>
        /// Stored as text; a new instance always has both bounds non-blank, so the add validator
        /// always attaches a length check.
        /// </summary>
        public string MinLength { get; set; } = long.MinValue.ToString();
        public string MaxLength { get; set; } = long.MaxValue.ToString();
        public string LengthError { get; set; } = string.Empty;
        public Lanravia.Enum.RegexEnum ValidList { get; set; } = Lanravia.Enum.RegexEnum.None;
        public string ValidError { get; set; } = string.Empty;
        /// <summary>
        /// Evaluated when the object is constructed.
        /// </summary>
        public DateTime AddTime { get; set; } = Lanravia.TimeHelper.Now;
        public string AddIp { get; set; } = string.Empty;
        public bool IsListShow { get; set; } = false;
        public virtual WebFormType WebFormType { get; set; }
    }
}
