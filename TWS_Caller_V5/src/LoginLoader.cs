using System.ComponentModel.Composition;
using System.Windows;
using ZenvoTec.Interfaces;

namespace TWS_Caller_V5
{
    /// <summary>
    /// The login page, exported as an ILoader: App finds it by its type name "LoginLoader", runs it
    /// first and closes it once the applications are loaded.
    /// </summary>
    [Export(typeof(ILoader))]
    public class LoginLoader : ILoader
    {
        private LoginWindow _window;

        public void Run(object parameter)
        {
            if (_window == null)
            {
                _window = new LoginWindow() { WindowStartupLocation = WindowStartupLocation.CenterScreen };
            }
            _window.Show();
            _window.Activate();
        }

        public void Close()
        {
            _window?.Close();
            _window = null;
        }
    }
}
