/*
 * Root view model of the main window. The constructor subscribes handlers to several messenger
 * channels: contact actions, softphone and client status, sidebar drag-and-drop, rule activation,
 * default phone and softphone init. It also exposes child view models and singletons for binding,
 * and most of them are created on first read. Handlers that must await web calls hand the work to
 * Sharpnado TaskMonitor.Create, so the messenger callback returns at once. Outcomes reach the user
 * as popups sent on OPEN_POPUP. Several handlers take the session token from
 * ViewModelLocator.Instance.Main.MyUser rather than from this instance, so they rely on the
 * locator's Main having MyUser set.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using TWS_Manager;
using ZenvoTec.Extensions;
using DaldaLia.ViewModels.Conversation;
using DaldaLia.ViewModels.Main;
using Telvirex.TWS.GenericClass;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Backing field for MyUser; it stays null until MyUser is assigned, and SuperToken and the
        /// rule handler read through it.
        /// </summary>
        private ZenvoTec.CUser _myUser = null;
        /// <summary>
        /// Both command fields are filled on the first read of their property and then reused.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _command_OpenPreferences = null;
        private GalaSoft.MvvmLight.Command.RelayCommand _command_OpenContactsManager = null;
        private ObservableCollection<ZenvoTec.Interfaces.IMenuItem> _menu = null;
        private CCommunications _communications = null;
        private CMainContacts _mainContact = null;
        private CDocuments _callLogs = null;
        private CCallQueues _callQueues = null;
        private CPrattleViewModel _prattle = null;
        private CSound _sound = null;
        public CSound Sound { get; } = new CSound();
        private ObservableCollection<ZenvoTec.Interfaces.IMenuItem> _profiles = null;
        private CNotificationManager _notificationManager = null;
        private CShortcutKeys _shortcutKeys = null;
        private CSyncMyUI _syncMyUI = null;
        /// <summary>
        /// Fixed Id given to every softphone state popup, so all of them carry the same identifier
        /// instead of a generated one.
        /// </summary>
        private const string SOFTPHONE_NOTIFICATION_ID = "SOFTPHONE_NOTIFICATION_ID";
        /// <summary>
        /// Same idea as the softphone Id, but for popups raised by the client status channel.
        /// </summary>
        private const string AKIOCLIENT_NOTIFICATION_ID = "AKIOCLIENT_NOTIFICATION_ID";

        #endregion

        #region Constructor

        /// <summary>
        /// Registers this instance as the recipient on each channel. CONTACT_ACTION is routed
        /// straight to the CActions singleton's handler rather than to a method of this class.
        /// </summary>
        public MainViewModel()
        {
            #region Messenger

            ZenvoTec.Messenger.CMessengerManager.CONTACT_ACTION.Receive(this, CActions.Instance.OnReceiveAction);

            ZenvoTec.Messenger.CMessengerManager.SOFTPHONE_STATES.Receive(this, onSoftphoneStatesChanged);

            ZenvoTec.Messenger.CMessengerManager.SIDEBAR_DRAG_N_DROP.Receive(this, onMakeCallOnDragAndDrop);

            ZenvoTec.Messenger.CMessengerManager.GENERICEVENT_RULEACTIVATIONEVENT.Receive(this, onRuleActivationEvent);

            ZenvoTec.Messenger.CMessengerManager.SET_DEFAULT_PHONE.Receive(this, onSetDefaultPhone);

            // INIT_SOFTPHONE is the signal that triggers CSoftphoneManager.Init, through
            // onEventsServiceConnected.
            ZenvoTec.Messenger.CMessengerManager.INIT_SOFTPHONE.Receive(this, onEventsServiceConnected);

            ZenvoTec.Messenger.CMessengerManager.AKIOCLIENT_STATUS.Receive(this, onAkioClientStatusChanged);

            #endregion

            //Reload auto-answer
            AutoAnswer = new CAutoAnswer();
        }

        /// <summary>
        /// Asks the auth server for a fresh token. It uses an API key scoped to AUTH_SERVER_SCOPE
        /// for the current server, plus the stored username and password. It returns the token's
        /// Guid, or null if the service reports no result or anything throws. A null MyUser ends up
        /// in the catch and also yields null.
        /// </summary>
        public async Task<string> SuperToken()
        {
            try
            {
                DorsaLix.CResult<DorsaLix.CToken> result = await BrideNor.CWebServicesManager.Instance.User.TWS_GetMyToken2Async(TWS_Security.CApiKeysManager.Create(MyUser.CurrentServerName, RaldaNo.EApiKeyScope.AUTH_SERVER_SCOPE), MyUser.User.UserInfos.Username, MyUser.User.UserInfos.Password);
                // A null Result is how the service signals failure; the reason is only in
                // ErrorMessage, which is logged.
                if (result.Result == null)
                {
                    TWS_Logger.CLogger.Error(result.ErrorMessage);
                    return null;
                }
                return result.Result.Guid;
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
            // Reached only after an exception was caught and logged.
            return null;
        }

        #endregion

        public ZenvoTec.CUser MyUser
        {
            get { return _myUser; }
            // MvvmLight's Set only raises PropertyChanged when the new value differs from the
            // current one.
            set { Set(nameof(MyUser), ref _myUser, value); }
        }

        /// <summary>
        /// Exposes the CActions singleton so views can bind to it through this view model.
        /// </summary>
        public CActions CTIActions { get { return CActions.Instance; } }

        public GalaSoft.MvvmLight.Command.RelayCommand Command_OpenPreferences
        {
            get
            {
                // Built on first read. The action only broadcasts PREFERENCES_OPEN; opening the
                // window is left to whoever listens on that channel.
                return _command_OpenPreferences
                    ?? (_command_OpenPreferences = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () =>
                                          {
                                              ZenvoTec.Messenger.CMessengerManager.PREFERENCES_OPEN.Send();
                                          }));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand Command_OpenContactsManager
        {
            get
            {
                return _command_OpenContactsManager
                    ?? (_command_OpenContactsManager = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          () =>
                                          {
                                              ZenvoTec.Messenger.CMessengerManager.CONTACTSMANAGER_OPEN.Send("Win");
                                          }));
            }
        }

        public ObservableCollection<ZenvoTec.Interfaces.IMenuItem> Menu
        {
            get
            {
                // The first read fills the menu from the presence manager. The setter replaces it
                // and notifies, so later reads return the assigned collection; assigning null
                // makes the next read regenerate it.
                if (_menu == null)
                {
                    _menu = CPresenceManager.Instance.GeneratePresenceItems();
                }
                return _menu;
            }
            set
            {
                _menu = value;
                RaisePropertyChanged(() => Menu);
            }
        }

        public CCommunications Communications
        {
            get
            {
                // Lazily created. Setting null through the setter makes the next read build a
                // fresh instance.
                if (_communications == null)
                {
                    _communications = new CCommunications();
                }
                return _communications;
            }
            set
            {
                _communications = value;
                RaisePropertyChanged(() => Communications);
            }
        }

        public CMainContacts MainContact
        {
            get
            {
                // Same lazy pattern as Communications: a null assignment is replaced by a new
                // instance on the next read.
                if (_mainContact == null)
                {
                    _mainContact = new CMainContacts();
                }
                return _mainContact;
            }
            set
            {
                _mainContact = value;
                RaisePropertyChanged(() => MainContact);
            }
        }

        public CDocuments CallLogs
        {
            get
            {
                // Get-only and never replaced, so no change notification is needed.
                if (_callLogs == null)
                {
                    _callLogs = new CDocuments();
                }
                return _callLogs;
            }
        }

        public CCallQueues CallQueues
        {
            get
            {
                if (_callQueues == null)
                {
                    _callQueues = new CCallQueues();
                }
                return _callQueues;
            }
        }

        /// <summary>
        /// Always the CPresenceManager singleton, shared with the Menu items above.
        /// </summary>
        public CPresenceManager Presence { get { return CPresenceManager.Instance; } }

        public CPrattleViewModel Prattle
        {
            get
            {
                if (_prattle == null)
                {
                    _prattle = new CPrattleViewModel();
                }
                return _prattle;
            }
        }

        public CNotificationManager NotificationManager
        {
            get
            {
                if (_notificationManager == null)
                {
                    // Built with ViewModelLocator.CurrentUser as it is at the first read; later
                    // changes of the current user don't reach an already built manager.
                    _notificationManager = new CNotificationManager(ViewModelLocator.CurrentUser);
                }
                return _notificationManager;
            }
        }

        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        public CAutoAnswer AutoAnswer { get; private set; }

        public CShortcutKeys ShortcutKeys
        {
            get
            {
                if (_shortcutKeys == null)
                {
                    _shortcutKeys = new CShortcutKeys();
                }
                return _shortcutKeys;
            }
        }

        public CSyncMyUI SyncMyUI
        {
            get
            {
                if (_syncMyUI == null)
                {
                    _syncMyUI = new CSyncMyUI();
                }
                return _syncMyUI;
            }
        }

        private string _newPassword = null;
        /// <summary>
        /// Plain bound property that notifies on each set, even when the value is unchanged.
        /// </summary>
        public string NewPassword
        {
            get
            {
                return _newPassword;
            }
            set
            {
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
            }
        }

        /// <summary>
        /// Evaluated on every read from the server manager. No change notification is raised for it
        /// here, so a binding keeps the value it read last.
        /// </summary>
        public bool CanChangePassword
        {
            get
            {
                return TWS_Manager.CTwsManager.ServerManager.Auth_TWS;
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<string> _command_ChangeUserPassword = null;
        /// <summary>
        /// The command parameter is the new password, passed to onChangePassword.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<string> Command_ChangeUserPassword
        {
            get
            {
                if (_command_ChangeUserPassword == null)
                {
                    _command_ChangeUserPassword = new GalaSoft.MvvmLight.Command.RelayCommand<string>(onChangePassword);
                }
                return _command_ChangeUserPassword;
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<string> _command_ChangeVoiceMailPassword = null;

        public GalaSoft.MvvmLight.Command.RelayCommand<string> Command_ChangeVoiceMailPassword
        {
            get
            {
                if (_command_ChangeVoiceMailPassword == null)
                {
                    _command_ChangeVoiceMailPassword = new GalaSoft.MvvmLight.Command.RelayCommand<string>(onChangeVoiceMailPassword);
                }
                return _command_ChangeVoiceMailPassword;
            }
        }

        #region Methods

        /// <summary>
        /// Starts the change for the voicemail password under TaskMonitor, so the command returns
        /// before the web call finishes.
        /// </summary>
        private void onChangeVoiceMailPassword(string newPassword)
        {
            Sharpnado.Tasks.TaskMonitor.Create(() =>
            {
                return onChangePasswordAsync(newPassword, "voicemailpassword");
            });
        }

        /// <summary>
        /// Same as the voicemail variant, but uses the default type, which means the account
        /// password.
        /// </summary>
        private void onChangePassword(string newPassword)
        {
            Sharpnado.Tasks.TaskMonitor.Create(() =>
            {
                return onChangePasswordAsync(newPassword);
            });
        }

        /// <summary>
        /// The type picks the web service. It is compared in lower case, so "VoiceMailPassword"
        /// also selects the voicemail call; any other value, null included, falls to the account
        /// password call. The local copy of the password changes only after the server reports Ok.
        /// A popup is shown either way: on success it has OpeningTime 8 and no buttons, on failure
        /// OpeningTime is reset to 0, validation buttons are shown and the service's ErrorMessage
        /// is appended.
        /// </summary>
        private async Task onChangePasswordAsync(string newPassword, string type = "userpassword")
        {
            // This initial instance is always overwritten by one of the two awaited calls below.
            DorsaLix.CResult result = new DorsaLix.CResult();

            if (type?.ToLower() == "voicemailpassword")
            {
                result = await BrideNor.CWebServicesManager.Instance.User.TWS_SetUserVoicemailPassworddAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, newPassword);
            }
            else
            {
                result = await BrideNor.CWebServicesManager.Instance.User.TWS_SetUserPasswordAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, newPassword);
            }

            ZenvoTec.CNotificationGeneric notification = new ZenvoTec.CNotificationGeneric();
            // The popup Id is the type string, so each kind of password change reuses one Id.
            notification.Id = type;
            notification.Title = TWS_Localizing.Languages.Language.Password;
            notification.CanManualClose = false;
            notification.OpeningTime = 8;
            notification.DisplayValidationButtons = false;
            notification.DisplayCancelButton = false;

            if (result.Ok)
            {
                if (type?.ToLower() == "voicemailpassword")
                {
                    // Keeps the in-memory user infos in step with what the server just accepted.
                    ViewModelLocator.Instance.Main.MyUser.Contact.Contact.UserInfos.VoiceMailPassword = newPassword;
                }
                else
                {
                    ViewModelLocator.Instance.Main.MyUser.Contact.Contact.UserInfos.Password = newPassword;
                }

                notification.Message = "Le mot de passe a été changé avec succés";
            }
            else
            {
                notification.Message = "Une erreur s'est produite lors du changement de mot de passe : " + result.ErrorMessage;
                notification.OpeningTime = 0;
                notification.DisplayValidationButtons = true;
            }

            ZenvoTec.Messenger.CMessengerManager.OPEN_POPUP.Send(notification);
        }

        /// <summary>
        /// Only results flagged WasNew are shown. A successful result shows a popup (15 as opening
        /// time) only when InfoMessage equals the localized "registered" text; any other success is
        /// dropped. A failure shows the code in brackets followed by the text looked up for that
        /// code. For example, code C with looked-up text T becomes "[C] T", in an error popup with
        /// opening time 0. Any exception is logged instead of reaching the messenger.
        /// </summary>
        private void onSoftphoneStatesChanged(GalaSoft.MvvmLight.Messaging.NotificationMessage<DorsaLix.CResult> notify)
        {
            try
            {
                if (notify != null && notify.Content != null)
                {
                    if (notify.Content.WasNew)
                    {
                        if (notify.Content.Ok)
                        {
                            string registered = TWS_Localizing.Languages.Language.SoftphoneRegistered;
                            string message = notify.Content?.InfoMessage;
                            if (message == registered)
                            {
                                showNotification(SOFTPHONE_NOTIFICATION_ID, TWS_Localizing.Languages.Language.SoftphoneNotificationTitle, message, RaldaNo.ENotificationType.Info, 15);
                                TWS_Logger.CLogger.Warn("SOFTPHONE NOTIFICATION: " + message);
                            }
                        }
                        else
                        {
                            string message = "[" + notify.Content?.InfoMessage + "] ";
                            message += ZenvoTec.CSoftphoneStates.GetStateMessageByCode(notify.Content?.InfoMessage, notify.Content?.ErrorMessage);

                            showNotification(SOFTPHONE_NOTIFICATION_ID, TWS_Localizing.Languages.Language.SoftphoneNotificationTitle + " - " + TWS_Localizing.Languages.Language.Error, message, RaldaNo.ENotificationType.Error, 0);
                            TWS_Logger.CLogger.Warn("SOFTPHONE NOTIFICATION: " + message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }

        }

        /// <summary>
        /// Same flow as onSoftphoneStatesChanged, except that every new successful status is shown,
        /// whatever its text. It also uses its own popup Id but the softphone title.
        /// </summary>
        private void onAkioClientStatusChanged(GalaSoft.MvvmLight.Messaging.NotificationMessage<DorsaLix.CResult> notify)
        {
            try
            {
                if (notify != null && notify.Content != null)
                {
                    if (notify.Content.WasNew)
                    {
                        if (notify.Content.Ok)
                        {
                            string message = notify.Content?.InfoMessage;
                            showNotification(AKIOCLIENT_NOTIFICATION_ID, TWS_Localizing.Languages.Language.SoftphoneNotificationTitle, message, RaldaNo.ENotificationType.Info, 15);
                            TWS_Logger.CLogger.Warn("AKIOCLIENT NOTIFICATION: " + message);
                        }
                        else
                        {
                            string message = "[" + notify.Content?.InfoMessage + "] ";
                            message += ZenvoTec.CSoftphoneStates.GetStateMessageByCode(notify.Content?.InfoMessage, notify.Content?.ErrorMessage);

                            showNotification(AKIOCLIENT_NOTIFICATION_ID, TWS_Localizing.Languages.Language.SoftphoneNotificationTitle + " - " + TWS_Localizing.Languages.Language.Error, message, RaldaNo.ENotificationType.Error, 0);
                            TWS_Logger.CLogger.Warn("AKIOCLIENT NOTIFICATION: " + message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }

        }

        /// <summary>
        /// Builds a popup the user can close, which plays a sound, has no timer and no buttons, and
        /// sends it on OPEN_POPUP. A null or empty id is replaced by the current tick count, so
        /// such popups get distinct Ids. The title must not be null, because ToUpper is called on
        /// it.
        /// </summary>
        private void showNotification(string id, string title, string message, RaldaNo.ENotificationType eNotificationType, int openingTime = 0)
        {
            ZenvoTec.CNotificationGeneric notification = new ZenvoTec.CNotificationGeneric();
            notification.Id = string.IsNullOrEmpty(id) ? DateTime.Now.Ticks.ToString() : id;
            notification.Title = title.ToUpper();
            notification.CanManualClose = true;
            notification.OpeningTime = openingTime;
            notification.Message = message;
            notification.DisplayTimer = false;
            notification.DisplayValidationButtons = false;
            notification.DisplayCancelButton = false;
            notification.PlaySound = true;
            notification.NotificationType = eNotificationType;

            ZenvoTec.Messenger.CMessengerManager.OPEN_POPUP.Send(notification);
        }

        /// <summary>
        /// Entry point for text dropped on the sidebar; the async work is run under TaskMonitor.
        /// </summary>
        private void onMakeCallOnDragAndDrop(GalaSoft.MvvmLight.Messaging.NotificationMessage<string> obj)
        {
            Sharpnado.Tasks.TaskMonitor.Create(() =>
            {
                return onMakeCallOnDragAndDropAsync(obj);
            });
        }

        /// <summary>
        /// A value that passes IsNumber is dialled through CActionCall.MakeCall. Any other non-null
        /// text is put into the contact search box, which lets the dropped text act as a search. A
        /// null message or null content does nothing.
        /// </summary>
        private async Task onMakeCallOnDragAndDropAsync(GalaSoft.MvvmLight.Messaging.NotificationMessage<string> obj)
        {
            if (obj != null)
            {
                string value = obj.Content;
                if (value != null)
                {
                    if (value.IsNumber())
                    {
                        await CActionCall.MakeCall.GoAsync(value);
                    }
                    else
                    {
                        MainContact.Search.ValueToSearch = value;
                    }
                }
            }
        }

        private void onRuleActivationEvent(GalaSoft.MvvmLight.Messaging.NotificationMessage<CGenericRuleEvent> obj)
        {
            Sharpnado.Tasks.TaskMonitor.Create(() =>
            {
                return onRuleActivationEventAsync(obj);
            });
        }

        /// <summary>
        /// Only events for the signed-in user's contact Guid are handled. For those, the top shared
        /// rule name is fetched, and the whole result, failed or not, is handed to
        /// SetRulesInformation.
        /// </summary>
        private async Task onRuleActivationEventAsync(GalaSoft.MvvmLight.Messaging.NotificationMessage<CGenericRuleEvent> obj)
        {
            CGenericRuleEvent e = obj.Content;

            if (e != null)
            {
                // The MyUser null check comes first, so events that arrive before sign-in are
                // ignored.
                if (MyUser != null && MyUser.Contact.Guid == e.UserGuid)
                {
                    DorsaLix.CResult<string> result = await BrideNor.CWebServicesManager.Instance.Rules.TWS_GetTopUserRuleSharedNameAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, e.UserGuid);
                    ViewModelLocator.Instance.Main.MyUser.Contact.SetRulesInformation(result);
                }
            }
        }

        private void onSetDefaultPhone(GalaSoft.MvvmLight.Messaging.NotificationMessage<DorsaLix.CContact> obj)
        {
            Sharpnado.Tasks.TaskMonitor.Create(() =>
            {
                return onSetDefaultPhoneAsync(obj);
            });
        }

        /// <summary>
        /// Saves the default phone on the server first. It then updates every cached contact with
        /// the same PersonGuid and writes each one to local storage, one after another. The server
        /// call's result is not read here, so the local update runs either way.
        /// </summary>
        private async Task onSetDefaultPhoneAsync(GalaSoft.MvvmLight.Messaging.NotificationMessage<DorsaLix.CContact> obj)
        {
            await BrideNor.CWebServicesManager.Instance.User.TWS_SetDefaultPhoneAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, obj.Content.PersonGuid, obj.Content.PersonalInfos.DefaultPhone);
            ZenvoTec.CContactExt[] contacts = TWS_Manager.CTwsManager.PeopleManager.GetContactInTampon(u => (u is ZenvoTec.CContactExt) && ((ZenvoTec.CContactExt)u).Contact.PersonGuid == obj.Content.PersonGuid);
            foreach (ZenvoTec.CContactExt contact in contacts)
            {
                contact.SetDefaultPhoneNumber(obj.Content.PersonalInfos.DefaultPhone);
                await TWS_Manager.CTwsManager.PeopleManager.SaveContactInLocalAsync(contact.Contact);
            }
        }

        /// <summary>
        /// The string payload is ignored; the message only triggers softphone initialisation.
        /// </summary>
        private void onEventsServiceConnected(string obj)
        {
            CSoftphoneManager.Init();
        }
        #endregion
    }
}
