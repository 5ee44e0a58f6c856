using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using BelteVel.StatsManager;

namespace BelteVel.StatsViews
{
    // The helpers that DisplayStatsPreferences.xaml names in this namespace.

    /// <summary>
    /// Attached properties of a text box: the text shown while it is empty (a DatePickerTextBox
    /// shows it in its watermark part) and the style of that text.
    /// </summary>
    public static class AttachedProperties
    {
        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.RegisterAttached("Placeholder", typeof(string), typeof(AttachedProperties), new PropertyMetadata(null, onPlaceholderChanged));

        public static readonly DependencyProperty PlaceholderStyleProperty =
            DependencyProperty.RegisterAttached("PlaceholderStyle", typeof(Style), typeof(AttachedProperties), new PropertyMetadata(null, onPlaceholderChanged));

        public static string GetPlaceholder(DependencyObject d) => (string)d.GetValue(PlaceholderProperty);
        public static void SetPlaceholder(DependencyObject d, string value) => d.SetValue(PlaceholderProperty, value);
        public static Style GetPlaceholderStyle(DependencyObject d) => (Style)d.GetValue(PlaceholderStyleProperty);
        public static void SetPlaceholderStyle(DependencyObject d, Style value) => d.SetValue(PlaceholderStyleProperty, value);

        private static void onPlaceholderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                textBox.Loaded -= onLoaded;
                textBox.Loaded += onLoaded;
                apply(textBox);
            }
        }

        private static void onLoaded(object sender, RoutedEventArgs e)
        {
            apply((TextBox)sender);
        }

        private static void apply(TextBox textBox)
        {
            if (textBox.Template?.FindName("PART_Watermark", textBox) is ContentControl watermark)
            {
                watermark.Content = new TextBlock { Text = GetPlaceholder(textBox) ?? string.Empty, Style = GetPlaceholderStyle(textBox) };
            }
        }
    }

    /// <summary>True gives Visible, anything else Collapsed.</summary>
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility v && v == Visibility.Visible;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }

    /// <summary>
    /// Whether the grouping is the SGroupBy named by the parameter (e.g. YEAR); back, true gives
    /// that grouping and false leaves the source as it is.
    /// </summary>
    public class GroupByToBool : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is SGroupBy groupBy && groupBy.Value != null && groupBy == named(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? (object)named(parameter) : Binding.DoNothing;
        }

        private static SGroupBy named(object parameter)
        {
            FieldInfo field = typeof(SGroupBy).GetField(parameter as string ?? string.Empty, BindingFlags.Public | BindingFlags.Static);
            return field != null ? (SGroupBy)field.GetValue(null) : new SGroupBy();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }

    /// <summary>A pie series is shown only when its values hold something above zero.</summary>
    public class PieSeriesValuesToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return PieSeriesNbToVisibilityConverter.HasValue(value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }

    /// <summary>
    /// The series of a count (a number, or values holding one) is shown only when the count is
    /// above zero.
    /// </summary>
    public class PieSeriesNbToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return HasValue(value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool HasValue(object value)
        {
            if (value is IEnumerable values && !(value is string))
            {
                return values.Cast<object>().Any(HasValue);
            }
            return value != null && value is IConvertible && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) > 0;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }

    /// <summary>The filter panel under the profile and gateway options: nothing in it yet.</summary>
    public class DisplayFilter : UserControl
    {
    }
}
