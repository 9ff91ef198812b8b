using System;
using System.Linq;
using Lanravia.Models;

namespace Lanravia
{
    /// <summary>
    /// Permission checks of back-office administrators.
    /// </summary>
    public static class AdminHelper
    {
        /// <summary>
        /// Succeeds when the admin holds the check key (case-insensitive) or "*".
        /// </summary>
        public static ResultModel CheckMenus(PermissionsAdmin admin, string checkKey)
        {
            ResultModel result = new ResultModel("CheckMenus");
            if (admin != null && admin.CheckKeys.Any(k => k == "*" || string.Equals(k, checkKey, StringComparison.OrdinalIgnoreCase)))
            {
                return result.Set(true, 0, string.Empty);
            }
            return result.Set(false, 403, "没有该操作权限！");
        }
    }
}
