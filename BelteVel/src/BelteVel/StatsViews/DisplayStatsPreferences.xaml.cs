/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BelteVel.StatsViews
{
    /// <summary>
    /// Logique d'interaction pour DisplayStatsPreferences.xaml
    /// </summary>
    public partial class DisplayStatsPreferences : UserControl
    {
        public DisplayStatsPreferences()
        {
            InitializeComponent();
        }
    }
}
