/*
 * Keeps the SidebarPreference parameter and a group of MyRadioButton controls in sync, using each
 * button's Name as the stored value: loading checks the button whose name matches, checking writes
 * its name.
 */
using System.Windows;
using System.Windows.Controls;
using QuabeNor;
using ZenvoTec;
using DaldaLia;

namespace TWS_Preferences.Items
{
    public partial class Pref_DisplayOptions
    {
        public Pref_DisplayOptions()
        {
            InitializeComponent();
        }

        private void MyHyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void onRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            MyRadioButton element = sender as MyRadioButton;

            // Writes only when the name differs, so a button checked during load does not reassign
            // the same value.
            if (element != null && ViewModelLocator.Parameters.SidebarPreference.TypedValue != element.Name)
                ViewModelLocator.Parameters.SidebarPreference.TypedValue = element.Name;
        }

        private void onRadioButtonLoaded(object sender, RoutedEventArgs e)
        {
            MyRadioButton element = sender as MyRadioButton;

            if (element != null && ViewModelLocator.Parameters.SidebarPreference.TypedValue == element.Name)
                element.IsChecked = true;
        }
    }
}
