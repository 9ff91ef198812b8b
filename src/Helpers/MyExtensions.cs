using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Extension methods shared by the managers: query conditions, model copies, dictionary and
    /// posted-value reads.
    /// </summary>
    public static class MyExtensions
    {
        /// <summary>
        /// A condition that holds for every row, to start an And chain from.
        /// </summary>
        public static Expression<Func<T, bool>> True<T>()
        {
            return m => true;
        }
        /// <summary>
        /// Both conditions; the second one's parameter is rebound to the first's, so the result
        /// stays a plain expression that Entity Framework can translate.
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            Expression body = new ParameterRebinder(second.Parameters[0], first.Parameters[0]).Visit(second.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(first.Body, body), first.Parameters);
        }
        /// <summary>
        /// Copies every readable and writable property of the model onto the target.
        /// </summary>
        public static T CopyToModel<T>(this T source, T target) where T : IModels
        {
            foreach (PropertyInfo property in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                property.SetValue(target, property.GetValue(source));
            }
            return target;
        }
        public static string GetStringValue(this Dictionary<string, string> dictionary, string key, string defaultValue)
        {
            string value;
            return dictionary != null && key != null && dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static string GetStringValue(this Dictionary<long, string> dictionary, long key, string defaultValue)
        {
            string value;
            return dictionary != null && dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
        /// <summary>
        /// Adds the items the list does not hold yet; returns the list.
        /// </summary>
        public static List<string> Lanravia_AddRangeOrCover(this List<string> list, IEnumerable<string> items)
        {
            foreach (string item in items ?? Enumerable.Empty<string>())
            {
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
            }
            return list;
        }
        /// <summary>
        /// Reads the posted value of each validator item into the model's property of that name.
        /// </summary>
        public static void GetPostValue(this object model, IEnumerable<FormValidatorItem> items)
        {
            if (HttpContext.Current == null)
            {
                return;
            }
            foreach (FormValidatorItem item in items)
            {
                PropertyInfo property = model.GetType().GetProperty(item.Name);
                string posted = HttpContext.Current.Request.Form[item.Name];
                object value;
                if (property != null && property.CanWrite && posted != null && TryConvert(posted, property.PropertyType, out value))
                {
                    property.SetValue(model, value);
                }
            }
        }
        /// <summary>
        /// Converts a posted text to the property type: bool takes true/1/on, an enum its name or
        /// number.
        /// </summary>
        private static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (type == typeof(string))
                    value = text;
                else if (type == typeof(bool))
                    value = new[] { "true", "1", "on" }.Contains(text.Trim().ToLowerInvariant());
                else if (type.IsEnum)
                    value = System.Enum.Parse(type, text.Trim(), true);
                else if (type == typeof(DateTime))
                    value = DateTime.Parse(text, CultureInfo.InvariantCulture);
                else
                    value = Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is OverflowException)
            {
                return false;
            }
        }

        private class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;
            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }
            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
