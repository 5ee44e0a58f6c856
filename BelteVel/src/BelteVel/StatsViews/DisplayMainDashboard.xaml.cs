/*
 * Code-behind for the main dashboard view; it only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelteVel.StatsViews
{
    public partial class DisplayMainDashboard : UserControl
    {
        public DisplayMainDashboard()
        {
            this.InitializeComponent();
        }
    }
}
