using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// Select options of the enums and model updates from a form's items.
    /// </summary>
    public static class UI
    {
        public static Dictionary<string, string> GetDoNetControlList()
        {
            return GetEnumList(typeof(DoNetControl));
        }
        public static Dictionary<string, string> GetFormValidTypeList()
        {
            return GetEnumList(typeof(FormValidType));
        }
        public static Dictionary<string, string> GetValidTypeList()
        {
            return GetEnumList(typeof(RegexEnum));
        }
        /// <summary>
        /// The enum's names to their Description labels.
        /// </summary>
        private static Dictionary<string, string> GetEnumList(Type enumType)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
                list.Add(field.Name, description == null ? field.Name : description.Description);
            }
            return list;
        }
        /// <summary>
        /// Copies the properties named by the items from the incoming model onto the stored one.
        /// </summary>
        /// <param name="skipList">names not copied</param>
        /// <param name="isNullCover">whether a null incoming value is copied too</param>
        public static void SetChangeValue(object oldModel, object newModel, FormValidatorItem[] items, IList<string> skipList = null, bool isNullCover = false)
        {
            foreach (FormValidatorItem item in items)
            {
                PropertyInfo property = oldModel.GetType().GetProperty(item.Name);
                if (property == null || !property.CanWrite || (skipList != null && skipList.Contains(item.Name)))
                    continue;
                object value = property.GetValue(newModel);
                if (value != null || isNullCover)
                    property.SetValue(oldModel, value);
            }
        }
    }
}
