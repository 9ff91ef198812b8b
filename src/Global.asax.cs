using System;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Lanravia.MySystemData;
using Newtonsoft.Json.Serialization;

namespace Lanravia
{
    /// <summary>
    /// The start of the site: routes of the back-office pages and APIs and of the public API, and
    /// the database, created from ~/App_Data/schema.sql when it is missing.
    /// </summary>
    public class Global : HttpApplication
    {
        protected void Application_Start()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", HostingEnvironment.MapPath("~/App_Data"));
            GlobalConfiguration.Configure(config =>
            {
                config.MapHttpAttributeRoutes();
                config.Routes.MapHttpRoute("ManagerApi", "api/manager/{webId}/{controller}/{action}/{webInfoChannelTypeId}",
                    new { webInfoChannelTypeId = RouteParameter.Optional });
                config.Formatters.Remove(config.Formatters.XmlFormatter);
                // The entities are [Serializable] for the cache; JSON binds their properties.
                config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true };
            });
            RouteTable.Routes.MapRoute("Manager", "manager/{webId}/{controller}/{action}/{webInfoChannelTypeId}",
                new { webInfoChannelTypeId = UrlParameter.Optional });
            MySystemDataContext.CreateDatabase(HostingEnvironment.MapPath("~/App_Data/schema.sql"));
        }
    }
}
