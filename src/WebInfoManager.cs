using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Lanravia.MySystemData;

namespace Lanravia
{
    /// <summary>
    /// Site lookups of the back office, with cache keys prefixed by Command.
    /// </summary>
    public class WebInfoManager
    {
        public static string Command { get { return "WebInfo"; } }

        /// <summary>
        /// 缓存获取模型
        /// </summary>
        public static WebInfo GetModelbyCacheId(long id)
        {
            WebInfo model = (WebInfo)CacheHelper.Get(Command + "_" + id);
            if (model == null)
            {
                IList<WebInfo> list = GetAllList(1, li => li.ID == id);
                model = list.Count > 0 ? list[0] : null;
                if (model != null)
                {
                    CacheHelper.Set(Command + "_" + id, model);
                }
            }
            return model;
        }
        /// <summary>
        /// Whether the site can be shown: it exists and is available.
        /// </summary>
        public static bool Check404(WebInfo model)
        {
            return model != null && model.Status;
        }
        /// <summary>
        /// The site whose data this site reads: CopyWebInfoId when set, else the site itself.
        /// </summary>
        public static long GetRealDataWebId(long webId)
        {
            WebInfo model = GetModelbyCacheId(webId);
            return model != null && model.CopyWebInfoId > 0 ? model.CopyWebInfoId : webId;
        }
        /// <summary>
        /// The sites, id to title.
        /// </summary>
        public static Dictionary<string, string> GetWebInfoList()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            foreach (WebInfo one in GetAllList(0, null))
            {
                list.Add(one.ID + "", one.Title);
            }
            return list;
        }
        public static IList<WebInfo> GetAllList(int count, Expression<Func<WebInfo, bool>> linqWhere)
        {
            return MySystemDataServiceBase<WebInfo>.GetAllList(count, linqWhere, m => m.ID);
        }
    }
}
