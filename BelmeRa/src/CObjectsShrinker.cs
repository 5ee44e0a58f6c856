using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace TWS_WebSvcExtension
{
    /// <summary>
    /// Shrinks objects sent by the web service to the properties a client asks for
    /// (TWS_SearchPeopleShrinked): every other public writable property is reset to its type's
    /// default, so it is left out or sent empty.
    /// </summary>
    public static class CObjectsShrinker
    {
        /// <summary>
        /// objs is one object or a collection of them (each element is shrunk). Property names
        /// compare without case; with no names given, nothing is changed.
        /// </summary>
        public static void KeepProperties(ref object objs, string[] keepProperties)
        {
            if (objs == null || keepProperties == null || keepProperties.Length == 0)
            {
                return;
            }
            IEnumerable items = objs as IEnumerable;
            if (items == null || objs is string)
            {
                items = new[] { objs };
            }
            foreach (object item in items)
            {
                if (item == null)
                {
                    continue;
                }
                foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!property.CanWrite || property.GetIndexParameters().Length > 0
                        || keepProperties.Any(k => string.Equals(k, property.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    property.SetValue(item, property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null);
                }
            }
        }
    }
}
