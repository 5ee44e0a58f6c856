using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoTec.Extensions
{
    /// <summary>
    /// Sequence and type helpers the client manager (041) and the view models call.
    /// </summary>
    public static class CEnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Orders the items as their keys stand in order; items whose key is not in order come
        /// after, in their own order.
        /// </summary>
        public static IEnumerable<T> SortBy<T, TKey>(this IEnumerable<T> items, IEnumerable<TKey> order, Func<T, TKey> keySelector)
        {
            List<TKey> keys = order.ToList();
            return items.OrderBy(u =>
            {
                int index = keys.IndexOf(keySelector(u));
                return index < 0 ? int.MaxValue : index;
            });
        }

        /// <summary>
        /// The default value of the type: 0, false... boxed for a value type, null otherwise.
        /// </summary>
        public static object GetDefaultValue(this Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
