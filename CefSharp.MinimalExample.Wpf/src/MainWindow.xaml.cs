using System.ComponentModel;
using System.Windows;

namespace CefSharp.MinimalExample.Wpf
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the server chooser above the browser that shows the
    /// admin pages of the chosen server.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Address of the admin pages on a server; {0} is the server name.
        /// </summary>
        public const string AdminUrl = "http://{0}/tws/admin/";

        private readonly ViewModel _viewModel;

        public MainWindow()
        {
            InitializeComponent();
            _viewModel = new ViewModel();
            DataContext = _viewModel;
            _viewModel.PropertyChanged += viewModel_PropertyChanged;
            browser.Address = string.Format(AdminUrl, _viewModel.Servername);
        }

        /// <summary>
        /// A validated or selected server name raises "Servername": the browser then opens that
        /// server's admin pages.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Servername" && !string.IsNullOrWhiteSpace(_viewModel.Servername))
            {
                browser.Address = string.Format(AdminUrl, _viewModel.Servername.ToLower());
            }
        }
    }
}
