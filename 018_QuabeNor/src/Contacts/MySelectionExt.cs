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
        /// Registered as a string defaulting to "0", while the wrapper casts it to bool, so the
        /// wrapper getter throws.
        /// </summary>
        public static readonly DependencyProperty CountSelectionProperty = DependencyProperty.RegisterAttached("CountSelection", typeof(string), typeof(MySelectionExt), new PropertyMetadata("0"));

        public bool CountSelection
        {
            get
            {
                return (bool)GetValue(CountSelectionProperty);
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
