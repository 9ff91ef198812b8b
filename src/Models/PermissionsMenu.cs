/*
 * Entity model of one back-office menu row. Its text properties start as empty strings rather than
 * null. Being IModels lets CopyToModel copy all its properties onto another menu.
 */
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// A back-office menu of a site and the permission key that guards it.
    /// </summary>
    [Serializable]
    public class PermissionsMenu : IModels
    {
        public long ID { get; set; }
        public long ParentId { get; set; }
        public long LeftId { get; set; }
        public long RightId { get; set; }
        public string Title { get; set; } = string.Empty;
        public string IconCode { get; set; } = string.Empty;
        /// <summary>
        /// Page address under /manager/{webId}/.
        /// </summary>
        public string Url { get; set; } = string.Empty;
        public string CheckKey { get; set; } = string.Empty;
        public bool IsOpenNew { get; set; }
        public int Leveled { get; set; }
        public long PId { get; set; }
        public long Count { get; set; }
        public bool Status { get; set; }
        public bool IsDisplay { get; set; }
        public bool IsVerify { get; set; }
        /// <summary>
        /// AddTime and LastTime have no initializer, so a new menu holds DateTime.MinValue in both
        /// until they are set.
        /// </summary>
        public DateTime AddTime { get; set; }
        public string AddIp { get; set; } = string.Empty;
        public DateTime LastTime { get; set; }
        public string LastIp { get; set; } = string.Empty;
        /// <summary>
        /// Ties the menu to the site it belongs to.
        /// </summary>
        public long WebInfoId { get; set; }
        public string PermissionsList { get; set; } = string.Empty;
    }
}
