// STAND-IN: the back-office sign-in belongs to the wider site system and is not rebuilt here.
// This module signs an administrator configured in Web.config's appSettings in for each request
// under /manager/ and /api/manager/: the one the "StandInAdmin" cookie names, else
// StandInAdmin.Default. The permission check itself (AdminHelper.CheckMenus) is the module's own.
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using Lanravia.Models;

namespace Lanravia.Stubs
{
    /// <summary>
    /// Stand-in of the back-office sign-in (see the top of this file).
    /// </summary>
    public class StandInAdminSignIn : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) => SignIn(((HttpApplication)sender).Context);
        }
        public void Dispose()
        {
        }
        private static void SignIn(HttpContext context)
        {
            string path = context.Request.Path.ToLowerInvariant();
            if (!path.StartsWith("/manager/") && !path.StartsWith("/api/manager/"))
                return;
            HttpCookie cookie = context.Request.Cookies["StandInAdmin"];
            string userName = cookie != null ? cookie.Value : ConfigurationManager.AppSettings["StandInAdmin.Default"];
            string[] parts = (ConfigurationManager.AppSettings["StandInAdmin." + userName] ?? "").Split('|');
            if (parts.Length < 3)
                return;
            PermissionsAdmin admin = new PermissionsAdmin
            {
                ID = long.Parse(parts[0]),
                UserName = userName,
                Name = parts[1],
                CheckKeys = parts[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()).ToList()
            };
            context.User = new AuthorizeIdentity<PermissionsAdmin>(admin, userName);
        }
    }
}
