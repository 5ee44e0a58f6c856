/*
 * View model of the preferences window. Each settings section is exposed as a child object that is
 * created on first read, alongside the theme list and current theme and the auto-login flag. The
 * theme setter broadcasts THEME_CHANGED and records the choice in user local settings, while the
 * getter always reads what CThemes currently reports. The constructor subscribes to auto-start
 * preference changes, which become calls on an IRegisterManager taken from SimpleIoc, and to
 * device changes, which are forwarded to DevicesParameters.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZenvoTec.Extensions;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Preferences;
using DaldaLia.ViewModels.Preferences.AudioLibrary;
using DaldaLia.ViewModels.Preferences.Log;
using DaldaLia.ViewModels.Preferences.CallLogs;
using DaldaLia.ViewModels.Preferences.Queues;
using DaldaLia.ViewModels.Preferences.Alerts;
using DaldaLia.ViewModels.Preferences.Avatar;

namespace DaldaLia.ViewModels
{
    public class PreferencesViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Internal shortcut to the CParameters singleton; each read returns that same instance.
        /// </summary>
        internal ZenvoTec.CParameters Parameters { get { return ZenvoTec.CParameters.Instance; } }

        // General
        private CGeneralParameter _general = null;
        public CGeneralParameter General
        {
            get
            {
                if (_general == null)
                {
                    _general = new CGeneralParameter();
                }
                return _general;
            }
        }
        // Culture
        private CCultureParameter _culture = null;
        public CCultureParameter Culture
        {
            get
            {
                if (_culture == null)
                {
                    // Built on first read; the true argument is passed as it stands to
                    // CCultureParameter.
                    _culture = new CCultureParameter(true);
                }
                return _culture;
            }
        }

        // Avatar
        private CAvatarParameter _avatar = null;
        /// <summary>
        /// Settable sections notify when replaced. Because the getter re-creates on null, assigning
        /// null makes the next read return a fresh default section.
        /// </summary>
        public CAvatarParameter Avatar
        {
            get
            {
                if (_avatar == null)
                {
                    _avatar = new CAvatarParameter();
                }
                return _avatar;
            }
            set
            {
                _avatar = value;
                RaisePropertyChanged(nameof(Avatar));
            }
        }

        // Queue
        private CQueueParameter _queue = null;
        public CQueueParameter Queue
        {
            get
            {
                if (_queue == null)
                {
                    _queue = new CQueueParameter();
                }
                return _queue;
            }
            set
            {
                _queue = value;
                RaisePropertyChanged(nameof(Queue));
            }
        }


        // Alerts
        private CAlertsParameter _alerts = null;
        public CAlertsParameter Alerts
        {
            get
            {
                if (_alerts == null)
                {
                    _alerts = new CAlertsParameter();
                }
                return _alerts;
            }
            set
            {
                _alerts = value;
                RaisePropertyChanged(nameof(Alerts));
            }
        }

        private CAudioLibrary _audio = null;
        public CAudioLibrary Audio
        {
            get
            {
                // Always the CAudioLibrary singleton; the _audio field is not consulted.
                return CAudioLibrary.Instance;
            }
        }

        /// <summary>
        /// Converted from CThemes.Instance.Themes on every read, so the list reflects CThemes at
        /// the moment the view reads it.
        /// </summary>
        public ObservableCollection<string> Themes { get { return ZenvoTec.CThemes.Instance.Themes.ToObservableCollection(); } }

        /// <summary>
        /// The setter does not assign CThemes directly. It announces the new theme on THEME_CHANGED
        /// and saves it in UserLocalSettings, and the getter then reports whatever CThemes holds.
        /// </summary>
        public string CurrentTheme
        {
            get
            {
                return ZenvoTec.CThemes.Instance.CurrentTheme;
            }
            set
            {
                ZenvoTec.Messenger.CMessengerManager.THEME_CHANGED.Send(value);
                ViewModelLocator.UserLocalSettings.UseTheme = value;
                RaisePropertyChanged("CurrentTheme");
            }
        }

        private CDevicesParameters _devicesParameters = null;
        public CDevicesParameters DevicesParameters
        {
            get
            {
                if (_devicesParameters == null)
                {
                    _devicesParameters = new CDevicesParameters();
                }
                return _devicesParameters;
            }
        }

        private DaldaLia.ViewModels.Profiles.CProfiles _profiles = null;
        public DaldaLia.ViewModels.Profiles.CProfiles Profiles
        {
            get
            {
                if (_profiles == null)
                {
                    _profiles = new DaldaLia.ViewModels.Profiles.CProfiles();
                }
                return _profiles;
            }
        }

        /// <summary>
        /// Every set is written to CSettings and saved at once, so the choice persists without a
        /// separate save step.
        /// </summary>
        public bool IsAutomaticallyLogin
        {
            get
            {
                return ZenvoTec.Tools.CSettings.Instance.IsAutomaticallyLogin;
            }
            set
            {
                ZenvoTec.Tools.CSettings.Instance.IsAutomaticallyLogin = value;
                ZenvoTec.Tools.CSettings.Instance.Save();
                RaisePropertyChanged("IsAutomaticallyLogin");
            }
        }

        #region Log

        private CNLogParameter _nLogParameter = null;
        public CNLogParameter NLogParameter
        {
            get
            {
                if (_nLogParameter == null)
                {
                    _nLogParameter = new CNLogParameter();
                }
                return _nLogParameter;
            }
        }

        #endregion

        #region CallLog

        private CCallLogsParameters _callLogs = null;
        public CCallLogsParameters CallLogs
        {
            get
            {
                if (_callLogs == null)
                {
                    _callLogs = new CCallLogsParameters();
                }
                return _callLogs;
            }
            set
            {
                _callLogs = value;
                RaisePropertyChanged("CallLogs");
            }
        }
        #endregion

        #region Collaboration
        private CCollaborationParameter _collaboration = null;
        public CCollaborationParameter Collaboration
        {
            get
            {
                if (_collaboration == null)
                {
                    _collaboration = new CCollaborationParameter();
                }
                return _collaboration;
            }
        }

        private CPresenceParameter _presence = null;
        public CPresenceParameter Presence
        {
            get
            {
                if (_presence == null)
                {
                    _presence = new CPresenceParameter();
                }
                return _presence;
            }
        }

        #endregion

        /// <summary>
        /// Plain auto-property with no change notification; views see only the value present when
        /// they bind.
        /// </summary>
        public bool IsOutlookInstalled { get; set; }

        #endregion Properties

        #region Constructor

        public PreferencesViewModel()
        {
            // Load messanger
            initMessenger();
        }
        #endregion

        #region Methods

        /// <summary>
        /// The PREFERENCECHANGED subscription is filtered to the "AutoStart" key, so other
        /// preference changes do not reach onAutoStartChanged.
        /// </summary>
        private void initMessenger()
        {
            // preference changed received event
            ZenvoTec.Messenger.CMessengerManager.PREFERENCECHANGED.Receive(this, "AutoStart", onAutoStartChanged);
            ZenvoTec.Messenger.CMessengerManager.COMPUTERDEVICE_CHANGED.Receive(this, onReceiveChangedDevice);
        }

        #region Device
        /// <summary>
        /// Reading DevicesParameters here creates it if the device section has not been opened yet,
        /// so device changes are never dropped.
        /// </summary>
        private void onReceiveChangedDevice(GalaSoft.MvvmLight.Messaging.NotificationMessage<EComputerDeviceType> obj)
        {
            DevicesParameters.OnReceiveChangedDevice(obj);
        }
        #endregion
        #region AutoStart app

        /// <summary>
        /// Auto-start is enabled only when Value parses as the boolean true, a case-insensitive
        /// "true". Every other value removes it: "false", an empty string, or text that fails to
        /// parse such as "1". Nothing happens when no IRegisterManager is registered in SimpleIoc
        /// or the message has no content.
        /// </summary>
        private void onAutoStartChanged(GalaSoft.MvvmLight.Messaging.NotificationMessage<DorsaLix.CMiniParameter> obj)
        {
            DorsaLix.CMiniParameter item = obj.Content;

            if (item != null)
            {
                if (GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.IsRegistered<ZenvoTec.Interfaces.IRegisterManager>())
                {
                    bool boolValue;
                    if (bool.TryParse(item.Value, out boolValue) && boolValue)
                        GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IRegisterManager>().SetAutoStart();
                    else
                        GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IRegisterManager>().RemoveAutoStart();
                }
            }
        }
        #endregion
        #endregion
    }
}
