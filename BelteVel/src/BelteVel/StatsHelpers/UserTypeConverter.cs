/*
 * Two-way converter between an SUserType and its integer Value, the user-type counterpart of the
 * call-type converter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using ZenvoTec.Extensions;

namespace BelteVel.StatsHelpers
{
    public class UserTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ( value is StatsManager.SUserType)
            {
                return ((StatsManager.SUserType)value).Value;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                int callTypeValue = (int)value;
                // Picks the first static SUserType field, as listed by the GetStaticFieldValues
                // extension, whose Value equals the incoming int.
                var callTypekvp = (new BelteVel.StatsManager.SUserType()).GetStaticFieldValues<BelteVel.StatsManager.SUserType>().FirstOrDefault(u => u.Value.Value == callTypeValue);
                return callTypekvp.Value;
            }
            // Input that is not an int, null included, yields a new SUserType.
            return (new BelteVel.StatsManager.SUserType());
        }
    }
}
