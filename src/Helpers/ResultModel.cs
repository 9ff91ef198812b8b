using Lanravia.Enum;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Lanravia
{
    /// <summary>
    /// The answer of every API and manager operation, returned as JSON.
    /// </summary>
    public class ResultModel
    {
        public ResultModel(string name) : this(name, 0, false) { }
        public ResultModel(string name, int code, bool success)
        {
            this.name = name;
            this.code = code;
            this.success = success;
        }
        public string name { get; set; }
        public bool success { get; set; }
        public int code { get; set; }
        public string showMessage { get; set; } = string.Empty;
        public object content { get; set; }
        /// <summary>
        /// The language the answer is given in.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LanguageType lang { get; set; }

        public ResultModel Set(bool success, int code, string showMessage, object content = null)
        {
            this.success = success;
            this.code = code;
            this.showMessage = showMessage;
            this.content = content;
            return this;
        }
        /// <summary>
        /// Starts afresh under another name.
        /// </summary>
        public ResultModel Set(string name)
        {
            this.name = name;
            return Set(false, 0, string.Empty);
        }
        public ResultModel Set(LanguageType lang)
        {
            this.lang = lang;
            return this;
        }
        /// <summary>
        /// Answers in the language posted as "lang" with the current request, if any.
        /// </summary>
        public ResultModel SetCurrentPostLang()
        {
            LanguageType posted;
            if (System.Enum.TryParse(PostHelper.GetString("lang", ""), true, out posted))
            {
                lang = posted;
            }
            return this;
        }
    }
}
