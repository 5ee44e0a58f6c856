/*
 * Builds the preferences window: its title is the localized "Preferences" string in upper case, a
 * default size is applied at creation, the layout root is emptied on unload, and a selected tab
 * that turns hidden passes the selection to the first visible tab beside it.
 */
using System.Linq;
using System.Windows;
using QuabeNor;
using QuabeNor.Xaml;
using TWS_Localizing;

namespace TWS_Preferences
{
    /// <summary>
    /// Logique d'interaction pour MyPreferences.xaml
    /// </summary>
    public partial class MyPreferences : WindowBase
    {
        /// <summary>
        /// Left and top are NaN, so only the 800 by 600 size is fixed here.
        /// </summary>
        private Rect _defaultPosition = new Rect(double.NaN, double.NaN, 800, 600);

        public MyPreferences() : base(true)
        {
            InitializeComponent();
            Title = LangHelper.GetString("Preferences").ToUpper();
            ApplyPosition(_defaultPosition, null);
            Unloaded += MyPreferences_Unloaded;
        }

        private void MyPreferences_Unloaded(object sender, RoutedEventArgs e)
        {
            layouRoot.Children.Clear();
        }

        private void ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        private void MyTabItem_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == false && (sender as MyTabItem).IsSelected)
            {
                // The hidden tab fails the IsVisible test and is skipped; if no sibling is
                // visible, the selection stays where it was.
                var nextTab = XamlTools.FindVisualChildren<MyTabItem>(((FrameworkElement)(sender as QuabeNor.MyTabItem)).Parent).FirstOrDefault(ti => ti.IsVisible);
                if (nextTab != null)
                    nextTab.IsSelected = true;
            }
        }
    }
}
