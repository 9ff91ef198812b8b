/*
 * Maps the back-office audit log entity to its table and writes new log rows. ModelCreating sets
 * the table name, key, required columns and text lengths; Insert adds one row through the write
 * context. PermissionsLogManager.Insert builds each row and counts a return above 0 as success.
 */
using System.Data.Entity;
using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    /// <summary>
    /// The back-office audit log (PermissionsLog).
    /// </summary>
    public class PermissionsLogServices : MySystemDataServiceBase<PermissionsLog>
    {
        /// <summary>
        /// Returns with table name
        /// </summary>
        public static string TableName() { return typeof(PermissionsLog).Name.ToLower(); }

        /// <summary>
        /// Inherit parent class function: Init new entity
        /// </summary>
        /// <param name="builder">New table structure</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is the entity type's name lowercased, "permissionslog".
            builder.Entity<PermissionsLog>().ToTable(TableName());
            builder.Entity<PermissionsLog>().HasKey(m => m.ID);
            builder.Entity<PermissionsLog>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            // LogType holds the enum type's full name, so the name of a deeply nested enum type
            // must fit in 200 characters.
            builder.Entity<PermissionsLog>().Property(m => m.LogType).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsLog>().Property(m => m.LogValue).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsLog>().Property(m => m.AdminId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsLog>().Property(m => m.UserName).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsLog>().Property(m => m.Name).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // Title and Data are long text with no length limit, since Data carries a whole object
            // as JSON.
            builder.Entity<PermissionsLog>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<PermissionsLog>().Property(m => m.Data).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<PermissionsLog>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // Fifty characters hold an IPv4 address or a full IPv6 address.
            builder.Entity<PermissionsLog>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// 新增数据, returns the new ID or -1
        /// </summary>
        public static long Insert(PermissionsLog model)
        {
            // The new ID is read back from the entity after a successful insert; a failed insert
            // gives -1.
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }
    }
}
