using System.Windows;
using DaldaLia;
using QuabeNor;

namespace TWS_Caller_V5
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml: the login page over the LoginViewModel of 014.
    /// </summary>
    public partial class LoginWindow : WindowBase
    {
        public LoginWindow()
        {
            InitializeComponent();
            Header = new System.Windows.Controls.UserControl();
            DataContext = ViewModelLocator.Instance.Login;
        }

        /// <summary>
        /// A PasswordBox does not bind: its text goes to the view model as it is typed.
        /// </summary>
        private void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.Instance.Login.Password = passwordBox.Password;
        }
    }
}
