using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// Checks a value against the patterns of the chosen regular checks.
    /// </summary>
    public class RegexValidator
    {
        /// <summary>
        /// The pattern of each regular check.
        /// </summary>
        public static readonly Dictionary<RegexEnum, string> Patterns = new Dictionary<RegexEnum, string>
        {
            { RegexEnum.Email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$" },
            { RegexEnum.Mobile, @"^1\d{10}$" },
            { RegexEnum.Url, @"^https?://[^\s/$.?#].[^\s]*$" },
            { RegexEnum.Number, @"^\d+$" },
        };

        public RegexValidator(RegexEnum[] regexList, string error)
        {
            RegexList = regexList ?? new RegexEnum[0];
            Error = error ?? string.Empty;
        }
        public RegexEnum[] RegexList { get; private set; }
        public string Error { get; private set; }

        /// <summary>
        /// The error text when the value fails one of the patterns, else null.
        /// </summary>
        public string Check(string value)
        {
            foreach (RegexEnum regex in RegexList)
            {
                string pattern;
                if (Patterns.TryGetValue(regex, out pattern) && !Regex.IsMatch(value ?? string.Empty, pattern))
                    return Error;
            }
            return null;
        }
    }
}
