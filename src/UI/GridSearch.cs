using System.Collections.Generic;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// A search field of the grid, posted to the list API under its name.
    /// </summary>
    public class GridSearch
    {
        /// <param name="param">the options of a select: Dictionary of value, text; else ""</param>
        public GridSearch(DoNetControl control, bool isTrim, string name, string display, string defaultValue, long maxLength, object param, string cssClass)
        {
            Control = control;
            IsTrim = isTrim;
            Name = name;
            Display = display;
            DefaultValue = defaultValue ?? string.Empty;
            MaxLength = maxLength;
            ParamList = param as Dictionary<string, string>;
            CssClass = cssClass ?? string.Empty;
        }
        public DoNetControl Control { get; private set; }
        /// <summary>
        /// Whether spaces around the value are dropped before it is posted.
        /// </summary>
        public bool IsTrim { get; private set; }
        public string Name { get; private set; }
        public string Display { get; private set; }
        public string DefaultValue { get; private set; }
        /// <summary>
        /// The most characters the field takes; 0 or more than a field holds is no limit.
        /// </summary>
        public long MaxLength { get; private set; }
        public Dictionary<string, string> ParamList { get; private set; }
        public string CssClass { get; private set; }
    }
}
