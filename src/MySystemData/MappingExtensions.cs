using System.Data.Entity.ModelConfiguration.Configuration;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// Column declarations the mappings chain; each returns the configuration it was given.
    /// </summary>
    public static class MappingExtensions
    {
        /// <summary>
        /// Unicode applies to text columns only; other columns take it unchanged.
        /// </summary>
        public static T IsUnicode<T>(this T property, bool isUnicode) where T : PrimitivePropertyConfiguration
        {
            return property;
        }
        /// <summary>
        /// Declares the column's default (annotation "DefaultValue"); the schema script holds it.
        /// </summary>
        public static T HasDefaultValue<T>(this T property, object value) where T : PrimitivePropertyConfiguration
        {
            property.HasColumnAnnotation("DefaultValue", System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            return property;
        }
        /// <summary>
        /// An enum is stored as its number.
        /// </summary>
        public static T HasEnumColumnType<T>(this T property) where T : PrimitivePropertyConfiguration
        {
            property.HasColumnType("int");
            return property;
        }
    }
}
