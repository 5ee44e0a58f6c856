using System.Windows;
using System.Windows.Controls;

namespace TWS_Caller_V5
{
    /// <summary>
    /// Logique d'interaction pour WindowServerName.xaml
    /// </summary>
    public partial class WindowServerName : Window
    {
        /// <summary>
        /// Builds the window from its XAML markup and nothing more.
        /// </summary>
        public WindowServerName()
        {
            InitializeComponent();
        }
    }
}
