using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lanravia
{
    /// <summary>
    /// A web form definition of one site; serializable so it can be held in the cache.
    /// </summary>
    [Serializable]
    public class WebFormType : IModels
    {
        public long ID { get; set; }
        public long WebInfoId { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
        public bool Status { get; set; }
        public string Success { get; set; } = string.Empty;
        public string Fail { get; set; } = string.Empty;
        public bool IsSendEmail { get; set; }
        /// <summary>
        /// Notification addresses, one a line.
        /// </summary>
        public string Email { get; set; } = string.Empty;
        public DateTime AddTime { get; set; } = Lanravia.TimeHelper.Now;
        public string AddIp { get; set; } = string.Empty;
        public DateTime LastTime { get; set; } = Lanravia.TimeHelper.Now;
        public string LastIp { get; set; } = string.Empty;
        /// <summary>
        /// Read from the add form only: whether the default fields and permission menus are created.
        /// </summary>
        [NotMapped]
        public bool IsAppend { get; set; }
        public virtual WebInfo WebInfo { get; set; }
    }
}
