/*
 * Enables or disables a preference editor, and shows or hides it, from the flags of its parameter.
 * On each Loaded event, a Parameter that implements IMiniParameterExt sets IsEnabled from
 * IsEditable and Visibility from IsDisplay (Collapsed when false). Any other value, including
 * null, leaves both as they are.
 */
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Interfaces;

namespace QuabeNor
{

    public class MyDisplayPreferenceItem : UserControl
    {

        /// <summary>
        /// Binds two-way by default, so a binding without an explicit Mode writes back to its
        /// source.
        /// </summary>
        public static readonly DependencyProperty ParameterProperty = DependencyProperty.RegisterAttached("Parameter", typeof(object), typeof(MyDisplayPreferenceItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object Parameter
        {
            get
            {
                return GetValue(ParameterProperty);
            }
            set
            {
                SetValue(ParameterProperty, value);
            }
        }

        public MyDisplayPreferenceItem() => Loaded += loaded;

        private void loaded(object sender, RoutedEventArgs e)
        {
            IMiniParameterExt? parameter;

            parameter = Parameter as IMiniParameterExt;
            if (parameter != null)
            {
                IsEnabled = parameter.MiniParameter.IsEditable;
                Visibility = parameter.MiniParameter.IsDisplay ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
