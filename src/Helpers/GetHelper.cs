using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Values of the current request's query string.
    /// </summary>
    public static class GetHelper
    {
        /// <summary>
        /// The query value as a number, 0 when absent or not a number.
        /// </summary>
        public static long GetLong(string name)
        {
            long value;
            return HttpContext.Current != null && long.TryParse(HttpContext.Current.Request.QueryString[name], out value) ? value : 0;
        }
    }
}
