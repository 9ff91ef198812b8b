using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Address of the client of the current request.
    /// </summary>
    public static class IPUrlHelper
    {
        /// <summary>
        /// The client IP, or "" outside a request.
        /// </summary>
        public static string GetIP()
        {
            return HttpContext.Current == null ? string.Empty : (HttpContext.Current.Request.UserHostAddress ?? string.Empty);
        }
    }
}
