/*
 * A radio button that, while IsOptional is true (the default), can be cleared by clicking it
 * again.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor
{
    public class MyOptionalRadioButton : MyRadioButton
    {
        public static DependencyProperty IsOptionalProperty = DependencyProperty.Register("IsOptional", typeof(bool), typeof(MyOptionalRadioButton), new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((MyOptionalRadioButton)obj).onIsOptionalChanged(args);
        }));

        public bool IsOptional
        {
            get
            {
                return (bool)GetValue(IsOptionalProperty);
            }
            set
            {
                SetValue(IsOptionalProperty, value); 
            }
        }

        private void onIsOptionalChanged(DependencyPropertyChangedEventArgs args)
        {

        }

        protected override void OnClick()
        {
            // IsChecked is read before base.OnClick checks the button, so it records whether the
            // button was already on. Example: a checked optional button clicked again ends up
            // unchecked, while an unchecked one ends up checked as usual.
            bool? myOptional = IsChecked;
            base.OnClick();
            if (IsOptional && myOptional==true)
            {
                IsChecked = false;
            }
        }
    }
}
