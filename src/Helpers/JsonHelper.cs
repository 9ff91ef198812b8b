using Newtonsoft.Json;

namespace Lanravia
{
    /// <summary>
    /// JSON text of an object.
    /// </summary>
    public static class JsonHelper
    {
        public static string ToJsonString(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
