using System;
using System.Collections.Generic;
using System.Reflection;
using Lanravia.Enum;

namespace Lanravia
{
    public static partial class UIContextBase
    {
        /// <summary>
        /// A form: its items with their checks, and the API it posts to.
        /// </summary>
        public class FormValidator
        {
            public FormValidator(string title, string name)
            {
                Title = title;
                Name = name;
            }
            public string Title { get; private set; }
            public string Name { get; private set; }
            public string Group { get; private set; } = string.Empty;
            /// <summary>
            /// The items in the order they were added.
            /// </summary>
            public List<FormValidatorItem> formValidatorArray = new List<FormValidatorItem>();
            public string PostController { get; private set; } = string.Empty;
            public string PostAction { get; private set; } = string.Empty;
            /// <summary>
            /// Where the page goes after a successful post; empty goes back.
            /// </summary>
            public string SuccessUrl { get; private set; } = string.Empty;
            public string FailUrl { get; private set; } = string.Empty;
            /// <summary>
            /// Asked before posting when not empty.
            /// </summary>
            public string ConfirmText { get; private set; } = string.Empty;
            /// <summary>
            /// Whether the form is emptied after a successful post.
            /// </summary>
            public bool IsReset { get; private set; }
            public string CssClass { get; private set; } = string.Empty;
            public LanguageType Language { get; private set; }
            /// <summary>
            /// Translations of the form texts, one "text=translation" a line.
            /// </summary>
            public string Translate { get; private set; } = string.Empty;

            public FormValidator SetGroup(string group)
            {
                Group = group;
                return this;
            }
            public FormValidator AddFormValidatorItem(Action<FormValidatorItem> create)
            {
                FormValidatorItem item = new FormValidatorItem();
                create(item);
                formValidatorArray.Add(item);
                return this;
            }
            public FormValidatorItem[] GetFormValidatorItemArray()
            {
                return formValidatorArray.ToArray();
            }
            public FormValidator SetPostFormValidator(string controller, string action, string successUrl, string failUrl, string confirmText, bool isReset, string cssClass)
            {
                PostController = controller;
                PostAction = action;
                SuccessUrl = successUrl ?? string.Empty;
                FailUrl = failUrl ?? string.Empty;
                ConfirmText = confirmText ?? string.Empty;
                IsReset = isReset;
                CssClass = cssClass ?? string.Empty;
                return this;
            }
            public FormValidator SetLanguage(LanguageType language, string translate)
            {
                Language = language;
                Translate = translate ?? string.Empty;
                return this;
            }
            /// <summary>
            /// Checks the model's value of each item; the answer carries the first failing item's
            /// message.
            /// </summary>
            public ResultModel Check(object model)
            {
                ResultModel result = new ResultModel(Name);
                foreach (FormValidatorItem item in formValidatorArray)
                {
                    string error = item.Check(GetValueText(model, item.Name));
                    if (error != null)
                    {
                        return result.Set(false, 1001, error);
                    }
                }
                return result.Set(true, 0, string.Empty);
            }
            /// <summary>
            /// The model's value of the named property as text: "" for none, an enum by name, a time
            /// in the display format.
            /// </summary>
            public static string GetValueText(object model, string name)
            {
                PropertyInfo property = model == null ? null : model.GetType().GetProperty(name);
                object value = property == null ? null : property.GetValue(model);
                if (value == null)
                    return string.Empty;
                if (value is DateTime)
                    return TimeHelper.FormatTime((DateTime)value);
                return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
