using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data ;

namespace QuabeNor.Behavior
{
    /// <summary>
    /// Works only on TextBlock and only when UpperCase becomes true. Setting it back to false
    /// leaves the text as it is.
    /// </summary>
    public static class UpperTextBehavior
    {
        public static readonly DependencyProperty UpperCaseProperty =
            DependencyProperty.RegisterAttached("UpperCase", typeof(bool),
            typeof(UpperTextBehavior), new UIPropertyMetadata(default(bool),
                onUpperCaseChanged));

        public static bool GetUpperCase(DependencyObject obj)
        {
            return (bool)obj.GetValue(UpperCaseProperty);
        }

        public static void SetUpperCase(DependencyObject obj, bool value)
        {
            obj.SetValue(UpperCaseProperty, value);
        }

        static void onUpperCaseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (GetUpperCase(d))
            {
                if (d is TextBlock txt)
                {
                    if (BindingOperations.IsDataBound(txt, TextBlock.TextProperty))
                    {
                        // In the case of databinding set the converter,
                        // directly to the true binding mode.
                        Binding b = BindingOperations.GetBinding(txt, TextBlock.TextProperty);

                        if (b is Binding)
                        {
                            // Only the path is carried over, so the new binding resolves against
                            // the DataContext with the default mode.
                            Binding nb = new Binding(b.Path.Path);
                            nb.Converter = new QuabeNor.Helpers.ToUpperCaseConverter();

                            BindingOperations.SetBinding(txt, TextBlock.TextProperty, nb);
                        }
                        else
                        {

                            txt.Text = txt.Text.ToUpper();
                        }
                    }
                    else
                    {
                        // Unbound text is upper-cased once. Text assigned later is not changed.
                        txt.Text = txt.Text.ToUpper();
                    }
                }
            }
        }
    }
}
