/*
 * Looks up a site's back-office menu by its check key and caches each menu found under a key that
 * starts with Command, so RemoveCache can drop every cached lookup at once by that prefix. A
 * lookup that finds nothing is not cached, so the next call for the same site and key queries the
 * database again.
 */
using System.Collections.Generic;
using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.BLL
{
    /// <summary>
    /// Back-office menu lookups, with cache keys prefixed by Command.
    /// </summary>
    public class PermissionsMenuManager
    {
        public static string Command { get { return "PermissionsMenu"; } }

        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");
        }
        /// <summary>
        /// The site's menu of a check key, or null.
        /// </summary>
        public static PermissionsMenu GetModelbyCheckKey(long webId, string checkKey)
        {
            // The key holds both the site and the check key, e.g. site 3 and key "news" give
            // "PermissionsMenu_GetModelbyCheckKey_3_news".
            string key = Command + "_GetModelbyCheckKey_" + webId + "_" + checkKey;
            PermissionsMenu model = (PermissionsMenu)CacheHelper.Get(key);
            if (model == null)
            {
                // The filter uses both the site id and the check key, so a key that exists only on
                // another site yields null here.
                IList<PermissionsMenu> list = MySystemDataServiceBase<PermissionsMenu>.GetAllList(1, li => li.WebInfoId == webId && li.CheckKey == checkKey, m => m.ID);
                model = list.Count > 0 ? list[0] : null;
                if (model != null)
                {
                    CacheHelper.Set(key, model);
                }
            }
            return model;
        }
    }
}
