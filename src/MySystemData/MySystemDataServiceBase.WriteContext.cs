/*
 * Each write method describes its change as an action on a context. Save runs that action in a new
 * MySystemDataContext, commits with SaveChanges, and turns any exception into a traced false.
 * Single-model calls wrap the model in a one-item list, so each call commits in one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.MySystemData
{
    public abstract partial class MySystemDataServiceBase<T> where T : class
    {
        /// <summary>
        /// The writes of the data services, each in its own context; false when the database
        /// refused it.
        /// </summary>
        public static class WriteContext
        {
            public static bool InsertEntity<TEntity>(TEntity model) where TEntity : class
            {
                return InsertListEntity(new List<TEntity> { model });
            }
            /// <summary>
            /// Inserts the models; entities they refer to that have an ID are taken as stored.
            /// </summary>
            public static bool InsertListEntity<TEntity>(IEnumerable<TEntity> list) where TEntity : class
            {
                return Save(db =>
                {
                    // Materialized once so the Contains test below compares against the very
                    // instances that were added.
                    List<TEntity> models = list.ToList();
                    db.Set<TEntity>().AddRange(models);
                    // AddRange marks every entity reachable from the models as Added. Those with
                    // an ID above 0, such as a WebFormType with ID 5 on a new WebFormLog, are
                    // reset to Unchanged so they are not inserted a second time.
                    foreach (var entry in db.ChangeTracker.Entries().Where(e => !models.Contains(e.Entity as TEntity) && HasId(e.Entity)).ToList())
                    {
                        entry.State = EntityState.Unchanged;
                    }
                });
            }
            public static bool UpdateEntity<TEntity>(TEntity model) where TEntity : class
            {
                return UpdateListEntity(new List<TEntity> { model });
            }
            public static bool UpdateListEntity<TEntity>(IEnumerable<TEntity> list) where TEntity : class
            {
                return Save(db =>
                {
                    foreach (TEntity model in list)
                    {
                        db.Set<TEntity>().Attach(model);
                        // Attach alone leaves the model Unchanged. Modified makes SaveChanges
                        // write every column, so the model must carry all its values, not just the
                        // changed ones.
                        db.Entry(model).State = EntityState.Modified;
                    }
                });
            }
            /// <summary>
            /// Deletes the rows that match; the database's cascades take their dependants.
            /// </summary>
            public static bool DeleteEntity<TEntity>(Expression<Func<TEntity, bool>> linqWhere) where TEntity : class
            {
                // Matching rows are loaded and tracked before RemoveRange; when nothing matches,
                // SaveChanges still succeeds with nothing deleted.
                return Save(db => db.Set<TEntity>().RemoveRange(db.Set<TEntity>().Where(linqWhere).ToList()));
            }

            private static bool HasId(object entity)
            {
                var id = entity.GetType().GetProperty("ID");
                // Convert.ToInt64 takes int or long IDs alike; an ID of 0 or below counts as not
                // stored.
                return id != null && Convert.ToInt64(id.GetValue(entity)) > 0;
            }
            private static bool Save(Action<MySystemDataContext> work)
            {
                try
                {
                    using (MySystemDataContext db = new MySystemDataContext())
                    {
                        work(db);
                        db.SaveChanges();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    Console.Error.WriteLine(ex);
                    return false;
                }
            }
        }
    }
}
