/*
 * Code-behind for the profile tabs. A left-button release on an item whose data context is a
 * CProfileLight runs the selected-profile command of the view model found under the "Locator"
 * resource, passing the profile's Guid.
 */
using System;
using System.Windows;
using System.Windows.Input;
using QuabeNor.Behavior;
using ZenvoTec;
using DaldaLia;

namespace TWS_Preferences.Components
{
    [PreferenceDisplayBehavior()]
    public partial class Pref_ProfilesTabs
    {

        public Pref_ProfilesTabs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If any cast or lookup fails (sender, data context, or the Locator resource), the click
        /// is ignored and no command runs.
        /// </summary>
        private void listBoxItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement frm = sender as FrameworkElement;
            if (frm != null)
            {
                CProfileLight profile = frm.DataContext as CProfileLight;
                if (profile != null)
                {
                    ViewModelLocator vm = this.TryFindResource("Locator") as ViewModelLocator;
                    if (vm != null)
                    {
                        vm.Preferences.Profiles.Command_SelectedProfile.Execute(profile.Guid);
                    }
                }
            }
        }
    }
}
