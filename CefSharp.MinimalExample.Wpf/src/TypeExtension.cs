using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace CefSharp.MinimalExample.Wpf
{
    public static class TypeExtension
    {
        /// <summary>
        /// Generic type for return default value
        /// </summary>
        /// <example>
        /// <code>
        /// <![CDATA[int validate = TypeExtension.GetDefaultValue<int>();]]>
        /// </code>
        /// </example>
        /// <typeparam name="T">Generic type</typeparam>
        /// <returns>Return the default value</returns>
        public static T GetDefaultValue<T>()
        {
            // Builds and compiles an expression on every call, so calling this in a hot path pays
            // for compilation each time.
            Expression<Func<T>> e = Expression.Lambda<Func<T>>(Expression.Default(typeof(T)));
            return e.Compile()();
        }
        /// <summary>
        /// Generic type for return default value from System.Type
        /// </summary>
        /// <example>
        /// <code>
        /// <![CDATA[int validate = typeof(int).GetDefaultValue();]]>
        /// </code>
        /// </example>
        /// <param name="type">Type object</param>
        /// <returns>Return the default value for the current type</returns>
        public static object GetDefaultValue(this Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            // Boxes the default through a Convert node, so value types come back boxed, for
            // example 0 for int, and reference types come back as null.
            Expression<Func<object>> e = Expression.Lambda<Func<object>>(Expression.Convert(Expression.Default(type), typeof(object)));
            return e.Compile()();
        }
    }
}
