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
    /// Automatic generation <WebFormParam> function
    /// CreateOn 2016-7-25 16:40:31
    /// </summary>
    public class WebFormParamServices : MySystemDataServiceBase<WebFormParam>
    {
        /// <summary>
        /// Returns with table name
        /// </summary>
        /// <returns>Returns with table name</returns>
        public static string TableName() { return typeof(WebFormParam).Name.ToLower(); }


        /// <summary>
        /// Inherit parent class function: Init new entity
        /// </summary>
        /// <param name="builder">New table structure</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is the entity type name in lower case, so "WebFormParam" maps to
            // "webformparam". Renaming the class renames the table it maps to.
            builder.Entity<WebFormParam>().ToTable(TableName()); // tablename
            #region New table structure
            //ID
            builder.Entity<WebFormParam>().HasKey(m => m.ID); // Primary key
            builder.Entity<WebFormParam>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<WebFormParam>().Property(m => m.WebFormTypeId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // Name and Title share a 100 character limit. Values longer than that do not fit the
            // mapped column.
            builder.Entity<WebFormParam>().Property(m => m.Name).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormParam>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // DoNetControl and FormValidType are configured with HasEnumColumnType, and their
            // default is 0.
            builder.Entity<WebFormParam>().Property(m => m.DoNetControl).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<WebFormParam>().Property(m => m.Pid).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebFormParam>().Property(m => m.Param).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormParam>().Property(m => m.OnShow).IsUnicode(IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormParam>().Property(m => m.IsDisabled).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormParam>().Property(m => m.IsRequired).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormParam>().Property(m => m.IsListShow).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebFormParam>().Property(m => m.FormValidType).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // MinLength and MaxLength are mapped as text columns limited to 100 characters, the
            // same way as Name. They are not mapped as numeric columns.
            builder.Entity<WebFormParam>().Property(m => m.MinLength).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormParam>().Property(m => m.MaxLength).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormParam>().Property(m => m.LengthError).IsUnicode(IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // ValidList is the only column here configured without IsRequired, so it is mapped as
            // optional. Every other column is configured as required.
            builder.Entity<WebFormParam>().Property(m => m.ValidList).IsUnicode(IsUnicode).HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<WebFormParam>().Property(m => m.ValidError).IsUnicode(IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebFormParam>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebFormParam>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // This is a required relationship to WebFormType with no collection on the other side.
            // Deleting a WebFormType row makes the database delete all its WebFormParam rows as
            // well. Deletes by id or by list on the type service therefore also remove these rows.
            builder
                .Entity<WebFormParam>()
                .HasRequired(x => x.WebFormType)
                .WithMany()
                .HasForeignKey(f => f.WebFormTypeId)
                .WillCascadeOnDelete(true);
            #endregion
        }





        /// <summary>
        /// Automatic generation <WebFormParam> fields
        /// CreateOn 2016-7-25 16:40:31
        /// </summary>
        /// <returns>Returns related properties and values</returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // A new dictionary is built on each call, so callers may change the result without
            // affecting other callers. Each key must match a property name of WebFormParam. ID is
            // the only entry flagged true.
            return new Dictionary<string, bool>
            {
              { "ID", true }, 
              { "WebFormTypeId", false }, 
              { "Name", false }, 
              { "Title", false }, 
              { "DoNetControl", false }, 
              { "Pid", false }, 
              { "Param", false }, 
              { "OnShow", false }, 
              { "IsDisabled", false }, 
              { "IsRequired", false }, 
              { "IsListShow", false }, 
              { "FormValidType", false }, 
              { "MinLength", false }, 
              { "MaxLength", false }, 
              { "LengthError", false }, 
              { "ValidList", false }, 
              { "ValidError", false }, 
              { "AddTime", false }, 
              { "AddIp", false }
            };
        }

        /// <summary>
        /// Automatic generation <WebFormParam> fields
        /// </summary>
        /// <param name="model">New model</param>
        /// <returns>Returns new model Id</returns>
        public static long Insert(WebFormParam model)
        {
            // The return value is model.ID as it stands after InsertEntity reports success. If
            // InsertEntity reports failure, the result is -1.
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }


        /// <summary>
        /// List batch batch insert action
        /// Not supported Guid primary key
        /// </summary>
        /// <param name="list">To add list</param>
        /// <returns>Whether to insert success</returns>
        public static bool InsertList(IList<WebFormParam> list)
        {
            // A false result gives no way to tell which items in the list were affected.
            return WriteContext.InsertListEntity(list);
        }


        /// <summary>
        /// Automatic generation <WebFormParam> fields
        /// </summary>
        /// <param name="model">New model</param>
        /// <returns>Has been modified successfully</returns>
        public static bool Update(WebFormParam model)
        {
            return WriteContext.UpdateEntity(model);
        }


        /// <summary>
        /// Automatic generation <WebFormParam> delet function
        /// CreateOn 2016-7-25 16:40:31
        /// </summary>
        /// <param name="id">Primary key</param>
        /// <returns>Whether logic delete success</returns>
        public static bool DeletebyId(long id)
        {
            // The delete is expressed as a predicate on ID, so an id that matches no row leaves
            // the table unchanged.
            return WriteContext.DeleteEntity<WebFormParam>(model => model.ID == id);
        }

        /// <summary>
        /// List batch logic delete actions
        /// </summary>
        /// <param name="idlist">To delete list</param>
        /// <returns>Whether the logical delete success</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The id list is captured in the predicate and matched with Contains. An empty list
            // matches no rows.
            return WriteContext.DeleteEntity<WebFormParam>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// Automatic generation <WebFormParam> function
        /// CreateOn 2016-7-25 16:40:31
        /// </summary>
        /// <param name="Id">Primary key ID</param>
        /// <returns>Returns a  single entity</returns>
        public static WebFormParam GetModelbyId(long Id)
        {
            // The lookup filters on ID and orders by ID, then the first row is taken. The method
            // returns null when the result is null or empty.
            var result = GetAllList(1, model => model.ID == Id, model => model.ID);
            return result != null && result.Count > 0 ? result[0] : null;
        }



    }

}
