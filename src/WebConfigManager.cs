using System.Configuration;

namespace Lanravia
{
    /// <summary>
    /// Reads the Web.config settings once and keeps them in the cache.
    /// </summary>
    public class WebConfigManager
    {
        public static WebConfigModel GetConfigByCache()
        {
            WebConfigModel model = (WebConfigModel)CacheHelper.Get("WebConfig_");
            if (model == null)
            {
                bool isDeBug;
                bool.TryParse(ConfigurationManager.AppSettings["isDeBug"], out isDeBug);
                model = new WebConfigModel { isDeBug = isDeBug };
                CacheHelper.Set("WebConfig_", model);
            }
            return model;
        }
    }
}
