/*
 * Maps each site's back-office menu entity to its table and inserts menus in batches.
 * ModelCreating declares the key and every column as required, with a length limit on each text
 * column and a default of 0 or false on numbers and flags. PermissionsMenuManager reads these rows
 * by site and check key and caches them; its RemoveCache drops every cached lookup.
 */
using System.Collections.Generic;
using System.Data.Entity;
using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    /// <summary>
    /// The back-office menus (PermissionsMenu) of each site.
    /// </summary>
    public class PermissionsMenuServices : MySystemDataServiceBase<PermissionsMenu>
    {
        /// <summary>
        /// Returns with table name
        /// </summary>
        public static string TableName() { return typeof(PermissionsMenu).Name.ToLower(); }

        /// <summary>
        /// Inherit parent class function: Init new entity
        /// </summary>
        /// <param name="builder">New table structure</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is the entity type's name lowercased, "permissionsmenu".
            builder.Entity<PermissionsMenu>().ToTable(TableName());
            builder.Entity<PermissionsMenu>().HasKey(m => m.ID);
            builder.Entity<PermissionsMenu>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            // ParentId, LeftId, RightId, Leveled, PId and Count are required numbers that default
            // to 0.
            builder.Entity<PermissionsMenu>().Property(m => m.ParentId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsMenu>().Property(m => m.LeftId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsMenu>().Property(m => m.RightId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsMenu>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsMenu>().Property(m => m.IconCode).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // Url allows up to 500 characters, more than any other text column of the menu.
            builder.Entity<PermissionsMenu>().Property(m => m.Url).IsUnicode(IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // CheckKey is what PermissionsMenuManager.GetModelbyCheckKey matches together with
            // WebInfoId, and AdminHelper.CheckMenus compares a key such as "webformlogview_7" with
            // an admin's keys case-insensitively, so keys up to 200 characters must stay unique
            // within a site.
            builder.Entity<PermissionsMenu>().Property(m => m.CheckKey).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsMenu>().Property(m => m.IsOpenNew).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<PermissionsMenu>().Property(m => m.Leveled).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsMenu>().Property(m => m.PId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<PermissionsMenu>().Property(m => m.Count).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // Status, IsDisplay and IsVerify are required flags that default to false.
            builder.Entity<PermissionsMenu>().Property(m => m.Status).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<PermissionsMenu>().Property(m => m.IsDisplay).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<PermissionsMenu>().Property(m => m.IsVerify).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<PermissionsMenu>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<PermissionsMenu>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsMenu>().Property(m => m.LastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<PermissionsMenu>().Property(m => m.LastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // WebInfoId ties each menu to its site; GetModelbyCheckKey filters by it.
            builder.Entity<PermissionsMenu>().Property(m => m.WebInfoId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // PermissionsList is long text with no length limit.
            builder.Entity<PermissionsMenu>().Property(m => m.PermissionsList).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
        }

        /// <summary>
        /// 批量新增数据
        /// </summary>
        /// <param name="list"></param>
        public static bool Insert(IList<PermissionsMenu> list)
        {
            // The whole list goes in one call and the caller only gets a single true or false for
            // all rows.
            return WriteContext.InsertListEntity(list);
        }
    }
}
