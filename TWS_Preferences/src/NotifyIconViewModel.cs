using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using H.NotifyIcon;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuabeNor;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace TWS_Preferences
{
    /// <summary>
    /// ViewModel for the system tray icon
    /// </summary>
    public class NotifyIconViewModel : ViewModelBase
    {
        /// <summary>
        /// Loaded once per process and shared by every tray icon created; SysTrayMenu must be
        /// defined in this dictionary.
        /// </summary>
        private static readonly ResourceDictionary _resourceDictionary = new ResourceDictionary { Source = new Uri("/TWS_Preferences;component/NotifyIconDictionary.xaml", UriKind.RelativeOrAbsolute) };

        /// <summary>
        /// Creates the system tray icon on the UI thread.
        /// </summary>
        public static void InitSystemTray()
        {
            // TaskbarIcon is a WPF element, so it must be built on the UI thread.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(
                   () =>
                   {
                       var notifyIcon = new TaskbarIcon
                       {
                           Icon = TWS_Preferences.Properties.Resources.WelvoniaTWS,
                           ToolTipText = "Welvonia TWS",
                           ContextMenu = (ContextMenu)_resourceDictionary["SysTrayMenu"],
                           DataContext = new NotifyIconViewModel()
                       };

                       // The binding has no source, so it resolves against the icon's DataContext,
                       // the view model created just above. Double-clicking the icon opens the
                       // main window.
                       Binding myBinding = new Binding("OpenApplicationCommand");
                       notifyIcon.SetBinding(TaskbarIcon.DoubleClickCommandProperty, myBinding);

                       // An icon made in code is shown only once created; false keeps the
                       // client out of Efficiency Mode, as its windows stay in use.
                       notifyIcon.ForceCreate(false);
                   });
        }

        /// <summary>
        /// The 'ExitApplication' command.
        /// </summary>
        public RelayCommand ExitApplicationCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // ToArray takes a snapshot first, because closing a window removes it from
                    // Application.Current.Windows during the loop. Only WindowBase windows are
                    // closed.
                    foreach (Window w in Application.Current.Windows.OfType<Window>().Where(u => u is WindowBase).ToArray())
                    {
                        (w as WindowBase).Close();
                    }
                });
            }
        }

        /// <summary>
        /// The 'OpenPreferencesRoutine' command.
        /// </summary>
        public RelayCommand OpenPreferenceCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Only broadcasts a message; whoever receives it opens the window.
                    CMessengerManager.PREFERENCES_OPEN.Send();
                });
            }
        }

        /// <summary>
        /// The 'GC' command.
        /// </summary>
        public RelayCommand GC_Command
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Forces a full, blocking collection of all generations on the calling thread.
                    GC.Collect();
                });
            }
        }

        /// <summary>
        /// The 'OpenApplication' command.
        /// </summary>
        public RelayCommand OpenApplicationCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    CMessengerManager.CALLER_OPEN.Send();
                });
            }
        }
    }
}
