/*
 * A control that carries one dependency property holding a boolean mini-parameter, so templates or
 * bindings can read and set it.
 */
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Interfaces;

namespace QuabeNor.Components
{
    public class MyLogConfiguration : Control
    {
        #region Properties

        /// <summary>
        /// Registered as attached with a null default and no change callback, so setting it only
        /// stores the value.
        /// </summary>
        public static readonly DependencyProperty ActiveParameterProperty = DependencyProperty.RegisterAttached(nameof(ActiveParameter), typeof(IMiniParameterExt<bool>), typeof(MyLogConfiguration), new FrameworkPropertyMetadata(null));
        public IMiniParameterExt<bool> ActiveParameter
        {
            get => (IMiniParameterExt<bool>)GetValue(ActiveParameterProperty);
            set => SetValue(ActiveParameterProperty, value);
        }

        #endregion
    }
}
