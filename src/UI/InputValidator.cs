using System.Globalization;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// A range check: Fixedlength and length bound the text length, num the number.
    /// </summary>
    public class InputValidator
    {
        public InputValidator(FormValidType type, string min, string max, string error, bool isTrim = false, bool isSkipEmpty = false)
        {
            Type = type;
            Min = min ?? string.Empty;
            Max = max ?? string.Empty;
            Error = error ?? string.Empty;
            IsTrim = isTrim;
            IsSkipEmpty = isSkipEmpty;
        }
        public FormValidType Type { get; private set; }
        /// <summary>
        /// Bounds, both inclusive; empty is unbounded.
        /// </summary>
        public string Min { get; private set; }
        public string Max { get; private set; }
        public string Error { get; private set; }
        /// <summary>
        /// Whether spaces around the value are left out of the check.
        /// </summary>
        public bool IsTrim { get; private set; }
        /// <summary>
        /// Whether an empty value passes (the required check is the item's own).
        /// </summary>
        public bool IsSkipEmpty { get; private set; }

        /// <summary>
        /// The error text when the value is out of range, else null.
        /// </summary>
        public string Check(string value)
        {
            value = value ?? string.Empty;
            if (IsTrim)
                value = value.Trim();
            if (IsSkipEmpty && value.Length == 0)
                return null;
            decimal measure;
            if (Type == FormValidType.num)
            {
                if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out measure))
                    return Error;
            }
            else
            {
                measure = value.Length;
            }
            decimal bound;
            if (decimal.TryParse(Min, NumberStyles.Number, CultureInfo.InvariantCulture, out bound) && measure < bound)
                return Error;
            if (decimal.TryParse(Max, NumberStyles.Number, CultureInfo.InvariantCulture, out bound) && measure > bound)
                return Error;
            return null;
        }
    }
}
