/*
 * Entity model of one visitor's form entry. The numbered text, long, decimal and bool properties
 * are slots that a form's fields fill by name, for example through GetPostValue, which converts
 * each posted string to the slot's type and skips values it cannot convert. Defaults keep every
 * text non-null and start SendEmailStatus at 未发送.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Lanravia.Enum;

namespace Lanravia.Models
{
    /// <summary>
    /// An entry a visitor submitted to a web form; the form's fields bind to these columns by name.
    /// </summary>
    [Serializable]
    public class WebFormLog : IModels
    {
        public long ID { get; set; }
        public long WebFormTypeId { get; set; }
        public string title { get; set; } = string.Empty;
        public string comment { get; set; } = string.Empty;
        /// <summary>
        /// Stamped from the system clock when the object is built, not when it is saved. A row
        /// loaded from the database has the stored time set over it.
        /// </summary>
        public DateTime addTime { get; set; } = Lanravia.TimeHelper.Now;
        public string addIp { get; set; } = string.Empty;
        public string yzCode { get; set; } = string.Empty;
        public string text1 { get; set; } = string.Empty;
        public string text2 { get; set; } = string.Empty;
        public string text3 { get; set; } = string.Empty;
        public string text4 { get; set; } = string.Empty;
        public string text5 { get; set; } = string.Empty;
        public string text6 { get; set; } = string.Empty;
        public string text7 { get; set; } = string.Empty;
        public string text8 { get; set; } = string.Empty;
        public string text9 { get; set; } = string.Empty;
        public string text10 { get; set; } = string.Empty;
        public string longtext1 { get; set; } = string.Empty;
        public string longtext2 { get; set; } = string.Empty;
        /// <summary>
        /// Through GetPostValue, a posted "true", "1" or "on" (any case) gives true, any other
        /// posted text gives false, and an absent field leaves the default false.
        /// </summary>
        public bool bool1 { get; set; }
        public bool bool2 { get; set; }
        public long long1 { get; set; }
        public long long2 { get; set; }
        public long long3 { get; set; }
        public long long4 { get; set; }
        public long long5 { get; set; }
        public decimal decimal1 { get; set; }
        public decimal decimal2 { get; set; }
        public decimal decimal3 { get; set; }
        public decimal decimal4 { get; set; }
        public decimal decimal5 { get; set; }
        public bool IsView { get; set; }
        public SendEmailStatus SendEmailStatus { get; set; } = SendEmailStatus.未发送;
        public string EmailMsg { get; set; } = string.Empty;
        /// <summary>
        /// The language the visitor's answer is given in; not a column.
        /// </summary>
        [NotMapped]
        public LanguageType lang { get; set; }
        /// <summary>
        /// Lazy loading and proxies are off in the context, so this stays null unless a query fills
        /// it explicitly.
        /// </summary>
        public virtual WebFormType WebFormType { get; set; }
    }
}
