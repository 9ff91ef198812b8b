using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// Base of the data services: each one maps its entity in ModelCreating (the context calls
    /// every service's), and reads and writes it through the static members here.
    /// </summary>
    /// <typeparam name="T">实体类型</typeparam>
    public abstract partial class MySystemDataServiceBase<T> where T : class
    {
        /// <summary>
        /// Whether text columns hold unicode.
        /// </summary>
        public static readonly bool IsUnicode = true;
        /// <summary>
        /// Default of a limited text column.
        /// </summary>
        public static readonly string ColumnType_LimitText = string.Empty;
        /// <summary>
        /// Default of a long text column.
        /// </summary>
        public static readonly string ColumnType_LongText = string.Empty;
        /// <summary>
        /// Default of a time column: the time the row is written.
        /// </summary>
        public static readonly string ColumnType_DateTime = "CURRENT_TIMESTAMP";

        /// <summary>
        /// 表定义配置 关联关系配置
        /// </summary>
        /// <param name="builder"></param>
        public abstract void ModelCreating(DbModelBuilder builder);

        /// <summary>
        /// 分页:根据条件查询列表; pageIndex starts at 1, doCount is the count of all matches.
        /// </summary>
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<T, object>> linqOrder = null, bool isDesc = false, Expression<Func<T, bool>> linqWhere = null)
        {
            return GetAllList(pageSize, pageIndex, out doCount, ToOrders(linqOrder, isDesc), linqWhere);
        }
        /// <summary>
        /// 分页:根据条件查询列表, ordered by each expression in turn (value: descending).
        /// </summary>
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<T, object>>, bool> linqOrder, Expression<Func<T, bool>> linqWhere = null)
        {
            using (MySystemDataContext db = new MySystemDataContext())
            {
                IQueryable<T> query = Where(db, linqWhere);
                doCount = query.Count();
                return Order(query, linqOrder ?? ToOrders(null, false)).Skip((Math.Max(pageIndex, 1) - 1) * pageSize).Take(pageSize).ToList();
            }
        }
        /// <summary>
        /// 不分页:根据条件查询列表; count 0 is no limit.
        /// </summary>
        public static IList<T> GetAllList(int count = 0, Expression<Func<T, bool>> linqWhere = null, Expression<Func<T, object>> linqOrder = null, bool isDesc = false)
        {
            return GetAllList(count, linqWhere, linqOrder == null ? null : ToOrders(linqOrder, isDesc));
        }
        /// <summary>
        /// 不分页:根据条件查询列表, ordered by each expression in turn (value: descending).
        /// </summary>
        public static IList<T> GetAllList(int count, Expression<Func<T, bool>> linqWhere, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {
            using (MySystemDataContext db = new MySystemDataContext())
            {
                IQueryable<T> query = Where(db, linqWhere);
                if (linqOrder != null && linqOrder.Count > 0)
                    query = Order(query, linqOrder);
                if (count > 0)
                    query = query.Take(count);
                return query.ToList();
            }
        }
        /// <summary>
        /// 总记录数
        /// </summary>
        public static long GetCount(Expression<Func<T, bool>> linqWhere = null)
        {
            using (MySystemDataContext db = new MySystemDataContext())
            {
                return Where(db, linqWhere).Count();
            }
        }

        private static IQueryable<T> Where(MySystemDataContext db, Expression<Func<T, bool>> linqWhere)
        {
            IQueryable<T> query = db.Set<T>().AsNoTracking();
            return linqWhere == null ? query : query.Where(linqWhere);
        }
        /// <summary>
        /// One ordering; without an expression, by ID.
        /// </summary>
        private static Dictionary<Expression<Func<T, object>>, bool> ToOrders(Expression<Func<T, object>> linqOrder, bool isDesc)
        {
            if (linqOrder == null)
            {
                ParameterExpression m = Expression.Parameter(typeof(T), "m");
                linqOrder = Expression.Lambda<Func<T, object>>(Expression.Convert(Expression.Property(m, "ID"), typeof(object)), m);
            }
            return new Dictionary<Expression<Func<T, object>>, bool> { { linqOrder, isDesc } };
        }
        /// <summary>
        /// Orders by each key with its own type: Entity Framework cannot order by a value boxed
        /// to object.
        /// </summary>
        private static IQueryable<T> Order(IQueryable<T> query, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {
            bool first = true;
            foreach (KeyValuePair<Expression<Func<T, object>>, bool> order in linqOrder)
            {
                Expression body = order.Key.Body.NodeType == ExpressionType.Convert ? ((UnaryExpression)order.Key.Body).Operand : order.Key.Body;
                string method = (first ? "OrderBy" : "ThenBy") + (order.Value ? "Descending" : "");
                query = (IQueryable<T>)typeof(Queryable).GetMethods().Single(mi => mi.Name == method && mi.GetParameters().Length == 2)
                    .MakeGenericMethod(typeof(T), body.Type)
                    .Invoke(null, new object[] { query, Expression.Lambda(body, order.Key.Parameters) });
                first = false;
            }
            return query;
        }
    }
}
