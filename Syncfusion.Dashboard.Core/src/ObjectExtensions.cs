using System;

namespace Syncfusion.Dashboard.Core
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Runs <paramref name="action"/> on <paramref name="item"/> and returns the item, so calls can be chained.
        /// </summary>
        public static T Also<T>(this T item, Action<T> action)
        {
            action(item);
            return item;
        }
    }
}
