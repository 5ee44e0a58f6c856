/*
 * Blends the brush properties named in PropertyValue with a color taken from the element's parent
 * once the element has loaded. The Loaded handler splits the names on '|', reads each property by
 * reflection, passes its color and the parent color to BlendingManager.Blending, and writes the
 * result back.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using QuabeNor.Theme;
using TWS_Logger;

namespace QuabeNor.Behavior
{
    public class BlendingBehavior : DependencyObject
    {
        #region Properties

        /// <summary>
        /// Registered with FrameworkElement as the owner type. An element that is already loaded
        /// when the value changes blends only at its next Loaded event.
        /// </summary>
        public static readonly DependencyProperty PropertyValueProperty = DependencyProperty.RegisterAttached("PropertyValue", typeof(string), typeof(FrameworkElement), new PropertyMetadata(null, onChangePropertyValue));

        public static string GetPropertyValue(DependencyObject obj)
        {
            return (string)obj.GetValue(PropertyValueProperty);
        }

        public static void SetPropertyValue(DependencyObject obj, string value)
        {
            obj.SetValue(PropertyValueProperty, value);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each non-null change attaches a single Loaded handler, which detaches itself after
        /// blending once.
        /// </summary>
        private static void onChangePropertyValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement && e.NewValue != null)
            {
                ((FrameworkElement)d).Loaded -= frameworkElement_Loaded;
                ((FrameworkElement)d).Loaded += frameworkElement_Loaded;
            }
        }

        private static void frameworkElement_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement fe)
            {
                fe.Loaded -= frameworkElement_Loaded;
                // The parent is cast to FrameworkElement, so a parent of another type throws here.
                var parentColor = BlendingManager.GetParentColor((FrameworkElement)fe.Parent);

                var propertyString = GetPropertyValue(fe);

                if (!string.IsNullOrEmpty(propertyString))
                {
                    // Example: "Background|Foreground" blends both brushes; a name that the
                    // element's type lacks is skipped.
                    var properties = propertyString.Split('|');

                    foreach (var property in properties)
                    {
                        PropertyInfo p = fe.GetType().GetProperty(property);

                        // Only properties declared exactly as Brush qualify, and only a
                        // SolidColorBrush value is blended.
                        if (p != null && p.PropertyType == typeof(Brush) && p.GetValue(fe) is SolidColorBrush el)
                        {
                            var newEl = BlendingManager.Blending(el.Color, parentColor);

                            p.SetValue(fe, newEl);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
