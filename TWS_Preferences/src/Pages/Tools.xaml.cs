/*
 * Code-behind of the tools preferences page, which only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace TWS_Preferences.Pages
{
    /// <summary>
    /// Logique d'interaction pour Tools.xaml
    /// </summary>
    public partial class Tools : UserControl
    {
        public Tools()
        {
            InitializeComponent();
        }

        private void Pref_Themes_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
