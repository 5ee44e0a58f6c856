/*
 * A content control that carries a single string Text property, default null, and has no behaviour
 * of its own beyond storing that value.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor
{
    public class MyDisplayTimer : ContentControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(MyDisplayTimer), new PropertyMetadata(null));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
    }
}
