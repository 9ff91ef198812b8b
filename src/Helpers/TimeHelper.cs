using System;

namespace Lanravia
{
    /// <summary>
    /// The system's clock and its display format.
    /// </summary>
    public static class TimeHelper
    {
        public static DateTime Now { get { return DateTime.Now; } }
        public static string FormatTime(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
