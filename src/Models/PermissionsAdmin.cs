using System;
using System.Collections.Generic;

namespace Lanravia.Models
{
    /// <summary>
    /// A signed-in back-office administrator and the permission keys it holds ("*" holds all).
    /// </summary>
    [Serializable]
    public class PermissionsAdmin
    {
        public long ID { get; set; }
        public string UserName { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public List<string> CheckKeys { get; set; } = new List<string>();
    }
}
