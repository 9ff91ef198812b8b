using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using Lanravia.Enum;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    /// <summary>
    /// Automatic generation <WebFormType> function
    /// CreateOn 2016-7-25 15:49:56
    /// </summary>
    public class WebFormTypeServices : MySystemDataServiceBase<WebFormType>
    {
        /// <summary>
        /// Returns with table name
        /// </summary>
        /// <returns>Returns with table name</returns>
        public static string TableName() { return typeof(WebFormType).Name.ToLower(); }


        /// <summary>
        /// Inherit parent class function: Init new entity
        /// </summary>
        /// <param name="builder">New table structure</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is the lower-cased type name, so "WebFormType" maps to "webformtype".
            // Renaming the class renames the table.
            builder.Entity<WebFormType>().ToTable(TableName()); // tablename
            #region New table structure
            //ID
            builder.Entity<WebFormType>().HasKey(m => m.ID); // Primary key
            builder.Entity<WebFormType>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            // WebInfoId is required but has no default value. The WebFormTypeId column in
            // WebFormParam does have a default of 0.
            builder.Entity<WebFormType>().Property(m => m.WebInfoId).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<WebFormType>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            // Content and Email use the ColumnType_LongText default and have no HasMaxLength
            // limit. Title, Success and Fail are limited to 200 characters.
            builder.Entity<WebFormType>().Property(m => m.Content).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebFormType>().Property(m => m.Status).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormType>().Property(m => m.Success).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormType>().Property(m => m.Fail).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormType>().Property(m => m.IsSendEmail).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormType>().Property(m => m.Email).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebFormType>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebFormType>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // LastTime and LastIp mirror AddTime and AddIp. The IP columns are limited to 50
            // characters.
            builder.Entity<WebFormType>().Property(m => m.LastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebFormType>().Property(m => m.LastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // This is a required link to WebInfo with cascade delete. Deleting a WebInfo row
            // removes its WebFormType rows, and through the cascade on WebFormParam it also
            // removes their parameter rows.
            builder
                .Entity<WebFormType>()
                .HasRequired(x => x.WebInfo)
                .WithMany()
                .HasForeignKey(f => f.WebInfoId)
                .WillCascadeOnDelete(true);
            #endregion
        }





        /// <summary>
        /// Automatic generation <WebFormType> fields
        /// CreateOn 2016-7-25 15:49:56
        /// </summary>
        /// <returns>Returns related properties and values</returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // A new dictionary is returned on each call. Its keys must stay in step with the
            // WebFormType properties mapped above, and ID is the only entry flagged true.
            return new Dictionary<string, bool>
            {
              { "ID", true }, 
              { "WebInfoId", false }, 
              { "Title", false }, 
              { "Content", false }, 
              { "Status", false }, 
              { "Success", false }, 
              { "Fail", false }, 
              { "IsSendEmail", false }, 
              { "Email", false }, 
              { "AddTime", false }, 
              { "AddIp", false }, 
              { "LastTime", false }, 
              { "LastIp", false }
            };
        }

        /// <summary>
        /// Automatic generation <WebFormType> fields
        /// </summary>
        /// <param name="model">New model</param>
        /// <returns>Returns new model Id</returns>
        public static long Insert(WebFormType model)
        {
            // A successful insert returns model.ID as it stands after InsertEntity. A failed
            // insert returns -1.
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }


        /// <summary>
        /// List batch batch insert action
        /// Not supported Guid primary key
        /// </summary>
        /// <param name="list">To add list</param>
        /// <returns>Whether to insert success</returns>
        public static bool InsertList(IList<WebFormType> list)
        {
            return WriteContext.InsertListEntity(list);
        }


        /// <summary>
        /// Automatic generation <WebFormType> fields
        /// </summary>
        /// <param name="model">New model</param>
        /// <returns>Has been modified successfully</returns>
        public static bool Update(WebFormType model)
        {
            return WriteContext.UpdateEntity(model);
        }


        /// <summary>
        /// Automatic generation <WebFormType> delet function
        /// CreateOn 2016-7-25 15:49:56
        /// </summary>
        /// <param name="id">Primary key</param>
        /// <returns>Whether logic delete success</returns>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<WebFormType>(model => model.ID == id);
        }

        /// <summary>
        /// List batch logic delete actions
        /// </summary>
        /// <param name="idlist">To delete list</param>
        /// <returns>Whether the logical delete success</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The id list is captured in the predicate and matched with Contains. An empty list
            // deletes nothing, and any matched rows cascade to their WebFormParam rows.
            return WriteContext.DeleteEntity<WebFormType>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// Automatic generation <WebFormType> function
        /// CreateOn 2016-7-25 15:49:56
        /// </summary>
        /// <param name="Id">Primary key ID</param>
        /// <returns>Returns a  single entity</returns>
        public static WebFormType GetModelbyId(long Id)
        {
            // The method returns the first row matching the id, or null when the result is null or
            // empty.
            var result = GetAllList(1, model => model.ID == Id, model => model.ID);
            return result != null && result.Count > 0 ? result[0] : null;
        }



    }

}
