using System;
using System.Globalization;
using System.Windows.Data;

namespace QuabeNor.Helpers
{
    /// <summary>Shows a bound text in upper case (UpperTextBehavior).</summary>
    public class ToUpperCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString().ToUpper(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
