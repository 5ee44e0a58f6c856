/*
 * Value converter that turns a bound value into a bool: null, an empty string, an int below 1, or
 * a value equal to its type's default gives false, and anything else gives true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CefSharp.MinimalExample.Wpf.Converter
{
    public class ObjectToBoolConverter : IValueConverter
    {
        //Convert to Boolean
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            bool result = true;
            bool parameterMode = false;
            string conditionType = value?.GetType().FullName;
            // A parameter of "int" or "string" forces how the value is tested; any other parameter
            // is read as a bool, and "true" inverts the result. A non-string parameter leaves
            // inversion off.
            if (parameter != null)
            {
                switch (parameter.ToString().ToLower().Trim())
                {
                    case "int":
                        conditionType = "System.Int32";
                        break;
                    case "string":
                        conditionType = "System.String";
                        break;
                    default:
                        bool.TryParse(parameter as string, out parameterMode);
                        break;
                }
            }


            if (value == null)
            {
                result = false;
            }
            else switch (conditionType)
                {
                    case "System.String":
                        if (String.IsNullOrEmpty(value.ToString()))
                            result = false;
                        break;
                    case "System.Int32":
                        // With the "int" parameter, a value whose text is not an integer reads
                        // as 0, so it is false.
                        int.TryParse(value.ToString(), out int intValue);
                        if (intValue < 1)
                            result = false;
                        break;
                    // Other types are compared with their default, so false or 0.0 give false; a
                    // non-null reference value never equals its null default and gives true.
                    default:
                        var defaultValue = value.GetType().GetDefaultValue();
                        if (value.Equals(defaultValue)) result = false;
                        break;
                }
            return parameterMode ? !result : result;
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Hands the value back unchanged rather than mapping a bool to an object.
            return value;
        }
    }
}
