/*
 * Provides one lazily created access point to the app's view models, all registered with
 * SimpleIoc.Default in the static constructor and resolved from it on each property read. Static
 * helpers reach the current user and its settings through Main.MyUser, and offline mode is derived
 * from the settable IsConnected flag.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.LocalDatabase;
using DaldaLia.ViewModels;
using DaldaLia.ViewModels.Camera;
using DaldaLia.ViewModels.Contacts;
using DaldaLia.ViewModels.Network;

namespace DaldaLia
{
    [Serializable]
    public class ViewModelLocator
    {
        private static ViewModelLocator _instance;
        private static readonly object _locker = new object();
        public LoginViewModel Login => SimpleIoc.Default.GetInstance<LoginViewModel>();
        public MainViewModel Main => SimpleIoc.Default.GetInstance<MainViewModel>();
        public PreferencesViewModel Preferences => SimpleIoc.Default.GetInstance<PreferencesViewModel>();
        public CContactsManagerViewModel ContactsManager => SimpleIoc.Default.GetInstance<CContactsManagerViewModel>();
        public ConnectivityViewModel Network => SimpleIoc.Default.GetInstance<ConnectivityViewModel>();
        public CameraViewModel Camera => SimpleIoc.Default.GetInstance<CameraViewModel>();

        public static bool IsConnected { get; set; }
        public static bool IsOffLineMode => !IsConnected;

        /// <summary>
        /// These give null when Main has no MyUser yet.
        /// </summary>
        public static CUserSettingsDb UserLocalSettings => Instance.Main.MyUser?.LocalSettings;

        public static CParameters Parameters => Instance.Main.MyUser?.Parameters;

        /// <summary>
        /// Checks each link in turn, so it yields false, and IsCaller true, before a user is
        /// available.
        /// </summary>
        public static bool IsSmartAttendant => (Instance != null && Instance.Main != null && Instance.Main.MyUser != null && Instance.Main.MyUser.IsSmartAttendant);
        public static bool IsCaller => !IsSmartAttendant;
        public static CUser CurrentUser => Instance.Main?.MyUser;

        /// <summary>
        /// Runs before the first use of any static member, so the registrations exist before
        /// Instance or a property resolves a view model.
        /// </summary>
        static ViewModelLocator()
        {
            SimpleIoc.Default.Register<LoginViewModel>();
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<PreferencesViewModel>();
            SimpleIoc.Default.Register<CContactsManagerViewModel>();
            SimpleIoc.Default.Register<ConnectivityViewModel>();
            SimpleIoc.Default.Register<CameraViewModel>();
        }

        public static ViewModelLocator Instance
        {
            get
            {
                // Every read takes the lock, so concurrent first reads still create a single
                // instance.
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        lock (_locker)
                        {
                            _instance = new ViewModelLocator();
                        }
                    }
                    return _instance;
                }
            }
        }

        public static void Cleanup()
        {
        }
    }
}
