/*
 * Gives a TextBlock an attached UpperCase flag that upper-cases its text when the flag turns true.
 * Bound text gets its Text binding rebuilt with an upper-casing converter, chained after any
 * converter it already had, so every later source value is converted too. Unbound text is
 * converted once, in place.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data ;

namespace QuabeNor.Behavior
{
    /// <summary>
    /// Works only on TextBlock and only when UpperCase becomes true. Setting it back to false
    /// leaves the text as it is.
    /// </summary>
    public static class UpperTextBehavior
    {
        public static readonly DependencyProperty UpperCaseProperty =
            DependencyProperty.RegisterAttached("UpperCase", typeof(bool),
            typeof(UpperTextBehavior), new UIPropertyMetadata(default(bool),
                onUpperCaseChanged));

        public static bool GetUpperCase(DependencyObject obj)
        {
            return (bool)obj.GetValue(UpperCaseProperty);
        }

        public static void SetUpperCase(DependencyObject obj, bool value)
        {
            obj.SetValue(UpperCaseProperty, value);
        }

        static void onUpperCaseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This reads the new value, so a change to false does nothing.
            if (GetUpperCase(d))
            {
                if (d is TextBlock txt)
                {
                    if (BindingOperations.IsDataBound(txt, TextBlock.TextProperty))
                    {
                        // In the case of databinding set the converter,
                        // directly to the true binding mode.
                        Binding b = BindingOperations.GetBinding(txt, TextBlock.TextProperty);

                        // GetBinding returns null when Text is bound through something other than
                        // a plain Binding, such as a MultiBinding, and that case falls to the
                        // one-time upper-casing below.
                        if (b is Binding)
                        {
                            // The path, source and converter are carried over; the new binding
                            // uses the default mode.
                            Binding nb = new Binding { Path = b.Path };
                            // Only non-null source kinds are copied, because a Binding accepts at
                            // most one of Source, ElementName and RelativeSource.
                            if (b.Source != null) nb.Source = b.Source;
                            if (b.ElementName != null) nb.ElementName = b.ElementName;
                            if (b.RelativeSource != null) nb.RelativeSource = b.RelativeSource;
                            nb.ConverterParameter = b.ConverterParameter;
                            nb.ConverterCulture = b.ConverterCulture;
                            // With an existing converter that turns 5 into "five", the chained
                            // result is "FIVE".
                            nb.Converter = b.Converter == null
                                ? (IValueConverter)new QuabeNor.Helpers.ToUpperCaseConverter()
                                : new ChainedConverter(b.Converter, new QuabeNor.Helpers.ToUpperCaseConverter());

                            // SetBinding replaces the old binding on Text, so the new converter
                            // runs on every later source update.
                            BindingOperations.SetBinding(txt, TextBlock.TextProperty, nb);
                        }
                        else
                        {

                            txt.Text = txt.Text.ToUpper();
                        }
                    }
                    else
                    {
                        // Unbound text is upper-cased once. Text assigned later is not changed.
                        txt.Text = txt.Text.ToUpper();
                    }
                }
            }
        }

        /// <summary>
        /// Runs two converters in sequence: Convert goes first then second, and ConvertBack goes in
        /// reverse order.
        /// </summary>
        private sealed class ChainedConverter : IValueConverter
        {
            private readonly IValueConverter first;
            private readonly IValueConverter second;

            public ChainedConverter(IValueConverter first, IValueConverter second)
            {
                this.first = first;
                this.second = second;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The second converter receives a null parameter, so the ConverterParameter
                // reaches only the first converter.
                return second.Convert(first.Convert(value, targetType, parameter, culture), targetType, null, culture);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return first.ConvertBack(second.ConvertBack(value, targetType, null, culture), targetType, parameter, culture);
            }
        }
    }
}
