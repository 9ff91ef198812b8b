/*
 * Maps the WebFormLog entity to its database table and offers static create, update, delete and
 * lookup calls for it. The table name comes from TableName, which ModelCreating uses when it
 * configures columns, the key and the required link to WebFormType. The write methods pass their
 * work to the inherited WriteContext and return its success flag, except Insert, which turns that
 * flag into an ID or -1. GetModelbyId reads through the inherited GetAllList and keeps only the
 * first row it gets back.
 */
using Lanravia.Enum;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;
using Lanravia.Models;
namespace Lanravia.DAL
{
    /// <summary>
    /// 问题反馈 信息提交日志(前台：申请开馆 提交 / 网站问题反馈 提交)
    /// </summary>
    public class WebFormLogServices : MySystemDataServiceBase<WebFormLog>
    {
        /// <summary>
        /// 数据表名称
        /// </summary>
        /// <returns></returns>
        public static string TableName()
        {
            // The table name is the entity's type name in lower case, so "WebFormLog" becomes
            // "webformlog". Renaming the class therefore renames the table that ModelCreating maps
            // to.
            return typeof(WebFormLog).Name.ToLower();
        }

        /// <summary>
        /// 表定义配置 关联关系配置
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is taken from TableName so that the mapping and any other caller of
            // TableName agree on the same name.
            builder.Entity<WebFormLog>().ToTable(TableName());
            // ID is the primary key, and the update, delete and lookup methods below all match
            // rows on it.
            builder.Entity<WebFormLog>().HasKey(m => m.ID);
            builder.Entity<WebFormLog>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<WebFormLog>().Property(m => m.WebFormTypeId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // The HasMaxLength values set column size limits for these fields: title 200, addIp
            // 50, yzCode 10 and each textN 100.
            builder.Entity<WebFormLog>().Property(m => m.title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.comment).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebFormLog>().Property(m => m.addTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebFormLog>().Property(m => m.addIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.yzCode).IsUnicode(IsUnicode).IsRequired().HasMaxLength(10).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text1).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text2).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text3).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text4).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text5).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text6).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text7).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text8).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text9).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.text10).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormLog>().Property(m => m.longtext1).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebFormLog>().Property(m => m.longtext2).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebFormLog>().Property(m => m.bool1).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormLog>().Property(m => m.bool2).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormLog>().Property(m => m.long1).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.long2).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.long3).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.long4).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.long5).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // HasPrecision(18, 2) allows at most 18 digits, with 2 of them after the decimal
            // point, so the largest value it can hold is 9999999999999999.99.
            builder.Entity<WebFormLog>().Property(m => m.decimal1).IsUnicode(IsUnicode).HasPrecision(18, 2).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.decimal2).IsUnicode(IsUnicode).HasPrecision(18, 2).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.decimal3).IsUnicode(IsUnicode).HasPrecision(18, 2).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.decimal4).IsUnicode(IsUnicode).HasPrecision(18, 2).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.decimal5).IsUnicode(IsUnicode).HasPrecision(18, 2).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormLog>().Property(m => m.IsView).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            // SendEmailStatus is stored through the enum column setup, and its default is the 发送成功
            // member of SendEmailStatus.
            builder.Entity<WebFormLog>().Property(m => m.SendEmailStatus).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(SendEmailStatus.发送成功);
            builder.Entity<WebFormLog>().Property(m => m.EmailMsg).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);

            // Each log must point to an existing WebFormType through WebFormTypeId. Because
            // cascade delete is on, deleting a WebFormType also deletes every log that refers to
            // it.
            builder.Entity<WebFormLog>().HasRequired(x => x.WebFormType).WithMany().HasForeignKey(f => f.WebFormTypeId).WillCascadeOnDelete(true);
        }
        /// <summary>
        /// 获取 表的所有字段  【key 是字段名 value 是否必填】
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // A new dictionary is built on every call, so a caller that changes it does not affect
            // other callers. Only ID is flagged true, and every other column is false. The keys
            // are spelled exactly like the property names configured in ModelCreating.
            return new Dictionary<string, bool>() { 
         { "ID", true },
         { "WebFormTypeId", false },
         { "title", false },
         { "comment", false },
         { "addTime", false },
         { "addIp", false },
         { "yzCode", false },
         { "text1", false },
         { "text2", false },
         { "text3", false },
         { "text4", false },
         { "text5", false },
         { "text6", false },
         { "text7", false },
         { "text8", false },
         { "text9", false },
         { "text10", false },
         { "longtext1", false },
         { "longtext2", false },
         { "bool1", false },
         { "bool2", false },
         { "long1", false },
         { "long2", false },
         { "long3", false },
         { "long4", false },
         { "long5", false },
         { "decimal1", false },
         { "decimal2", false },
         { "decimal3", false },
         { "decimal4", false },
         { "decimal5", false },
         { "IsView", false },
         { "SendEmailStatus", false },
         { "EmailMsg", false }
            };
        }

        /// <summary>
        /// 新增数据   没有ID 的时候 ID固定等于 -1   成功时 返回  新增数据的ID
        /// </summary>
        /// <param name="model"></param>
        public static long Insert(WebFormLog model)
        {
            // If the insert succeeds, the method returns whatever ID the model holds after
            // InsertEntity has run. For example, if the model reads 57 afterwards, the method
            // returns 57.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            // A failed insert is signalled by -1 rather than an exception, so callers must check
            // for it before using the result as an ID.
            return -1;
        }

        /// <summary>
        /// 批量新增数据
        /// </summary>
        /// <param name="list"></param>
        public static bool InsertList(IList<WebFormLog> list)
        {
            // The whole list goes to one WriteContext call, and its single boolean covers the
            // whole batch, with no result for each row.
            return WriteContext.InsertListEntity(list);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        public static bool Update(WebFormLog model)
        {
            // The model is handed to WriteContext.UpdateEntity as it is, and the method returns
            // that call's boolean.
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 批量修改数据
        /// </summary>
        /// <param name="list"></param>
        public static bool UpdateList(IList<WebFormLog> list)
        {
            return WriteContext.UpdateListEntity(list);
        }
        /// <summary>
        /// 删除数据 根据 Id
        /// </summary>
        /// <param name="id"></param>
        public static bool DeletebyId(long id)
        {
            // Rows are chosen by a predicate, not by loading the entity first. If no row has the
            // id, the predicate matches nothing and the result is whatever DeleteEntity reports
            // for that case.
            return WriteContext.DeleteEntity<WebFormLog>(model => model.ID == id);
        }

        /// <summary>
        /// 批量删除 根据 Id 数组
        /// </summary>
        /// <param name="idlist"></param>
        public static bool DeleteList(IList<long> idlist)
        {
            // Contains inside the expression selects every row whose ID appears in idlist. A
            // repeated id still matches its row only once, and an empty list matches no rows.
            return WriteContext.DeleteEntity<WebFormLog>(model => idlist.Contains(model.ID));
        }
        /// <summary>
        /// 获取某一个实体 根据 Id 条件
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static WebFormLog GetModelbyId(long Id)
        {
            // The lookup uses the inherited GetAllList with a filter on ID and ordering by ID.
            // Because ID is the key, at most one row can match.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // The null check covers GetAllList returning null, and the Count check covers an empty
            // result. In both cases the method returns null instead of throwing.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
    }
}
