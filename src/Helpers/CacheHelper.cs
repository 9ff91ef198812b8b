using System.Collections.Concurrent;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// In-process cache keyed by string; entries live until removed by prefix.
    /// </summary>
    public static class CacheHelper
    {
        private static readonly ConcurrentDictionary<string, object> Items = new ConcurrentDictionary<string, object>();

        public static object Get(string key)
        {
            object value;
            return Items.TryGetValue(key, out value) ? value : null;
        }
        public static void Set(string key, object value)
        {
            Items[key] = value;
        }
        /// <summary>
        /// Removes every entry whose key starts with the prefix.
        /// </summary>
        public static void RemoveStart(string prefix)
        {
            object removed;
            foreach (string key in Items.Keys.Where(k => k.StartsWith(prefix)).ToList())
            {
                Items.TryRemove(key, out removed);
            }
        }
    }
}
