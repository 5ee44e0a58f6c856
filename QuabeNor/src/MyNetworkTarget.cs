/*
 * A log-configuration control for a network target that adds two parameter properties, IpParameter
 * and PortParameter. Each is an IMiniParameterExt<string> that defaults to null. The class never
 * reads either property itself, and OnApplyTemplate only defers to MyLogConfiguration. Any use of
 * the two values therefore happens through bindings or the base class.
 */
using System.Windows;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using QuabeNor.Components;
using TWS_Logger;
using ZenvoTec.Interfaces;

namespace QuabeNor
{
    public class MyNetworkTarget : MyLogConfiguration
    {
        private MyTextBox _ip;

        private MyTextBox _port;

        /// <summary>
        /// Registered as an attached property, but read here only through the instance wrapper
        /// below.
        /// </summary>
        public static readonly DependencyProperty IpParameterProperty = DependencyProperty.RegisterAttached("IpParameter", typeof(IMiniParameterExt<string>), typeof(MyNetworkTarget), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty PortParameterProperty = DependencyProperty.RegisterAttached("PortParameter", typeof(IMiniParameterExt<string>), typeof(MyNetworkTarget), new FrameworkPropertyMetadata(null));

        public IMiniParameterExt<string> IpParameter
        {
            get
            {
                return (IMiniParameterExt<string>)GetValue(IpParameterProperty);
            }
            set
            {
                SetValue(IpParameterProperty, value);
            }
        }

        public IMiniParameterExt<string> PortParameter
        {
            get
            {
                return (IMiniParameterExt<string>)GetValue(PortParameterProperty);
            }
            set
            {
                SetValue(PortParameterProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
    }
}
