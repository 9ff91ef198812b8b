/*
 * Runs before each MVC page action it marks. Without a signed-in admin the answer is 401. With
 * one, the permission key goes through AdminHelper.CheckMenus only when IsCheckMenu is set, so a
 * page built with false needs just a login. A failed answer ends the request with its code as the
 * status and its showMessage as plain text.
 */
using System.Web.Mvc;

namespace Lanravia.Models
{
    /// <summary>
    /// Guards a back-office page: a signed-in admin is needed and, when the menu check applies,
    /// the permission key (with "_" and the route's webInfoChannelTypeId when asked).
    /// </summary>
    public class PageAdminValidate : ActionFilterAttribute
    {
        public PageAdminValidate(string checkKey, bool isCheckMenu, bool isChannelKey)
        {
            CheckKey = checkKey;
            IsCheckMenu = isCheckMenu;
            IsChannelKey = isChannelKey;
        }
        public string CheckKey { get; private set; }
        public bool IsCheckMenu { get; private set; }
        public bool IsChannelKey { get; private set; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            ResultModel result = principal == null || principal.UserModel == null
                ? new ResultModel(CheckKey).Set(false, 401, "请先登录！")
                : IsCheckMenu ? AdminHelper.CheckMenus(principal.UserModel, CheckKey + (IsChannelKey ? "_" + filterContext.RouteData.Values["webInfoChannelTypeId"] : "")) : null;
            if (result != null && !result.success)
            {
                filterContext.HttpContext.Response.StatusCode = result.code;
                filterContext.Result = new ContentResult { Content = result.showMessage, ContentType = "text/plain" };
            }
        }
    }
}
