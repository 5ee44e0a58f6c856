/*
 * A check box that blends a solid Foreground against the theme and, on load, takes its enabled
 * state, visibility and checked value from an IMiniParameterExt parameter. Update and
 * Update(Color) let the theme reblend it later, while the checked value stays bound two-way to the
 * parameter's TypedValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Localizing;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace QuabeNor
{
    public class MyCheckBox2 : CheckBox, IBlending
    {
        public bool BlendingMode
        {
            get { return (bool)GetValue(BlendingModeProperty); }
            set { SetValue(BlendingModeProperty, value); }
        }
        /// <summary>
        /// Default true; checked only when the control loads.
        /// </summary>
        public static readonly DependencyProperty BlendingModeProperty = DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyCheckBox2), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public object Parameter
        {
            get { return GetValue(ParameterProperty); }
            set { SetValue(ParameterProperty, value); }
        }
        public static readonly DependencyProperty ParameterProperty = DependencyProperty.RegisterAttached("Parameter", typeof(object), typeof(MyCheckBox2), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public IValueConverter ParameterConverter
        {
            get { return (IValueConverter)GetValue(ParameterConverterProperty); }
            set { SetValue(ParameterConverterProperty, value); }
        }
        public static readonly DependencyProperty ParameterConverterProperty = DependencyProperty.RegisterAttached("ParameterConverter", typeof(IValueConverter), typeof(MyCheckBox2));

        /// <summary>
        /// Plain CLR property, so it cannot be data-bound; used as ConverterParameter for the
        /// IsChecked binding.
        /// </summary>
        public object ParameterConverterParameter { get; set; }
        public MyCheckBox2()
        {
            Loaded += loaded;
        }

        /// <summary>
        /// Blends against this control whether or not BlendingMode is set.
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
        /// Runs on every Loaded event; exceptions from blending or binding are not caught here.
        /// </summary>
        private void loaded(object sender, RoutedEventArgs e)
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
                    // Assigned directly, with no check for a binding on IsEnabled, so IsEditable
                    // alone decides; there is no separate enable switch.
                    this.IsEnabled = obj.MiniParameter.IsEditable;

                    // Collapsed, so a parameter that is not displayed takes no layout space.
                    this.Visibility = obj.MiniParameter.IsDisplay ? Visibility.Visible : Visibility.Collapsed;

                    Binding bind = new Binding("TypedValue");
                    bind.Source = this.Parameter;
                    bind.Mode = BindingMode.TwoWay;
                    bind.Converter = this.ParameterConverter;
                    bind.ConverterParameter = this.ParameterConverterParameter;
                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    // Two-way with PropertyChanged, so every click is written to TypedValue at
                    // once and changes to TypedValue update the box.
                    this.SetBinding(CheckBox.IsCheckedProperty, bind);
                }
            }
        }

        /// <summary>
        /// Foreground brushes that are not solid are left unchanged.
        /// </summary>
        private void blending()
        {
            if (this.Foreground is SolidColorBrush)
            {
                Color col = (this.Foreground as SolidColorBrush).Color;
                Foreground = BlendingManager.Blending(col, this);
            }
        }
    }
}
