using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Ioc;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace TWS_Preferences
{
    /// <summary>
    /// Exported through MEF as an ILoader. Run starts the tray icon; each PREFERENCES_OPEN opens
    /// the preferences window, or brings back the one already open.
    /// </summary>
    [Export(typeof(ILoader))]
    public class PreferencesLoader : ILoader
    {
        private MyPreferences _preferences;

        public void Close()
        {
        }

        public void Run(object parameter)
        {
            CMessengerManager.PREFERENCES_OPEN.Receive(this, onOpen);
            NotifyIconViewModel.InitSystemTray();
        }

        private void onOpen(string obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                // A closed WPF window cannot be shown again, so a new one is made after Closed.
                if (_preferences == null)
                {
                    _preferences = new MyPreferences();
                    _preferences.Closed += (s, e) => _preferences = null;
                }
                _preferences.Show();
                _preferences.Activate();
            });
        }
    }
}
