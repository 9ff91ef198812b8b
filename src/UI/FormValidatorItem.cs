/*
 * Holds one form field's settings and checks a posted value against them. The settings are built
 * by a chain of setters, and each setter returns the same instance. Creat sets the title, the
 * bound name and the control. The text setters turn null into empty text, so later reads need no
 * null checks. Check runs the required test first, then the InputValidator, and then the
 * RegexValidator.
 */
using System.Collections.Generic;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// One item of a form: the property it binds to by name, its control, texts and checks.
    /// </summary>
    public class FormValidatorItem
    {
        public string Title { get; private set; } = string.Empty;
        public string Name { get; private set; } = string.Empty;
        public DoNetControl Control { get; private set; }
        public string DefaultValue { get; private set; } = string.Empty;
        /// <summary>
        /// The hint; for Radio the choices, "yes|no".
        /// </summary>
        public string OnShow { get; private set; } = string.Empty;
        public string FocusShow { get; private set; } = string.Empty;
        /// <summary>
        /// The message of an empty value; not empty makes the item required.
        /// </summary>
        public string EmptyShow { get; private set; } = string.Empty;
        public string ExtraShow { get; private set; } = string.Empty;
        public string Param { get; private set; } = string.Empty;
        /// <summary>
        /// The options of a select: value, text.
        /// </summary>
        public Dictionary<string, string> ParamList { get; private set; }
        public bool Disable { get; private set; }
        public bool ReadOnly { get; private set; }
        public InputValidator InputValidator { get; private set; }
        public RegexValidator RegexValidator { get; private set; }
        /// <summary>
        /// Required is derived, not stored: a non-empty EmptyShow passed to SetOnShow is what makes
        /// the item required.
        /// </summary>
        public bool IsRequired { get { return !string.IsNullOrEmpty(EmptyShow); } }

        /// <summary>
        /// Unlike the other text setters, Creat keeps a null title or name as null instead of
        /// turning it into empty text.
        /// </summary>
        public FormValidatorItem Creat(string title, string name, DoNetControl control)
        {
            Title = title;
            Name = name;
            Control = control;
            return this;
        }
        public FormValidatorItem SetDefaultValue(string defaultValue)
        {
            DefaultValue = defaultValue ?? string.Empty;
            return this;
        }
        public FormValidatorItem SetOnShow(string onShow, string focusShow, string emptyShow, string extraShow)
        {
            OnShow = onShow ?? string.Empty;
            FocusShow = focusShow ?? string.Empty;
            EmptyShow = emptyShow ?? string.Empty;
            ExtraShow = extraShow ?? string.Empty;
            return this;
        }
        public FormValidatorItem SetParam(string param)
        {
            Param = param ?? string.Empty;
            return this;
        }
        /// <summary>
        /// The dictionary is stored as given, null included; the select control in SystemUIHelper
        /// reads a null list as having no options.
        /// </summary>
        public FormValidatorItem SetParam(Dictionary<string, string> paramList)
        {
            ParamList = paramList;
            return this;
        }
        public FormValidatorItem SetDisable(bool disable)
        {
            Disable = disable;
            return this;
        }
        public FormValidatorItem SetReadOnly(bool readOnly)
        {
            ReadOnly = readOnly;
            return this;
        }
        public FormValidatorItem SetInputValidator(InputValidator validator)
        {
            InputValidator = validator;
            return this;
        }
        public FormValidatorItem SetRegexValidator(RegexValidator validator)
        {
            RegexValidator = validator;
            return this;
        }
        /// <summary>
        /// The message of the first check the value fails, or null.
        /// </summary>
        public string Check(string value)
        {
            // A value of only spaces counts as empty here. For example, "  " on an item whose
            // EmptyShow is "Required" returns "Required" before any validator runs.
            if (IsRequired && string.IsNullOrWhiteSpace(value))
                return EmptyShow;
            string error = InputValidator == null ? null : InputValidator.Check(value);
            // The patterns are tried only when the range check passed and the value is not empty,
            // so an optional item left blank passes them.
            if (error == null && RegexValidator != null && !string.IsNullOrEmpty(value))
                error = RegexValidator.Check(value);
            return error;
        }
    }
}
