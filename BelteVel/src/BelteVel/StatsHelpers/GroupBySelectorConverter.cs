/*
 * Yields true when the bound SGroupBy's Value equals the text of the converter parameter and false
 * otherwise, e.g. SGroupBy.YEAR with parameter "CallYear" gives true; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteVel.StatsHelpers
{
    public class GroupBySelectorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is StatsManager.SGroupBy)
            {
                // The string comparison is ordinal and case-sensitive.
                if ( ( (StatsManager.SGroupBy)value ).Value == parameter.ToString() )
                    return true;
            }
            return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
