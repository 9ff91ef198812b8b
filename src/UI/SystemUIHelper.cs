/*
 * Builds the markup and data that lanravia.ui.js turns into back-office grids and forms. ToHtml
 * puts a grid's columns, row buttons, toolbar buttons and searches into one JSON attribute, with
 * URLs built from the current route's webId. ToResultJson fills the list API's rows by running
 * each column's function on every row model. ToSetHtml and ToViewHtml share FormHtml, which walks
 * the form's items, reads each value from the model, and renders either an input control or plain
 * text. Each markup result is paired with the script it needs, and captions pass through Tr before
 * H or A encodes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Lanravia.Enum;
using Newtonsoft.Json;

namespace Lanravia
{
    /// <summary>
    /// Markup of the back-office grids and forms; lanravia.ui.js draws the grid and posts the
    /// forms in the browser.
    /// </summary>
    public static class SystemUIHelper
    {
        /// <summary>
        /// This script path is used both by the required list and in the pair each markup method
        /// returns.
        /// </summary>
        private const string UiScript = "/Scripts/lanravia.ui.js";

        /// <summary>
        /// The scripts every back-office page loads, and its stylesheet when isCss.
        /// </summary>
        public static List<string> GetRequiredScriptList(bool isCss)
        {
            // The order matters, because ScriptHelper.GetScriptPath writes the tags in list order,
            // which puts jQuery before the UI script.
            List<string> list = new List<string> { "/Scripts/jquery/jquery.min.js", UiScript };
            if (isCss)
                list.Add("/Scripts/lanravia.ui.css");
            return list;
        }

        /// <summary>
        /// The grid's markup: a div whose data-grid attribute holds its settings as JSON. Key is
        /// the scripts it needs.
        /// </summary>
        public static KeyValuePair<List<string>, string> ToHtml(UIContextBase.FlexiGrid grid)
        {
            LanguageType lang = grid.Language;
            // Pages and APIs share the webId segment. Outside a request WebId gives empty text, so
            // the paths become "/manager//" and "/api/manager//".
            string pageBase = "/manager/" + WebId() + "/";
            string apiBase = "/api/manager/" + WebId() + "/";
            // The anonymous object is serialised as it stands, so its property names are the keys
            // the browser script reads. ToAjax and LinkSid buttons point at apiBase and other
            // buttons at pageBase. A search MaxLength outside 1 to int.MaxValue - 1 is sent as 0;
            // both 0 and long.MaxValue become 0. alertTranslate is sent empty for Chinese.
            var data = new
            {
                listUrl = apiBase + grid.Controller + "/" + grid.Action,
                pageBase,
                apiBase,
                usePager = grid.UsePager,
                rp = 20,
                columns = grid.Columns.Select(c => new
                {
                    display = Tr(lang, grid.GridTranslate, c.Display),
                    name = c.Name,
                    align = c.Align,
                    width = c.Width,
                    hide = c.Hide,
                    isHtml = c.IsHtml,
                    cssClass = c.CssClass
                }),
                rowButtons = grid.ColumnButtons.Select(b => new
                {
                    display = Tr(lang, grid.ButtonTranslate, b.Display),
                    name = b.Name,
                    url = pageBase + b.Controller + "/" + b.Url
                }),
                buttons = grid.Buttons.Select(b => new
                {
                    display = Tr(lang, grid.ButtonTranslate, b.Display),
                    name = b.Name,
                    type = b.Type.ToString(),
                    url = (b.Type == GridButtonType.ToAjax || b.Type == GridButtonType.LinkSid ? apiBase : pageBase) + b.Controller + "/" + b.Action,
                    cssClass = b.CssClass
                }),
                searches = grid.Searches.Select(s => new
                {
                    control = s.Control == DoNetControl.select ? "select" : "text",
                    name = s.Name,
                    display = Tr(lang, grid.SearchTranslate, s.Display),
                    defaultValue = s.DefaultValue,
                    maxLength = s.MaxLength > 0 && s.MaxLength < int.MaxValue ? s.MaxLength : 0,
                    options = (s.ParamList ?? new Dictionary<string, string>()).Select(p => new { value = p.Key, text = p.Value }),
                    isTrim = s.IsTrim,
                    cssClass = s.CssClass
                }),
                alertTranslate = lang == LanguageType.zh_cn ? string.Empty : grid.AlertTranslate
            };
            // The JSON is attribute-encoded so that its quotes survive inside the double-quoted
            // data-grid attribute.
            string html = "<div class=\"lr-grid\" data-grid=\"" + HttpUtility.HtmlAttributeEncode(JsonConvert.SerializeObject(data)) + "\"></div>";
            return new KeyValuePair<List<string>, string>(new List<string> { UiScript }, html);
        }

        /// <summary>
        /// The list API's content: { page, total, rows: [ { id, cell: { name: value } } ] }, id
        /// being the value of the column named "ID".
        /// </summary>
        public static object ToResultJson<T>(UIContextBase.FlexiGrid grid, int page, long total, IList<T> rows)
        {
            // Only a column named exactly "ID", compared case-sensitively, supplies the row id.
            // Without such a column, or without its function, every id is null.
            GridColumn idColumn = grid.Columns.FirstOrDefault(c => c.Name == "ID");
            List<object> list = new List<object>();
            foreach (T row in rows ?? new List<T>())
            {
                Dictionary<string, object> cell = new Dictionary<string, object>();
                // Row buttons are GridColumns too, so their values go into cell under their names.
                // A later column with a repeated name overwrites the earlier value in the
                // dictionary.
                foreach (GridColumn column in grid.Columns.Concat(grid.ColumnButtons))
                {
                    // A column without a function still gets its key, with null as the value.
                    cell[column.Name] = column.Fun == null ? null : column.Fun.Invoke(row);
                }
                list.Add(new { id = idColumn == null || idColumn.Fun == null ? null : idColumn.Fun.Invoke(row), cell });
            }
            // page and total are passed through unchanged and are not checked against the number
            // of rows.
            return new { page, total, rows = list };
        }

        /// <summary>
        /// An editable form of the model, posted by lanravia.ui.js to the form's API.
        /// </summary>
        public static KeyValuePair<List<string>, string> ToSetHtml(UIContextBase.FormValidator form, object model)
        {
            return FormHtml(form, model, true);
        }

        /// <summary>
        /// The form's items with the model's values as text, without a post.
        /// </summary>
        public static KeyValuePair<List<string>, string> ToViewHtml(UIContextBase.FormValidator form, object model)
        {
            return FormHtml(form, model, false);
        }

        private static KeyValuePair<List<string>, string> FormHtml(UIContextBase.FormValidator form, object model, bool edit)
        {
            Func<string, string> tr = text => Tr(form.Language, form.Translate, text);
            StringBuilder sb = new StringBuilder();
            if (edit)
            {
                // Every attribute value goes through A. data-action is the API path of
                // PostController and PostAction, and data-reset is written as a literal true or
                // false.
                sb.Append("<form class=\"" + A(("lr-form " + form.CssClass).Trim()) + "\" name=\"" + A(form.Name) + "\" method=\"post\"")
                    .Append(" data-action=\"" + A("/api/manager/" + WebId() + "/" + form.PostController + "/" + form.PostAction) + "\"")
                    .Append(" data-success=\"" + A(form.SuccessUrl) + "\" data-fail=\"" + A(form.FailUrl) + "\"")
                    .Append(" data-confirm=\"" + A(tr(form.ConfirmText)) + "\" data-reset=\"" + (form.IsReset ? "true" : "false") + "\">");
                long id;
                // The hidden id is written only when the model's ID text parses as a positive
                // long. For example, "12" gives value 12, while "0" or empty text gives no id
                // field.
                if (long.TryParse(UIContextBase.FormValidator.GetValueText(model, "ID"), out id) && id > 0)
                    sb.Append("<input type=\"hidden\" name=\"id\" value=\"" + id + "\" />");
            }
            else
            {
                sb.Append("<div class=\"" + A(("lr-form lr-view " + form.CssClass).Trim()) + "\">");
            }
            sb.Append("<h2>" + H(tr(form.Title)) + "</h2>");
            // The rows appear on the page in the order of formValidatorArray.
            foreach (FormValidatorItem item in form.formValidatorArray)
            {
                string value = UIContextBase.FormValidator.GetValueText(model, item.Name);
                // An empty model value falls back to DefaultValue, so a field saved as "" shows
                // its default again.
                if (value.Length == 0)
                    value = item.DefaultValue;
                // For Radio, OnShow holds the choices, so it is not shown as a hint; the view form
                // shows no hints at all.
                string hint = edit && item.Control != DoNetControl.Radio ? tr(item.OnShow) : string.Empty;
                sb.Append("<div class=\"lr-row\"><label class=\"lr-title\">" + H(tr(item.Title)))
                    .Append(edit && item.IsRequired ? "<em class=\"lr-required\">*</em>" : string.Empty)
                    .Append("</label><span class=\"lr-field\">" + (edit ? Control(item, value, tr) : "<span class=\"lr-text\">" + H(ViewText(item, value, tr)) + "</span>"))
                    .Append("</span><span class=\"lr-hint\">" + H(hint) + "</span></div>");
            }
            // The button captions are source texts, looked up in Translate like every other
            // caption.
            sb.Append("<div class=\"lr-buttons\">")
                .Append(edit ? "<button type=\"submit\" class=\"lr-submit\">" + H(tr("提交")) + "</button>" : string.Empty)
                .Append("<button type=\"button\" class=\"lr-back\">" + H(tr("返回")) + "</button></div>")
                .Append(edit ? "</form>" : "</div>");
            return new KeyValuePair<List<string>, string>(new List<string> { UiScript }, sb.ToString());
        }

        private static string Control(FormValidatorItem item, string value, Func<string, string> tr)
        {
            string name = " name=\"" + A(item.Name) + "\"";
            // The disabled and readonly attributes go on every kind of input control; a Label
            // renders without them.
            string state = (item.Disable ? " disabled=\"disabled\"" : string.Empty) + (item.ReadOnly ? " readonly=\"readonly\"" : string.Empty);
            // Boolean controls count only "True", in any case, as set. Anything else, empty text
            // included, is false.
            bool isTrue = string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
            switch (item.Control)
            {
                case DoNetControl.TextArea:
                case DoNetControl.EditorValue:
                    return "<textarea" + name + state + " rows=\"5\">" + H(value) + "</textarea>";
                case DoNetControl.Radio:
                    // OnShow "yes|no" gives the true radio "yes" and the false radio "no". Without
                    // a '|', the false radio's caption is empty.
                    string[] choices = item.OnShow.Split('|');
                    // The false radio is checked whenever the value is not "True", so one of the
                    // two radios is always checked.
                    return "<label><input type=\"radio\"" + name + " value=\"true\"" + (isTrue ? " checked=\"checked\"" : string.Empty) + state + " />" + H(tr(choices[0])) + "</label>"
                        + "<label><input type=\"radio\"" + name + " value=\"false\"" + (isTrue ? string.Empty : " checked=\"checked\"") + state + " />" + H(tr(choices.Length > 1 ? choices[1] : string.Empty)) + "</label>";
                case DoNetControl.checkbox:
                    return "<input type=\"checkbox\"" + name + " value=\"true\"" + (isTrue ? " checked=\"checked\"" : string.Empty) + state + " />";
                case DoNetControl.select:
                    StringBuilder sb = new StringBuilder("<select" + name + state + ">");
                    foreach (KeyValuePair<string, string> option in item.ParamList ?? new Dictionary<string, string>())
                    {
                        // Option keys are compared ordinally with the value, and only the option
                        // texts are translated.
                        sb.Append("<option value=\"" + A(option.Key) + "\"" + (option.Key == value ? " selected=\"selected\"" : string.Empty) + ">" + H(tr(option.Value)) + "</option>");
                    }
                    return sb.Append("</select>").ToString();
                case DoNetControl.Label:
                    return "<span class=\"lr-text\">" + H(value) + "</span>";
                default:
                    // Any control not listed above, including plain text, becomes a single-line
                    // text input.
                    return "<input type=\"text\"" + name + " value=\"" + A(value) + "\"" + state + " />";
            }
        }

        private static string ViewText(FormValidatorItem item, string value, Func<string, string> tr)
        {
            bool isTrue = string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
            switch (item.Control)
            {
                case DoNetControl.select:
                    return tr(item.ParamList.GetStringValue(value, value));
                case DoNetControl.Radio:
                    string[] choices = item.OnShow.Split('|');
                    return tr(isTrue ? choices[0] : choices.Length > 1 ? choices[1] : string.Empty);
                case DoNetControl.checkbox:
                    // A checkbox shows a check mark when the value is true and nothing otherwise.
                    return isTrue ? "√" : string.Empty;
                default:
                    return value;
            }
        }

        /// <summary>
        /// The translation of a text from "text=translation" lines; the text itself in Chinese or
        /// when it has none.
        /// </summary>
        private static string Tr(LanguageType language, string translate, string text)
        {
            // Chinese is the source language, so for Chinese, and for an empty text or an empty
            // table, the lookup is skipped.
            if (language == LanguageType.zh_cn || string.IsNullOrEmpty(text) || string.IsNullOrEmpty(translate))
                return text;
            // The table is split on '\n' only; Trim drops any '\r' left at a line end. The first
            // matching line wins: "提交=Submit" turns "提交" into "Submit". A line that starts with
            // '=' has no key and is skipped.
            foreach (string line in translate.Split('\n'))
            {
                int at = line.IndexOf('=');
                if (at > 0 && line.Substring(0, at).Trim() == text.Trim())
                    return line.Substring(at + 1).Trim();
            }
            return text;
        }

        private static string WebId()
        {
            HttpContext context = HttpContext.Current;
            // Reads the webId route value of the current request. Outside a request, or when the
            // value is absent, it gives empty text.
            return context == null ? string.Empty : Convert.ToString(context.Request.RequestContext.RouteData.Values["webId"]);
        }

        /// <summary>
        /// H encodes element text and A encodes attribute values; both treat null as empty text.
        /// </summary>
        private static string H(string text)
        {
            return HttpUtility.HtmlEncode(text ?? string.Empty);
        }

        private static string A(string text)
        {
            return HttpUtility.HtmlAttributeEncode(text ?? string.Empty);
        }
    }
}
