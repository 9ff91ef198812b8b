using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;

namespace Lanravia.BLL
{
    /// <summary>
    /// The Razor views the site holds.
    /// </summary>
    public class RazorCshtmlManager
    {
        /// <summary>
        /// The views under ~/Views: virtual path to file name.
        /// </summary>
        public static Dictionary<string, string> GetDictionaryTo()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            string root = HostingEnvironment.MapPath("~/Views");
            if (root != null && Directory.Exists(root))
            {
                foreach (string file in Directory.GetFiles(root, "*.cshtml", SearchOption.AllDirectories))
                {
                    list.Add("~/Views" + file.Substring(root.Length).Replace('\\', '/'), Path.GetFileName(file));
                }
            }
            return list;
        }
    }
}
