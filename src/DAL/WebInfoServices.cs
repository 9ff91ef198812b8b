/*
 * Maps the site entity to its table; this class only declares the table's shape, and the sites
 * themselves are kept by the site system. Each column is required, text columns carry a length
 * limit or are long text, and the enum-typed columns default to 0.
 */
using System.Data.Entity;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    /// <summary>
    /// The sites (WebInfo) table; the sites themselves are kept by the site system.
    /// </summary>
    public class WebInfoServices : MySystemDataServiceBase<WebInfo>
    {
        /// <summary>
        /// Returns with table name
        /// </summary>
        public static string TableName() { return typeof(WebInfo).Name.ToLower(); }

        /// <summary>
        /// Inherit parent class function: Init new entity
        /// </summary>
        /// <param name="builder">New table structure</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is the entity type's name lowercased, "webinfo".
            builder.Entity<WebInfo>().ToTable(TableName());
            builder.Entity<WebInfo>().HasKey(m => m.ID);
            builder.Entity<WebInfo>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<WebInfo>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfo>().Property(m => m.Status).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            // CopyWebType and Language are stored as enum columns and default to 0.
            builder.Entity<WebInfo>().Property(m => m.CopyWebType).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // CopyWebInfoId defaults to 0.
            builder.Entity<WebInfo>().Property(m => m.CopyWebInfoId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfo>().Property(m => m.Language).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // The five translation columns are long text with no length limit.
            builder.Entity<WebInfo>().Property(m => m.ListSearchTranslate).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfo>().Property(m => m.ListButtonTranslate).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfo>().Property(m => m.ListGridTranslate).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfo>().Property(m => m.AlertTranslate).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfo>().Property(m => m.AddEditTranslate).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
        }
    }
}
