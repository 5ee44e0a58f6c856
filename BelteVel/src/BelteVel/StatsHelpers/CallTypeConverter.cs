/*
 * Two-way converter between an SCallType and its integer Value, so bindings can carry a call type
 * as an int.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using ZenvoTec.Extensions;
using BelteVel.StatsManager;

namespace BelteVel.StatsHelpers
{
    public class CallTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ( value is StatsManager.SCallType)
            {
                return ((StatsManager.SCallType)value).Value;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ( value is int )
            {
                int callTypeValue = (int)value;
                // Looks the int up among the static fields of SCallType returned by the
                // GetStaticFieldValues extension and takes the first one whose Value matches.
                var callTypekvp = (new BelteVel.StatsManager.SCallType()).GetStaticFieldValues<BelteVel.StatsManager.SCallType>().FirstOrDefault( u=> u.Value.Value == callTypeValue );
                return callTypekvp.Value;
            }
            // Any input that is not an int yields a freshly constructed SCallType.
            return (new BelteVel.StatsManager.SCallType());
        }
    }
}
