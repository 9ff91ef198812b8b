using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace Lanravia
{
    /// <summary>
    /// Script and style tags of the back-office pages' head.
    /// </summary>
    public static class ScriptHelper
    {
        private static readonly JsonSerializerSettings ScriptJson = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml };

        /// <summary>
        /// A script that records the back-office main address, where Alert's 'back' goes when
        /// there is no history.
        /// </summary>
        public static string GetInIframeScript(string url)
        {
            return "<script>window.lrMainUrl = " + JsonConvert.SerializeObject(url ?? string.Empty, ScriptJson) + ";</script>" + Environment.NewLine;
        }

        /// <summary>
        /// One tag a path, each on its own line: a stylesheet link for ".css", else a script.
        /// </summary>
        public static string GetScriptPath(List<string> paths)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string path in paths ?? new List<string>())
            {
                string src = HttpUtility.HtmlAttributeEncode(path);
                if (path.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
                    sb.Append("<link rel=\"stylesheet\" href=\"" + src + "\" />");
                else
                    sb.Append("<script src=\"" + src + "\"></script>");
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A script that runs the code once the document is ready.
        /// </summary>
        public static string GetJqueryScript(string code)
        {
            return "<script>$(function(){ " + code + " });</script>";
        }
    }
}
