/*
 * Hosts an icon whose brush properties Color and Color1 to Color4 are blended against the theme.
 * After the template is applied, and again on Loaded, UpdateColor uses reflection to find every
 * public property whose name starts with Color and replaces each solid brush with the blended one.
 * With UseInButton set, Color is first bound to the Background of the nearest enclosing Button, so
 * the icon follows that button's colour. Update() blends against this control and Update(Color)
 * against a given colour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;

namespace QuabeNor
{
    public class MyIconControl : ContentControl, IBlending
    {
        public bool BlendingMode
        {
            get { return (bool) GetValue(BlendingModeProperty); }
            set { this.SetValue(BlendingModeProperty, value);}
        }
        /// <summary>
        /// Default true; when false, UpdateColor changes nothing.
        /// </summary>
        public static readonly DependencyProperty BlendingModeProperty = DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyIconControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public System.Windows.Media.Brush Color
        {
            get { return (System.Windows.Media.Brush)this.GetValue(ColorProperty); }
            // SetCurrentValue keeps any binding on the property, so the UseInButton binding and
            // XAML bindings survive blending; the blended value lasts until the bound source next
            // changes.
            set { this.SetCurrentValue(ColorProperty, value);}
        }
        public static readonly DependencyProperty ColorProperty = DependencyProperty.RegisterAttached("Color", typeof(System.Windows.Media.Brush), typeof(MyIconControl), new PropertyMetadata(null, onSelectedColorChanged));

        public System.Windows.Media.Brush Color1
        {
            get { return (System.Windows.Media.Brush)this.GetValue(Color1Property); }
            set { this.SetCurrentValue(Color1Property, value);}
        }
        public static readonly DependencyProperty Color1Property = DependencyProperty.RegisterAttached("Color1", typeof(System.Windows.Media.Brush), typeof(MyIconControl), new PropertyMetadata(null, onSelectedColorChanged));

        public System.Windows.Media.Brush Color2
        {
            get { return (System.Windows.Media.Brush)this.GetValue(Color2Property); }
            set { this.SetCurrentValue(Color2Property, value);}
        }
        public static readonly DependencyProperty Color2Property = DependencyProperty.RegisterAttached("Color2", typeof(System.Windows.Media.Brush), typeof(MyIconControl), new PropertyMetadata(null, onSelectedColorChanged));

        public System.Windows.Media.Brush Color3
        {
            get { return (System.Windows.Media.Brush)this.GetValue(Color3Property); }
            set { this.SetCurrentValue(Color3Property, value);}
        }
        public static readonly DependencyProperty Color3Property = DependencyProperty.RegisterAttached("Color3", typeof(System.Windows.Media.Brush), typeof(MyIconControl), new PropertyMetadata(null, onSelectedColorChanged));

        public System.Windows.Media.Brush Color4
        {
            get { return (System.Windows.Media.Brush)this.GetValue(Color4Property); }
            set { this.SetCurrentValue(Color4Property, value);}
        }
        public static readonly DependencyProperty Color4Property = DependencyProperty.RegisterAttached("Color4", typeof(System.Windows.Media.Brush), typeof(MyIconControl), new PropertyMetadata(null, onSelectedColorChanged));

        public bool UseInButton
        {
            get { return (bool) GetValue(UseInButtonProperty); }
            set { this.SetValue(UseInButtonProperty, value); }
        }
        /// <summary>
        /// Read only on Loaded; turning it on later does not create the binding.
        /// </summary>
        public static readonly DependencyProperty UseInButtonProperty = DependencyProperty.RegisterAttached("UseInButton", typeof(bool), typeof(MyIconControl), new PropertyMetadata(false));
        
        private static void onSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public MyIconControl()
        {
            Loaded += MyIconControl_Loaded;
        }

        /// <summary>
        /// Blends the colours as soon as the template exists; Loaded runs UpdateColor again on
        /// whatever colours are current then.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Update();
        }

        private void MyIconControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception from binding or blending is swallowed silently.
            try
            {
                if (UseInButton)
                {
                    Binding bind = new Binding("Background");
                    // Ancestor level 1 picks the closest Button up the tree; with no Button above,
                    // the binding yields no value.
                    bind.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Button), 1);
                    this.SetBinding(ColorProperty, bind);
                }

                Update();
            }
            catch
            {

            }
        }

        public void Update()
        {
            UpdateColor();
        }

        public void Update(Color backgroundColor)
        {            
            UpdateColor(backgroundColor);
        }

        /// <summary>
        /// A null background means blend against this control; otherwise blend against the given
        /// colour.
        /// </summary>
        public void UpdateColor(Color? background = null)
        {
            if (BlendingMode)
            {
                // GetType() returns the runtime type, so public properties of a subclass whose
                // names start with Color are included too.
                IEnumerable<PropertyInfo> properties = this.GetType().GetProperties().Where(u => u.Name.StartsWith("Color"));
                foreach (PropertyInfo property in properties)
                {
                    object v = property.GetValue(this);
                    if (v is SolidColorBrush)
                    {
                        // Only solid brushes are blended; null properties and other brushes, such
                        // as gradients, are skipped.
                        Color col = ((SolidColorBrush)v).Color;
                        SolidColorBrush sb = null;
                        if (background == null)
                        {
                            sb = BlendingManager.Blending(col, this);
                        }
                        else
                        {
                            sb = BlendingManager.Blending(col, background.Value);
                        }

                        // Writes through the CLR setter, which uses SetCurrentValue, so bindings
                        // on these properties stay in place.
                        property.SetValue(this, sb);
                    }
                }
            }
        }
    }
}
