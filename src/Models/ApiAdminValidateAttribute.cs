/*
 * Runs before each API action it marks. When no admin is signed in, it builds a failed ResultModel
 * with code 401. Otherwise it takes AdminHelper.CheckMenus's answer for the key. When that answer
 * is a failure, it replaces the action's response with the answer, used as both status and JSON
 * body.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Lanravia.Models
{
    /// <summary>
    /// Guards a back-office API: a signed-in admin holding the permission key (with "_" and the
    /// route's webInfoChannelTypeId when asked) is needed.
    /// </summary>
    public class ApiAdminValidateAttribute : ActionFilterAttribute
    {
        public ApiAdminValidateAttribute(string checkKey, bool isChannelKey)
        {
            CheckKey = checkKey;
            IsChannelKey = isChannelKey;
        }
        public string CheckKey { get; private set; }
        public bool IsChannelKey { get; private set; }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // With IsChannelKey, CheckKey "news" and route value 3 give the key "news_3"; a
            // missing route value gives "news_".
            ResultModel result = principal == null || principal.UserModel == null
                ? new ResultModel(CheckKey).Set(false, 401, "请先登录！")
                : AdminHelper.CheckMenus(principal.UserModel, CheckKey + (IsChannelKey ? "_" + actionContext.ControllerContext.RouteData.Values["webInfoChannelTypeId"] : ""));
            if (!result.success)
            {
                // Setting Response stops the action from running, and result.code becomes the HTTP
                // status.
                actionContext.Response = actionContext.Request.CreateResponse((HttpStatusCode)result.code, result);
            }
        }
    }
}
