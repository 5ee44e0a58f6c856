/*
 * Turns an enum value into display text: the first Description attribute on its field when one
 * exists, otherwise the value's own name.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Telvirex.TWS.Server.TWS_GenericServices.Helpers
{
    public static class EnumExtensions
    {
        public static string GetEnumDescription(this Enum value)
        {
            try
            {
                DescriptionAttribute[] descriptions = (DescriptionAttribute[])value.GetType().
                    GetField(value.ToString()).
                    GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);

                return descriptions != null && descriptions.Any()
                    ? descriptions.First().Description
                    : value.ToString();
            }
            catch
            {
                // A value with no matching named field, such as a combined flags value or an
                // undefined number, makes GetField return null, so the chained call throws and
                // ends here.
                return value.ToString();
            }
        }
    }
}
