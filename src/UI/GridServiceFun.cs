using System;

namespace Lanravia
{
    /// <summary>
    /// The function that gives a grid cell's value from a row model.
    /// </summary>
    public class GridServiceFun
    {
        private readonly Func<object, object> fun;
        private GridServiceFun(Func<object, object> fun)
        {
            this.fun = fun;
        }
        public static GridServiceFun Creat<T>(Func<T, object> fun)
        {
            return new GridServiceFun(row => fun((T)row));
        }
        public object Invoke(object row)
        {
            return fun(row);
        }
    }
}
