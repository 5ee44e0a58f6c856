/*
 * Multi-value converter that ignores its inputs and always returns its own class name as the text;
 * converting back throws NotImplementedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteVel.StatsHelpers
{
    public class GetNameFromDatesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return "GetNameFromDatesConverter";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
