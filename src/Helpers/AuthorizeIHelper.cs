using System.Web;
using Lanravia.Models;

namespace Lanravia
{
    /// <summary>
    /// The signed-in principal of the current request.
    /// </summary>
    public static class AuthorizeIHelper
    {
        /// <summary>
        /// The principal signed in with a user model of type T, or null.
        /// </summary>
        public static AuthorizeIdentity<T> GetPrincipal<T>() where T : class
        {
            return HttpContext.Current == null ? null : HttpContext.Current.User as AuthorizeIdentity<T>;
        }
    }
}
