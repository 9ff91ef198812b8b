using System;
using Lanravia.DAL;
using Lanravia.Models;

namespace Lanravia.BLL
{
    /// <summary>
    /// Writes the back-office audit log.
    /// </summary>
    public class PermissionsLogManager
    {
        /// <summary>
        /// Writes one line: the log type and value, who, the title and the data as JSON.
        /// </summary>
        public static bool Insert(System.Enum logType, long adminId, string userName, string name, string title, object data = null)
        {
            return PermissionsLogServices.Insert(new PermissionsLog
            {
                LogType = logType.GetType().FullName,
                LogValue = Convert.ToInt32(logType),
                AdminId = adminId,
                UserName = userName ?? string.Empty,
                Name = name ?? string.Empty,
                Title = title ?? string.Empty,
                Data = data == null ? string.Empty : JsonHelper.ToJsonString(data),
                AddTime = TimeHelper.Now,
                AddIp = IPUrlHelper.GetIP()
            }) > 0;
        }
    }
}
