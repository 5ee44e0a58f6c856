/*
 * Shows contact details inside a template whose part named "border" can be drawn with or without
 * an outline. DisplayBorder defaults to true and sets that part's thickness to 1 or 0. Contact,
 * CommandMakeCall and Scale (default 1) are only stored here. DisplayBorder can change before the
 * template exists, so OnApplyTemplate applies the current value again once the part is found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZenvoTec;

namespace QuabeNor
{
    public class MyInfocardContactDetails : Control
    {
        private Border _border;
        public static readonly DependencyProperty ContactProperty = DependencyProperty.RegisterAttached("Contact", typeof(CContactExt), typeof(MyInfocardContactDetails), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandMakeCallProperty = DependencyProperty.RegisterAttached("CommandMakeCall", typeof(ICommand), typeof(MyInfocardContactDetails), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The change callback runs only when the value changes, not for the default. The initial
        /// true therefore takes effect through OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty DisplayBorderProperty = DependencyProperty.RegisterAttached("DisplayBorder", typeof(bool), typeof(MyInfocardContactDetails), new PropertyMetadata(true, onUpdateDisplayBorder));

        public static readonly DependencyProperty ScaleProperty = DependencyProperty.RegisterAttached("Scale", typeof(double), typeof(MyInfocardContactDetails), new PropertyMetadata(1d));

        /// <summary>
        /// Passes the static property callback on to the instance whose value changed.
        /// </summary>
        private static void onUpdateDisplayBorder(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MyInfocardContactDetails)d).updateBorder((bool)e.NewValue);
        }

        public ICommand CommandMakeCall
        {
            get
            {
                return (ICommand)GetValue(CommandMakeCallProperty);
            }
            set
            {
                SetValue(CommandMakeCallProperty, value);
            }
        }

        public bool DisplayBorder
        {
            get
            {
                return (bool)GetValue(DisplayBorderProperty);
            }
            set
            {
                SetValue(DisplayBorderProperty, value);
            }
        }

        public double Scale
        {
            get
            {
                return (double)GetValue(ScaleProperty);
            }
            set
            {
                SetValue(ScaleProperty, value);
            }
        }

        public CContactExt Contact
        {
            get
            {
                return (CContactExt)GetValue(ContactProperty);
            }
            set
            {
                SetValue(ContactProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without an element named "border" yields null here, and updateBorder then
            // does nothing.
            _border = (Border)GetTemplateChild("border");
            updateBorder(DisplayBorder);
        }

        private void updateBorder(bool display)
        {
            // _border is null until the template is applied, so calls made before then are
            // skipped.
            if (_border != null)
            {
                if (display)
                {
                    _border.BorderThickness = new Thickness(1);
                }
                else
                {
                    _border.BorderThickness = new Thickness(0);
                }
            }
        }
    }
}
