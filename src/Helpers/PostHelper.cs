using System.Collections.Generic;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Values posted as form fields with the current request.
    /// </summary>
    public static class PostHelper
    {
        public static string GetString(string name, string defaultValue)
        {
            string value = HttpContext.Current == null ? null : HttpContext.Current.Request.Form[name];
            return value ?? defaultValue;
        }
        public static int GetInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(name, null), out value) ? value : defaultValue;
        }
        public static long GetLong(string name, long defaultValue)
        {
            long value;
            return long.TryParse(GetString(name, null), out value) ? value : defaultValue;
        }
        /// <summary>
        /// The numbers of a posted list such as "1,2,3"; parts that are not numbers are left out.
        /// </summary>
        public static List<long> GetLongList(string name, char separator)
        {
            List<long> list = new List<long>();
            foreach (string part in GetString(name, "").Split(separator))
            {
                long value;
                if (long.TryParse(part.Trim(), out value))
                {
                    list.Add(value);
                }
            }
            return list;
        }
    }
}
