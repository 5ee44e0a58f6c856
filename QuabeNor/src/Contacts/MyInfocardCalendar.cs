/*
 * Content control whose DisplayPresenceTime reads ViewModelLocator.Parameters on every get and
 * raises no change notification.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DaldaLia;

namespace QuabeNor.Contacts
{
    public class MyInfocardCalendar : ContentControl
    {
        public bool DisplayPresenceTime
        {
            get
            {
                return ViewModelLocator.Parameters.DisplayPresenceTime.TypedValue;
            }
        }

        public MyInfocardCalendar()
        {
        }
    }
}
