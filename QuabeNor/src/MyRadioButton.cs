/*
 * A radio button that can show a localized label and can drive its checked state from a parameter
 * object. On Loaded it resolves LocalizedText through LangHelper and follows language changes, and
 * it blends its foreground. When Parameter is set, it takes enabled state and visibility from the
 * underlying MiniParameter and binds IsChecked two-way to the parameter's TypedValue through the
 * optional converter. Unloaded removes both lifecycle handlers.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace QuabeNor
{
    public class MyRadioButton : RadioButton, IBlending
    {
        /* Description des proriétés de dépendance */

        public static readonly DependencyProperty ParameterProperty =
            DependencyProperty.RegisterAttached("Parameter", typeof(IMiniParameterExt), typeof(MyRadioButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ParameterConverterProperty =
            DependencyProperty.RegisterAttached("ParameterConverter", typeof(IValueConverter), typeof(MyRadioButton));

        public static readonly DependencyProperty LocalizedTextProperty =
            DependencyProperty.Register("LocalizedText", typeof(string), typeof(MyRadioButton));

        public static readonly DependencyProperty BlendingModeProperty =
            DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyRadioButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public bool BlendingMode
        {
            get => (bool)GetValue(BlendingModeProperty);
            set => SetValue(BlendingModeProperty, value);
        }

        public IMiniParameterExt Parameter
        {
            get => (IMiniParameterExt)GetValue(ParameterProperty);
            set => SetValue(ParameterProperty, value);
        }

        public IValueConverter ParameterConverter
        {
            get => (IValueConverter)GetValue(ParameterConverterProperty);
            set => SetValue(ParameterConverterProperty, value);
        }

        public string LocalizedText
        {
            get => (string)GetValue(LocalizedTextProperty);
            set => SetValue(LocalizedTextProperty, value);
        }
        /// <summary>
        /// A plain property rather than a dependency property, so it cannot be bound and must be
        /// set before Loaded to reach the IsChecked binding.
        /// </summary>
        public object ParameterConverterParameter { get; set; }

        public MyRadioButton()
        {
            Loaded += loaded;
            Unloaded += onUnloaded;
        }

        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            // After this, a later Loaded no longer runs loaded, so the label, blending and binding
            // set up the first time are not built again; the language subscription is not removed
            // here.
            Loaded -= loaded;
            Unloaded -= onUnloaded;
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A missing key is shown between asterisks in red: LocalizedText Save with no
                // matching string shows *Save*, and no language subscription is taken for it.
                if (!string.IsNullOrWhiteSpace(LocalizedText))
                {
                    if (LangHelper.ExistsString(LocalizedText))
                    {
                        CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);

                        Content = LangHelper.GetString(LocalizedText);
                    }
                    else
                    {
                        Content = $"*{LocalizedText}*";
                        Foreground = Brushes.Red;
                    }
                }

                // blending checks BlendingMode again and also requires a solid foreground, so the
                // red brush set above is blended as well.
                if (BlendingMode)
                {
                    blending();
                }

                if (Parameter != null)
                {
                    var miniparameter = Parameter as IMiniParameterExt;

                    if (miniparameter != null)
                    {
                        // Enabled state and visibility are read once at load and are not refreshed
                        // when the parameter changes later.
                        IsEnabled = miniparameter.MiniParameter.IsEditable;
                        Visibility = miniparameter.MiniParameter.IsDisplay ? Visibility.Visible : Visibility.Collapsed;

                        var binding = new Binding("TypedValue")
                        {
                            Source = Parameter,
                            Mode = BindingMode.TwoWay,
                            Converter = ParameterConverter,
                            ConverterParameter = ParameterConverterParameter,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged //Contraint le control à se mettre à jour à chaque frappe
                        };

                        // Replaces any IsChecked value or binding set earlier; with
                        // ParameterConverter null, TypedValue is bound without conversion.
                        SetBinding(IsCheckedProperty, binding);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onLanguageChanged(string obj)
        {
            // Subscribed only when the key existed at load, so this lookup uses a key that was
            // found then.
            Content = LangHelper.GetString(LocalizedText);
        }

        public void Update()
        {
            blending();
        }

        public void Update(Color backgroundColor)
        {
        }

        private void blending()
        {
            if (Foreground is SolidColorBrush && BlendingMode)
            {
                Color colorpolicies = ((SolidColorBrush)Foreground).Color;
                Foreground = BlendingManager.Blending(colorpolicies, this);
            }
        }
    }
}
