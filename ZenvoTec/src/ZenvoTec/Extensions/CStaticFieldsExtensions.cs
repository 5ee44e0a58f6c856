using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenvoTec.Extensions
{
    /// <summary>
    /// Reads the public static fields of an object's type (the named values of 023's SCallType and
    /// SUserType).
    /// </summary>
    public static class CStaticFieldsExtensions
    {
        /// <summary>
        /// The public static fields of obj's type that hold a T, as field name and value, in
        /// declaration order.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, T>> GetStaticFieldValues<T>(this object obj)
        {
            return obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(T))
                .Select(f => new KeyValuePair<string, T>(f.Name, (T)f.GetValue(null)))
                .ToList();
        }
    }
}
