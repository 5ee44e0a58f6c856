/*
 * Extends the WPF check box with theme colour blending, an extra enable switch and automatic
 * binding to a parameter object. When the control loads, it blends a solid Foreground if
 * BlendingMode is set. If Parameter implements IMiniParameterExt, it then takes its enabled state
 * and visibility from that parameter's MiniParameter and binds IsChecked two-way to the
 * parameter's TypedValue. IsMyEnabled and the parameter's IsEditable are combined in one helper,
 * which leaves IsEnabled alone whenever IsEnabled is bound. InvertCheckStateOrder reverses the
 * order in which clicks cycle through the check states.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace QuabeNor
{
    public class MyCheckBox : CheckBox, IBlending
    {
        public bool BlendingMode
        {
            get { return (bool) GetValue(BlendingModeProperty); }
            set { SetValue(BlendingModeProperty, value); }
        }
        /// <summary>
        /// Default true; read only when the control loads, so changing it later does not reblend by
        /// itself.
        /// </summary>
        public static readonly DependencyProperty BlendingModeProperty = DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyCheckBox), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public bool IsMyEnabled
        {
            get { return (bool) GetValue(IsMyEnabledProperty); }
            set { SetValue(IsMyEnabledProperty, value); }
        }
        /// <summary>
        /// Default true and two-way by default; each bool change is forwarded to enabled, which may
        /// still narrow the result by the parameter's IsEditable.
        /// </summary>
        public static readonly DependencyProperty IsMyEnabledProperty = DependencyProperty.RegisterAttached("IsMyEnabled", typeof(bool), typeof(MyCheckBox), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onIsMyEnabledChanged));

        static void onIsMyEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyCheckBox sender = d as MyCheckBox;
            if (sender != null)
            {
                bool value;
                object obj = e.NewValue;
                if (obj is bool)
                {
                    value = (bool)obj;
                    sender.enabled(value);
                }
            }
        }

        public object Parameter
        {
            get { return GetValue(ParameterProperty); }
            set { SetValue(ParameterProperty, value); }
        }
        /// <summary>
        /// Only an IMiniParameterExt value has any effect; any other non-null object is ignored
        /// when the control loads.
        /// </summary>
        public static readonly DependencyProperty ParameterProperty = DependencyProperty.RegisterAttached("Parameter", typeof(object), typeof(MyCheckBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public IValueConverter ParameterConverter
        {
            get { return (IValueConverter) GetValue(ParameterConverterProperty); }
            set { SetValue(ParameterConverterProperty, value); }
        }
        /// <summary>
        /// Converter for the IsChecked binding to TypedValue; read once when the binding is built
        /// on load, so a later change does not alter the existing binding.
        /// </summary>
        public static readonly DependencyProperty ParameterConverterProperty = DependencyProperty.RegisterAttached("ParameterConverter", typeof(IValueConverter), typeof(MyCheckBox));
        
        /// <summary>
        /// Plain CLR property, so it can be set as a literal in XAML but cannot be data-bound;
        /// passed as ConverterParameter of the same binding.
        /// </summary>
        public object ParameterConverterParameter { get; set; }

        public bool InvertCheckStateOrder
        {
            get { return (bool) GetValue(InvertCheckStateOrderProperty); }
            set { SetValue(InvertCheckStateOrderProperty, value); }
        }
        /// <summary>
        /// When true, OnToggle cycles checked, unchecked, indeterminate (three-state only),
        /// checked, instead of the base order.
        /// </summary>
        public static readonly DependencyProperty InvertCheckStateOrderProperty = DependencyProperty.Register("InvertCheckStateOrder", typeof(bool), typeof(MyCheckBox), new UIPropertyMetadata(false));

        public MyCheckBox()
        {
            Loaded += loaded;
        }

        /// <summary>
        /// Blends Foreground against this control whether or not BlendingMode is set; a non-solid
        /// Foreground is left as is.
        /// </summary>
        public void Update()
        {            
            blending();
        }

        public void Update(Color backgroundColor)
        {
            if (this.Foreground is SolidColorBrush)
            {
                Color col = (this.Foreground as SolidColorBrush).Color;
                Foreground = BlendingManager.Blending(col, backgroundColor);
            }
        }

        /// <summary>
        /// Loaded can fire again when the control re-enters a visual tree, so these steps repeat,
        /// each reblending the current Foreground and recreating the binding. Exceptions are logged
        /// and not rethrown.
        /// </summary>
        private void loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.BlendingMode)
                {
                    this.blending();
                }

                if (this.Parameter != null)
                {
                    IMiniParameterExt obj = this.Parameter as IMiniParameterExt;
                    if (obj != null)
                    {
                        // Passes IsMyEnabled, so an enabled box is narrowed to the
                        // parameter's IsEditable and a box with IsMyEnabled false stays disabled.
                        this.enabled(this.IsMyEnabled);

                        // Collapsed rather than Hidden, so a parameter that is not displayed takes
                        // no layout space.
                        this.Visibility = obj.MiniParameter.IsDisplay ? Visibility.Visible : Visibility.Collapsed;

                        Binding bind = new Binding("TypedValue");
                        bind.Source = this.Parameter;
                        bind.Mode = BindingMode.TwoWay;
                        bind.Converter = this.ParameterConverter;
                        bind.ConverterParameter = this.ParameterConverterParameter;
                        bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        // PropertyChanged pushes each click to TypedValue at once; the new binding
                        // replaces any IsChecked value set earlier.
                        this.SetBinding(CheckBox.IsCheckedProperty, bind);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// A binding on IsEnabled takes precedence, and in that case nothing is written. Otherwise
        /// false always disables. True enables, or with an IMiniParameterExt parameter uses its
        /// IsEditable, so IsMyEnabled true with IsEditable false gives a disabled box.
        /// </summary>
        private void enabled(bool isEnabled)
        {
            if (this.GetBindingExpression(IsEnabledProperty) == null)
            {
                if (isEnabled)
                {
                    if (this.Parameter != null)
                    {
                        IMiniParameterExt obj = this.Parameter as IMiniParameterExt;
                        if (obj != null)
                        {
                            this.IsEnabled = obj.MiniParameter.IsEditable;
                            return;
                        }
                    }

                    this.IsEnabled = true;
                }
                else
                {
                    this.IsEnabled = false;
                }
            }
        }

        private void blending()
        {
            if (this.Foreground is SolidColorBrush)
            {
                Color col = (this.Foreground as SolidColorBrush).Color;
                Foreground = BlendingManager.Blending(col, this);
            }
        }

        /// <summary>
        /// Example with InvertCheckStateOrder and IsThreeState both true: checked goes to
        /// unchecked, unchecked to indeterminate, and indeterminate to checked. With IsThreeState
        /// false, checked and unchecked simply alternate.
        /// </summary>
        protected override void OnToggle()
        {
            if (InvertCheckStateOrder)
            {
                if (this.IsChecked == true)
                {
                    this.IsChecked = false;
                }
                else if (this.IsChecked == false)
                {
                    this.IsChecked = (this.IsThreeState ? default(bool?) : true);
                }
                else
                {

                    this.IsChecked = true;
                }
            }
            else
                base.OnToggle();
        }
    }
}
