using System.Windows;
using ZenvoTec;

namespace QuabeNor.Contacts
{
    /// <summary>
    /// Contact list with a selection count.
    /// </summary>
    public class MySelectionExt : MyContactsList
    {
        /// <summary>
        /// The selection count as text, registered as a string defaulting to "0" like its wrapper.
        /// </summary>
        public static readonly DependencyProperty CountSelectionProperty = DependencyProperty.RegisterAttached("CountSelection", typeof(string), typeof(MySelectionExt), new PropertyMetadata("0"));

        public string CountSelection
        {
            get
            {
                return (string)GetValue(CountSelectionProperty);
            }
            set
            {
                SetValue(CountSelectionProperty, value);
            }
        }

        public MySelectionExt() : base()
        {
        }
    }
}
