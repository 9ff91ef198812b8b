using System;

namespace Lanravia.Models
{
    /// <summary>
    /// One audit line of the back office: who did what, when and from where.
    /// </summary>
    [Serializable]
    public class PermissionsLog : IModels
    {
        public long ID { get; set; }
        /// <summary>
        /// Full name of the log type enum, e.g. Lanravia.PermissionsLogType.WebFormTypeLogType.
        /// </summary>
        public string LogType { get; set; } = string.Empty;
        public int LogValue { get; set; }
        public long AdminId { get; set; }
        public string UserName { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// The data of the operation as JSON.
        /// </summary>
        public string Data { get; set; } = string.Empty;
        public DateTime AddTime { get; set; }
        public string AddIp { get; set; } = string.Empty;
    }
}
