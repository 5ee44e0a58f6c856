/*
 * Drives the chat screen: it holds the user's conversation groups in MyGroups, the selected group,
 * its messages, per-group filter flags, text search and a pending reply. The constructor
 * subscribes to messenger channels and starts initAsync, which builds a personal wall group,
 * selects it and loads the group list. Every list refresh goes through updateGroupsAsync,
 * serialized by a static semaphore: it merges server groups with the current ones, sorts and
 * filters them, and orderGroups then reorders MyGroups in place on the UI thread. Changing
 * CurrentGroup saves the old group's filter flags, loads the new ones and resets the message list
 * and side panel.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.LocalDatabase;
using ZenvoTec.Messenger;
using BrideNor;

namespace DaldaLia.ViewModels.Conversation
{
    /// <summary>
    /// Modèle de vue centrale de PRattle. 
    /// Affiche la liste de tous les messages, 
    /// de tous les conversations (1:1, group)
    /// </summary>
    public class CPrattleViewModel : ViewModelBase
    {
        /// <summary>
        /// Per-group display flags. getFilter fills them from the local database row of the
        /// selected group, and saveFilter writes them back when the selection changes; their
        /// setters never save.
        /// </summary>
        private bool _callFilter;
        private bool _isConnected;
        private bool _isGoodVersion;
        private bool _messageFilter;
        private bool _isSelectedWall;
        private bool _voiceMailFilter;
        /// <summary>
        /// Set and cleared inside activeCurrentGroup, and read both before and inside its lock.
        /// </summary>
        private bool _activatingCurrentGroup;
        private bool _isVideoSelected;
        private string _filter;
        private string _inVideo;
        private string _popupText;
        private string _valueToSearch;
        private string _errorMessage;
        private IMessage _currentReplyMessage;
        private IMessage _selectedMessage;
        private IMessage _scrollMessage;
        /// <summary>
        /// Picked search result; its setter runs selectSearched, which sets it back to null once
        /// handled.
        /// </summary>
        private CDocument _selectedSearchedMessage;

        private CCollabGroup _myWall;
        private CCollabGroup _currentGroup;
        private CCollabGroup _currentConference;
        /// <summary>
        /// Local database row holding the selected group's filter flags. It stays null until
        /// getFilter first runs with a group, and saveFilter does nothing while it is null.
        /// </summary>
        private CChatFilterDb _currentGroupfilterDb;
        private CPrattleManageGroup _prattleManageGroup;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Results of the last text search in the selected group; null when the search text is
        /// blank.
        /// </summary>
        private CSearchIndexResult<CDocument> _searchResult;

        private ObservableCollection<CCollabGroup> _myGroups;
        private ObservableCollection<IMessage> _currentMessages;

        private RelayCommand _command_SelectWall;
        private RelayCommand _command_HelpNeeded;
        private RelayCommand _command_ClearReplyMessage;
        private RelayCommand _command_BackDownMessages;
        private RelayCommand _command_SendMailInvite;

        private RelayCommand<int> _command_LoadMessageTop;
        private RelayCommand<bool> _command_IsWriting;
        private RelayCommand<string> _command_Assist;
        private RelayCommand<string> _command_SendMessage;
        private RelayCommand<string> _command_SelectGroup;
        private RelayCommand<object> _command_OpenConference;
        private RelayCommand<object> _command_OpenSidePanel;
        private RelayCommand<IMessage> _command_HelpCancel;
        private RelayCommand<IMessage> _command_ReplyMessage;
        private RelayCommand<IEnumerable<CNotification>> _command_OpenMessage;
        private RelayCommand<CCollabGroup> _commandDelete;
        private RelayCommand<string> _commandChangeName;

        private ELoadingAction _loadingStates;

        /// <summary>
        /// Instance lock used only by activeCurrentGroup.
        /// </summary>
        private readonly object _lockerActivating = new object();

        /// <summary>
        /// Static, so SelectGroup is serialized across every instance of this view model, not just
        /// this one.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Static with a count of one, so updateGroupsAsync and the first part of onGroupUpdated
        /// never run together in any instance. SemaphoreSlim is not reentrant, so code holding it
        /// must not call updateGroupsAsync.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Pairs of filter text and group, created empty on first read.
        /// </summary>
        private List<(string filterText, CCollabGroup group)> _currentGroups;
        /// <summary>
        /// Raises PropertyChanged on every assignment, unlike IsGoodVersion, whose Set raises only
        /// when the value changes.
        /// </summary>
        public bool IsConnected { get => _isConnected; set { _isConnected = value; RaisePropertyChanged(nameof(IsConnected)); } }

        public bool IsGoodVersion { get => _isGoodVersion; set => Set(ref _isGoodVersion, value); }

        public string IsInVideo { get => _inVideo; set { _inVideo = value; RaisePropertyChanged(nameof(IsInVideo)); } }

        /// <summary>
        /// True when the preferences list at least one video device; canVideo requires it.
        /// </summary>
        public bool IsVideoDispo => ViewModelLocator.Instance.Preferences.DevicesParameters.VideoDevices.Count > 0;

        /// <summary>
        /// Shown when no group is selected or when the selected one is not of type Group.
        /// </summary>
        public bool IsFilterVisible => CurrentGroup is null || CurrentGroup.Contact.Type != EContactType.Group;

        public CUser User => ViewModelLocator.CurrentUser;
       
        public string PopupText { get => _popupText; set { _popupText = value; RaisePropertyChanged(nameof(PopupText)); } }

        public CCollabGroup CurrentConference
        {
            get => _currentConference;
            set
            {
                _currentConference = value;
                RaisePropertyChanged(nameof(CurrentConference));
            }
        }

        /// <summary>
        /// The setter does not compare with the old value, so assigning the same group still clears
        /// messages, reloads filters and resets the side panel. SelectGroup checks for a change
        /// before assigning.
        /// </summary>
        public CCollabGroup CurrentGroup
        {
            get => _currentGroup;
            set
            {
                // Runs before _currentGroup changes, so the flags of the group being left go to
                // that group's row.
                saveFilter();
                CurrentMessages.Clear();
                _currentGroup = value;

                // Started after the new group is stored, so setCurrentUsers reads and fills the
                // new group.
                TaskMonitor.Create(setCurrentUsers);
                
                // A null group skips filter loading and activation, but the message list has
                // already been cleared.
                if (!(value is null))
                {
                    getFilter();
                    activeCurrentGroup();
                }

                RaisePropertyChanged(nameof(CurrentGroup));
                RaisePropertyChanged("TextWriteVisible");
                RaisePropertyChanged(nameof(IsFilterVisible));
            }
        }

        /// <summary>
        /// The setter repeats CurrentGroup's follow-up work (member loading, filter loading,
        /// activation), all of which acts on CurrentGroup, not on this list. It neither saves
        /// filters nor clears messages.
        /// </summary>
        public List<(string filterText, CCollabGroup group)> CurrentGroups
        {
            get
            {
                if (_currentGroups is null)
                {
                    _currentGroups = new List<(string filterText, CCollabGroup group)>();
                }
                return _currentGroups;
            }

            set
            {
                _currentGroups = value;
                TaskMonitor.Create(setCurrentUsers);

                if (!(value is null))
                {
                    getFilter();
                    activeCurrentGroup();
                }

                RaisePropertyChanged(nameof(CurrentGroups));
                RaisePropertyChanged("TextWriteVisible");
                RaisePropertyChanged(nameof(IsFilterVisible));
            }
        }


        /// <summary>
        /// Created empty on first read. updateGroupsAsync and orderGroups change this collection in
        /// place, so bound lists keep the same instance; the setter replaces it whole.
        /// </summary>
        public ObservableCollection<CCollabGroup> MyGroups
        {
            get
            {
                if (_myGroups == null)
                {
                    _myGroups = new ObservableCollection<CCollabGroup>();
                }
                return _myGroups;
            }
            set
            {
                _myGroups = value;
                RaisePropertyChanged(nameof(MyGroups));
            }
        }

        /// <summary>
        /// Message being replied to. Command_ReplyMessage sets it, and it is cleared by
        /// Command_ClearReplyMessage or once SendMessage has sent.
        /// </summary>
        public IMessage CurrentReplyMessage { get => _currentReplyMessage; set { _currentReplyMessage = value; RaisePropertyChanged(nameof(CurrentReplyMessage)); } }
        /// <summary>
        /// Content of the side panel. onOpenSidePanel sets it, and activeCurrentGroup resets it to
        /// an empty placeholder.
        /// </summary>
        public IMessage SelectedMessage { get => _selectedMessage; set { _selectedMessage = value; RaisePropertyChanged(nameof(SelectedMessage)); } }
        public ELoadingAction LoadingStates { get => _loadingStates; set { _loadingStates = value; RaisePropertyChanged(nameof(LoadingStates)); } }

        /// <summary>
        /// Getter only, created on first read. It is cleared on a group change, by
        /// onBackDownMessages, and when a search hit is not among the loaded messages.
        /// </summary>
        public ObservableCollection<IMessage> CurrentMessages
        {
            get
            {
                if (_currentMessages is null)
                {
                    _currentMessages = new ObservableCollection<IMessage>();
                }
                return _currentMessages;
            }
        }

        /// <summary>
        /// Set to true when onAssist starts, and back to false only when the target user is
        /// unreachable.
        /// </summary>
        public bool AssistStarted { get; set; }

        public CCollabGroup MyWall
        {
            get => _myWall;
            set
            {
                _myWall = value;
                RaisePropertyChanged(nameof(MyWall));
            }
        }

        public bool IsVideoSelected { get => _isVideoSelected; set { _isVideoSelected = value; RaisePropertyChanged(nameof(IsVideoSelected)); } }

        /// <summary>
        /// Only a real change triggers work. updateGroupsAsync is called with its default
        /// update=true, so each change fetches groups from the server before filterGroups applies
        /// the text.
        /// </summary>
        public string Filter
        {
            get => _filter;
            set
            {
                if (_filter != value)
                {
                    _filter = value;
                    TaskMonitor.Create(() => updateGroupsAsync());
                    RaisePropertyChanged(nameof(Filter));
                }
            }
        }

        /// <summary>
        /// Each flag setter clears the message list through activeCurrentGroup. The new value
        /// reaches the database only at the next group change, through saveFilter.
        /// </summary>
        public bool CallFilter
        {
            get => _callFilter;
            set
            {
                _callFilter = value;
                activeCurrentGroup();
                RaisePropertyChanged(nameof(CallFilter));
            }
        }

        public bool MessageFilter
        {
            get => _messageFilter;
            set
            {
                _messageFilter = value;
                activeCurrentGroup();
                RaisePropertyChanged(nameof(MessageFilter));
            }

        }

        public bool VoiceMailFilter
        {
            get => _voiceMailFilter;
            set
            {
                _voiceMailFilter = value;
                activeCurrentGroup();
                RaisePropertyChanged(nameof(VoiceMailFilter));
            }
        }

        /// <summary>
        /// Every assignment starts a new search, even with the same text. search is async void, so
        /// the setter returns before the results arrive.
        /// </summary>
        public string ValueToSearch
        {
            get => _valueToSearch;
            set
            {
                _valueToSearch = value;
                search();
                RaisePropertyChanged(nameof(ValueToSearch));
            }
        }

        public string ErrorMessage { get => _errorMessage; set { _errorMessage = value; RaisePropertyChanged(nameof(ErrorMessage)); } }

        public CSearchIndexResult<CDocument> SearchResult
        {
            get => _searchResult;
            set
            {
                _searchResult = value;
                RaisePropertyChanged(nameof(SearchResult));
            }
        }

        /// <summary>
        /// selectSearched assigns null back to this property, which re-enters this setter. For
        /// null, selectSearched does nothing, so the recursion stops after one level.
        /// </summary>
        public CDocument SelectedSearchedMessage
        {
            get => _selectedSearchedMessage;
            set
            {
                _selectedSearchedMessage = value;
                selectSearched();
                RaisePropertyChanged(nameof(SelectedSearchedMessage));
            }
        }

        /// <summary>
        /// Message the view should bring into view. selectSearched sets it when the searched
        /// document is already loaded.
        /// </summary>
        public IMessage ScrollMessage
        {
            get => _scrollMessage;
            set
            {
                _scrollMessage = value;
                RaisePropertyChanged(nameof(ScrollMessage));
            }
        }

        /// <summary>
        /// Created on first read when nothing has been assigned.
        /// </summary>
        public CPrattleManageGroup PrattleManageGroup
        {
            get
            {
                if (_prattleManageGroup is null)
                {
                    _prattleManageGroup = new CPrattleManageGroup();
                }
                return _prattleManageGroup;
            }
            set
            {
                _prattleManageGroup = value;
                RaisePropertyChanged(nameof(PrattleManageGroup));
            }
        }

        private CPrattleManageInvitation _prattleManageInvitation;
        public CPrattleManageInvitation PrattleManageInvitation
        {
            get
            {
                if (_prattleManageInvitation is null)
                {
                    _prattleManageInvitation = new CPrattleManageInvitation();
                }
                return _prattleManageInvitation;
            }
            set
            {
                _prattleManageInvitation = value;
                RaisePropertyChanged(nameof(PrattleManageInvitation));
            }
        }

        /// <summary>
        /// Each command is built on first read, and the same instance is returned afterwards.
        /// </summary>
        public RelayCommand Command_SelectWall
        {
            get
            {
                if (_command_SelectWall is null)
                {
                    _command_SelectWall = new RelayCommand(onSelectWall);
                }
                return _command_SelectWall;
            }
        }

        public RelayCommand Command_BackDownMessages
        {
            get
            {
                if (_command_BackDownMessages is null)
                {
                    _command_BackDownMessages = new RelayCommand(onBackDownMessages);
                }
                return _command_BackDownMessages;
            }
        }

        public RelayCommand Command_ClearReplyMessage
        {
            get
            {
                if (_command_ClearReplyMessage is null)
                {
                    // Once the reply is cleared, the next SendMessage goes out without a parent
                    // document.
                    _command_ClearReplyMessage = new RelayCommand(() => {
                        CurrentReplyMessage = null;
                    });
                }
                return _command_ClearReplyMessage;
            }
        }

        public RelayCommand<int> Command_LoadMessageTop
        {
            get
            {
                if (_command_LoadMessageTop is null)
                {
                    _command_LoadMessageTop = new RelayCommand<int>(onLoadMessage);
                }
                return _command_LoadMessageTop;
            }
        }

        public RelayCommand<bool> Command_IsWriting
        {
            get
            {
                if (_command_IsWriting is null)
                {
                    _command_IsWriting = new RelayCommand<bool>(onIsWriting);
                }
                return _command_IsWriting;
            }
        }

        public RelayCommand<object> Command_OpenSidePanel
        {
            get
            {
                if (_command_OpenSidePanel is null)
                {
                    _command_OpenSidePanel = new RelayCommand<object>(onOpenSidePanel);
                }
                return _command_OpenSidePanel;
            }
        }

        public RelayCommand<object> Command_OpenConference
        {
            get
            {
                if (_command_OpenConference is null)
                {
                    _command_OpenConference = new RelayCommand<object>(onOpenConference);
                }
                return _command_OpenConference;
            }
        }

        public RelayCommand<string> Command_SendMessage
        {
            get
            {
                if (_command_SendMessage is null)
                {
                    _command_SendMessage = new RelayCommand<string>(SendMessage);
                }
                return _command_SendMessage;
            }
        }

        public RelayCommand<string> Command_SelectGroup
        {
            get
            {
                if (_command_SelectGroup is null)
                {
                    _command_SelectGroup = new RelayCommand<string>(SelectGroup);
                }
                return _command_SelectGroup;
            }
        }

        public RelayCommand<string> Command_Assist
        {
            get
            {
                if (_command_Assist is null)
                {
                    _command_Assist = new RelayCommand<string>(onAssist);
                }
                return _command_Assist;
            }
        }
        public RelayCommand<IMessage> Command_HelpCancel
        {
            get
            {
                if (_command_HelpCancel is null)
                {
                    _command_HelpCancel = new RelayCommand<IMessage>(onHelpCancel);
                }
                return _command_HelpCancel;
            }
        }

        public RelayCommand<IMessage> Command_ReplyMessage
        {
            get
            {
                if (_command_ReplyMessage is null)
                {
                    // The picked message's Document becomes the parent of the next message sent.
                    _command_ReplyMessage = new RelayCommand<IMessage>(message => {
                        CurrentReplyMessage = message;
                    });
                }
                return _command_ReplyMessage;
            }
        }
      
        public RelayCommand<IEnumerable<CNotification>> Command_OpenMessage
        {
            get
            {
                if (_command_OpenMessage is null)
                {
                    // onOpenMessage chooses between a single group and the wall, based on the
                    // notifications' owners.
                    _command_OpenMessage = new RelayCommand<IEnumerable<CNotification>>(onOpenMessage);
                }
                return _command_OpenMessage;
            }
        }

        public RelayCommand<CCollabGroup> CommandDelete
        {
            get
            {
                if (_commandDelete is null)
                {
                    // Only groups of type Group are deleted; see onDeleteGroup.
                    _commandDelete = new RelayCommand<CCollabGroup>(onDeleteGroup);
                }
                return _commandDelete;
            }
        }

        public RelayCommand<string> CommandChangeName
        {
            get
            {
                if (_commandChangeName is null)
                {
                    _commandChangeName = new RelayCommand<string>(onChangeName);
                }
                return _commandChangeName;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPrattleViewModel"/> class. 
        /// </summary>
        public CPrattleViewModel() : base()
        {
            // Handlers are registered before initAsync starts, so events arriving during startup
            // already reach them.
            CMessengerManager.SIGNALR_STATE.Receive(this, onSignalrStates);
            CMessengerManager.ADD_CONTACTS_LIST.Receive(this, onAddContactsList);
            CMessengerManager.REMOVE_CONTACTS_LIST.Receive(this, onRemoveContactsList);
            CMessengerManager.CHAT_NOTIFICATION_RECEIVE.Receive(this, onReceiveNotification);
            CMessengerManager.GROUP_UPDATED.Receive(this, onGroupUpdated);
            CMessengerManager.DOCUMENT_UPDATED.Receive(this, onDocumentUpdated);
            CMessengerManager.CHAT_WRITING.Receive(this, onWriting);
            // Added-document notifications share onReceiveNotification with chat notifications.
            CMessengerManager.DOCUMENT_ADD_NOTIFICATION.Receive(this, onReceiveNotification);
            // initAsync catches and logs its own exceptions.
            TaskMonitor.Create(initAsync);
        }

        private async Task initAsync()
        {
            try
            {
                setConnectionInfos();

                // The wall is a group built from the current user's contact, given a new
                // GroupCollab whose LastAction is now.
                var mywallContact = ViewModelLocator.CurrentUser.Contact.Contact.Clone<CContact>();
                mywallContact.GroupCollab = new CGroupCollab() { LastAction = DateTime.Now };

                MyWall = new CCollabGroup(mywallContact, ViewModelLocator.CurrentUser);
                // Assigning the wall runs the CurrentGroup setter before any group is loaded, so
                // the screen starts on the wall.
                CurrentGroup = MyWall;

                // Forces a server fetch of the group list.
                await updateGroupsAsync(true);
                // Must follow the group load. It compares notification targets with MyGroups, and
                // with an empty list every reply and voicemail notification would be marked read.
                removeNotificationWillBeIgnored();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Marks as read the Reply and Voicemail notifications whose ToGuid is not the guid of a
        /// group in MyGroups. Example: with notifications for groups A and X and MyGroups holding A
        /// only, the X notification is marked read and A's stays.
        /// </summary>
        private void removeNotificationWillBeIgnored()
        {
            var allgroups = ViewModelLocator.Instance.Main.NotificationManager.AllNotifications.Where(u => u.Value.ActionType == EActionType.Reply || u.Value.ActionType == EActionType.Voicemail);
            var groupGuids = MyGroups.Select(u => u.Guid);

            var usersToRemove = allgroups.Where(u => !groupGuids.Contains(u.Value.ToGuid)).ToArray();
            ViewModelLocator.Instance.Main.NotificationManager.ReadNotifications(usersToRemove.Select(u => u.Value.NotifGuid));
        }

        /// <summary>
        /// Sets IsConnected from the SignalR manager. When offline, ErrorMessage tells whether a
        /// connection is still being attempted; when online, a version check runs in the
        /// background.
        /// </summary>
        private void setConnectionInfos()
        {
            IsConnected = CTwsManager.SignalRManager.IsConnected;

            if (!IsConnected)
            {
                if (CTwsManager.SignalRManager.IsConnecting)
                {
                    ErrorMessage = "Connection en cours. Veuillez patienter...";
                }
                else
                {
                    ErrorMessage = Language.ConnectionFailed;
                }
            }
            else
            {
                // The check is not awaited, so this method returns before the version is known. A
                // false answer later sets IsConnected to false and shows an incompatibility
                // message.
                CTwsManager.SignalRManager.CheckVersion().ContinueWith(async (t) =>
                {
                    var version = await t;
                    if (!version)
                    {
                        IsConnected = false;
                        ErrorMessage = "Problème d'incompatibilité entre le 'serveur TWS' et 'le client Welvonia TWS', veuillez contacter votre administrateur";
                    }
                });
            }
        }
        /// <summary>
        /// Joins the one-to-one conversation with the given user on the server and returns its
        /// group guid. The group list is loaded first when it is empty. The duo is inserted at
        /// index 1, or at index 0 when the list is still empty, and is skipped if its guid is
        /// already listed. Example: [A, B] becomes [A, D, B]. With select true, the duo is then
        /// selected through SelectGroup.
        /// </summary>
        public async Task<string> DuoAsync(string userGuid, bool select = true)
        {
            var duo = await CTwsManager.SignalRManager.JoinDuoAsync(userGuid);
            if (MyGroups.Count == 0)
            {
                await updateGroupsAsync();
            }

            var duoCollabGroup = duo.ToCollabGroup(ViewModelLocator.CurrentUser);
            if (!MyGroups.Any(u => u.Guid == duoCollabGroup.Guid))
            {
                if (MyGroups.Count == 0)
                {
                    MyGroups.Insert(0, duoCollabGroup);
                }
                else
                {
                    MyGroups.Insert(1, duoCollabGroup);
                }
            }
            if (select)
            {
                SelectGroup(duoCollabGroup.Guid);
            }
            return duoCollabGroup.Guid;
        }
        /// <summary>
        /// Takes the static lock, looks up the group by guid and assigns it only when it differs
        /// from the current one, so re-selecting does not reset messages. An unknown guid makes
        /// CurrentGroup null. PRATTLEWINDOW_OPEN is sent with the resulting group whenever MyGroups
        /// is not null.
        /// </summary>
        public void SelectGroup(string groupGruid)
        {
            lock (_locker)
            {
                try
                {
                    if (!(MyGroups is null))
                    {
                        var groupe = MyGroups.FirstOrDefault(u => u.Guid == groupGruid);
                        if (CurrentGroup != groupe)
                        {
                            CurrentGroup = groupe;
                        }
                        CMessengerManager.PRATTLEWINDOW_OPEN.Send(CurrentGroup);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }

        /// <summary>
        /// When a reply is pending, its document is sent as the parent. The reply is cleared only
        /// after the send completes, so a send that throws, as with no group selected, is logged
        /// and the reply is kept.
        /// </summary>
        public async void SendMessage(string message)
        {
            try
            {
                if (CurrentReplyMessage is null)
                {
                    await CTwsManager.SignalRManager.SendMessage2Async(CurrentGroup.Guid, message, document: null);
                }
                else
                {
                    await CTwsManager.SignalRManager.SendMessage2Async(CurrentGroup.Guid, message, CurrentReplyMessage.Document);
                }
                CurrentReplyMessage = null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Runs only for groups of type Group that have a contact and a member guid list. Each
        /// member guid is looked up in turn, one awaited call at a time. People not found (null)
        /// are skipped; the rest are subscribed for events and attached to the group.
        /// </summary>
        private async Task setCurrentUsers()
        {
            var currentUsers = new List<CContactExt>();
            // Captured before the awaits, so the users go to the group that was current when the
            // method started, even if the selection changes meanwhile.
            var group = CurrentGroup;
            if (CurrentGroup != null && CurrentGroup.GetContact() != null
                && CurrentGroup.GroupCollab.Userguids != null && CurrentGroup.Type == EContactType.Group)
            {
                foreach (var userguids in CurrentGroup.GroupCollab.Userguids)
                {
                    var user = await CTwsManager.PeopleManager.GetPersonAsync(userguids);
                    if (user != null)
                    {
                        currentUsers.Add(user);
                    }
                }

                CTwsManager.PeopleManager.SubscribeForEvents(currentUsers);
                group.SetUsers(currentUsers);
            }
        }

        private void onLoadMessage(int count)
        {
        }

        /// <summary>
        /// Clears the loaded messages and runs activeCurrentGroup, which also resets the side
        /// panel.
        /// </summary>
        private void onBackDownMessages()
        {
            CurrentMessages.Clear();
            activeCurrentGroup();
        }

        /// <summary>
        /// Looks for the picked search result among the loaded messages by document guid. If found,
        /// ScrollMessage points at it; if not, the message list is cleared. The selection is then
        /// reset to null.
        /// </summary>
        private void selectSearched()
        {
            if (!(SelectedSearchedMessage is null))
            {
                var message = CurrentMessages.FirstOrDefault(u => u.Document != null && u.Document.Guid == SelectedSearchedMessage.Guid);
                if (message is null)
                {
                    CurrentMessages.Clear();
                }
                else
                {
                    ScrollMessage = message;
                }
                SelectedSearchedMessage = null;
            }
        }

        /// <summary>
        /// Searches Reply documents in the selected group, and blank text sets SearchResult to
        /// null. On failure, including when no group is selected, the error is logged and its text
        /// placed in SearchResult.ErrorMessage; an empty result is created first when there is
        /// none.
        /// </summary>
        private async void search()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_valueToSearch))
                {
                    SearchResult = await CTwsManager.SignalRManager.SearchDocumentsAsync(CurrentGroup.Guid, _valueToSearch, EActionType.Reply);
                }
                else
                {
                    SearchResult = null;
                }
                // Drops any pick made in the previous results.
                SelectedSearchedMessage = null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                if (SearchResult is null)
                {
                    SearchResult = new CSearchIndexResult<CDocument>();
                }
                SearchResult.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Shows an assistance popup that cannot be closed by hand, then calls UrlRequest for the
        /// owner with the selected group's contact.
        /// </summary>
        private async void onAssist(string ownerGuid)
        {
            try
            {
                AssistStarted = true; // Pour éviter de restarter un appel 
                var notifPopup = new CNotificationGeneric()
                {
                    Id = "PopupAssistance",
                    Title = Language.Assistance,
                    Message = Language.Demand_in_progress + " ...",
                    CanManualClose = false,
                    OpeningTime = 30
                };


                CMessengerManager.OPEN_POPUP.Send(notifPopup);


                // Only the exact answer "UserUnreacheable" is handled; any other answer leaves the
                // first popup and AssistStarted as they were.
                var er = await CTwsManager.SignalRManager.UrlRequest(ownerGuid, CurrentGroup.Contact);

                if (er == "UserUnreacheable")
                {
                    // Pour éviter de restarter un appel  
                    AssistStarted = false;
                    // The same popup object is changed and sent again, so it keeps the
                    // "PopupAssistance" Id, now with a timer and a smaller OpeningTime.
                    notifPopup.Message = "Utilisateur injoignable";
                    notifPopup.DisplayTimer = true;
                    notifPopup.OpeningTime = 5;
                    CMessengerManager.OPEN_POPUP.Send(notifPopup);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        /// <summary>
        /// Adds a "Closed" reply child to the help message's document, saves it, and then asks for
        /// a refresh so other clients show the request as closed. When the save fails, the child
        /// is taken off again and no refresh is asked for.
        /// </summary>
        private async void onHelpCancel(IMessage message)
        {
            // Created outside the try, so the cleanup after it removes this same instance.
            var document = new CDocument() { ActionType = EActionType.Reply, Text = "Closed" };
            CResult<CDocument> result = null;
            try
            {
                var doc = message.Document;

                // Created when missing, so the Add cannot fail on a null list.
                if (doc.ChildDocuments is null)
                {
                    doc.ChildDocuments = new ObservableCollection<CDocument>();
                }

                doc.ChildDocuments.Add(document);

                result = await CWebServicesManager.Instance.SocialCollaboration.TWS_SaveDocument(doc);

                if (result != null && result.Ok)
                {
                    await CTwsManager.SignalRManager.RefreshMessage(message.Document);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            if (result is null || !result.Ok)
            {
                message?.Document?.ChildDocuments?.Remove(document);
            }
        }
       
        /// <summary>
        /// Passes the writer info to the group with the matching guid. Notifications with no
        /// content, or for groups not in MyGroups, are ignored.
        /// </summary>
        private void onWriting(NotificationMessage<CPrattleWriter> obj)
        {
            var prattleWriting = obj.Content;
            if (!(prattleWriting is null))
            {
                var group = MyGroups.FirstOrDefault(u => u.Guid == prattleWriting.GroupGuid);
                if (!(group is null))
                {
                    group.SetWriter(prattleWriting);
                }
            }
        }

        /// <summary>
        /// Loads the selected group's filter row from the local database, or makes a new unsaved
        /// one for it. The backing fields are set directly, bypassing the setters, so
        /// activeCurrentGroup does not run three times; the change events are raised afterwards.
        /// With no selected group, the previous row is kept.
        /// </summary>
        private void getFilter()
        {
            if (!(CurrentGroup is null))
            {
                _currentGroupfilterDb = CTwsManager.DbLiteManager.GetOne<CChatFilterDb>(filter => filter.GroupGuid == CurrentGroup.Guid);
                if (_currentGroupfilterDb is null)
                {
                    _currentGroupfilterDb = new CChatFilterDb() { GroupGuid = CurrentGroup.Guid };
                }
            }
            _messageFilter = _currentGroupfilterDb.MessageFilter;
            _voiceMailFilter = _currentGroupfilterDb.VoiceMailFilter;
            _callFilter = _currentGroupfilterDb.CallFilter;
            RaisePropertyChanged(nameof(MessageFilter));
            RaisePropertyChanged(nameof(VoiceMailFilter));
            RaisePropertyChanged(nameof(CallFilter));
        }

        /// <summary>
        /// Copies the three flags into the row and starts the save without waiting for it. A row
        /// created by getFilter is written to the database only through this method.
        /// </summary>
        private void saveFilter()
        {
            if (!(_currentGroupfilterDb is null))
            {
                _currentGroupfilterDb.MessageFilter = MessageFilter;
                _currentGroupfilterDb.VoiceMailFilter = VoiceMailFilter;
                _currentGroupfilterDb.CallFilter = CallFilter;

                TaskMonitor.Create(CTwsManager.DbLiteManager.SaveAsync(_currentGroupfilterDb));
            }
        }

        private void onDocumentUpdated(NotificationMessage<CDocument> obj)
        {
            var document = obj.Content;
            var doc = CurrentMessages.Where(m => m.Document?.Guid == document.Guid).Select(message => CurrentMessages.IndexOf(message)).ToList();
           
        }
        /// <summary>
        /// Only CCollabGroup arguments open the conversation window; other values are ignored.
        /// </summary>
        private void onOpenConference(object obj)
        {
            if (obj is CCollabGroup groupe)
            {
                CMessengerManager.CONVERSATIONWINDOW_OPEN.Send(groupe);
            }
        }

        /// <summary>
        /// A string picks a panel: "SEARCH" opens search, and any other string opens an empty
        /// panel. An IMessage is shown directly, and other arguments change nothing.
        /// </summary>
        private void onOpenSidePanel(object obj)
        {
            if (obj is string messageType)
            {
                switch (messageType)
                {
                    case "SEARCH":
                        SelectedMessage = new CMessageSearch(User);
                        break;
                    default:
                        SelectedMessage = new CMessageEmpty(User);
                        break;
                }

                return;
            }

            if (obj is IMessage iMessage)
            {
                SelectedMessage = iMessage;
                return;
            }
        }

        /// <summary>
        /// Under the semaphore, a known group takes the new display name, picture and GroupCollab,
        /// and its LastAction is set to now so it sorts first. An unknown group, or one whose
        /// Ownerguids no longer contain the user, triggers a server fetch.
        /// </summary>
        private async void onGroupUpdated(NotificationMessage<CContact> obj)
        {
            try
            {
                var needUpdate = false;
                try
                {
                    await _semaphoreSlim.WaitAsync();

                    var updatedGroup = MyGroups.FirstOrDefault(u => u.Guid == obj.Content.Guid);
                    if (!(updatedGroup is null))
                    {
                        var newGroup = new CCollabGroup(obj.Content, ViewModelLocator.CurrentUser);
                        updatedGroup.DisplayName = newGroup.DisplayName;
                        updatedGroup.CurrentPicture = newGroup.CurrentPicture;
                        updatedGroup.Contact.GroupCollab = newGroup.GroupCollab;
                        updatedGroup.GroupCollab.LastAction = DateTime.Now;
                    }
                    else
                    {
                        needUpdate = true;
                    }

                    if (updatedGroup != null && !updatedGroup.Contact.GroupCollab.Ownerguids.Contains(User.User.Guid))
                    {
                        needUpdate = true;
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    // Released before updateGroupsAsync, which waits on the same count-one
                    // semaphore; keeping it would block that call forever.
                    _semaphoreSlim.Release();
                }


                // With needUpdate false, the current groups are only re-sorted and re-filtered.
                await updateGroupsAsync(needUpdate);
                await setCurrentUsers();

                // When the update concerns another group whose Ownerguids include the user, that
                // group becomes current on the UI thread. Example: while viewing A, an update for
                // B listing the user as owner makes B current, or makes CurrentGroup null if B is
                // not in MyGroups.
                if (!(CurrentGroup is null) && CurrentGroup.Guid != obj.Content.Guid && obj.Content.GroupCollab.Ownerguids.Contains(User.User.Guid))
                {
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                    {
                        CurrentGroup = MyGroups.FirstOrDefault(u => u.Guid == obj.Content.Guid);
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Any non-null content triggers a refresh with a server fetch.
        /// </summary>
        private void onRemoveContactsList(NotificationMessage<CContactsListExt> obj)
        {
            if (!(obj.Content is null))
            {
                TaskMonitor.Create(() => updateGroupsAsync());
            }
        }
        /// <summary>
        /// Asks the server to create a group for the list's GroupCollabGuid; MyGroups is not
        /// changed here.
        /// </summary>
        private async void onAddContactsList(NotificationMessage<CContactsListExt> obj)
        {
            try
            {
                var contact = obj.Content;
                if (!(contact is null))
                {
                    await CTwsManager.SignalRManager.CreateGroup(contact.ContactsList.GroupCollabGuid, null);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Every state change refreshes the connection info. On Connected, notifications are
        /// reloaded before the groups, so orderGroups attaches the fresh notifications to each
        /// group.
        /// </summary>
        private async void onSignalrStates(NotificationMessage<EPrattleConnectionState> notification)
        {
            var state = notification.Content;

            setConnectionInfos();

            if (state == EPrattleConnectionState.Connected)
            {
                await ViewModelLocator.Instance.Main.NotificationManager.GetAsync();
                await updateGroupsAsync(true);
            }
        }

        /// <summary>
        /// With no selected group, a null guid is sent.
        /// </summary>
        private async void onIsWriting(bool isWriting)
        {
            await CTwsManager.SignalRManager.IsWritingAsync(CurrentGroup?.Guid, isWriting);
        }

        /// <summary>
        /// Notifications from a single distinct owner open the group named by the first
        /// notification's ToGuid; several owners, or none, return to the wall. Example: three
        /// notifications from one owner select the first one's group.
        /// </summary>
        private void onOpenMessage(IEnumerable<CNotification> notifications)
        {
            string collabGuid = null;
            var owners = notifications.Select(u => u.OwnerGuid).Distinct().ToArray();
            if (owners.Length == 1)
            {
                collabGuid = notifications.First().ToGuid;
                SelectGroup(collabGuid);
            }
            else
            {
                onSelectWall();
            }
        }

        /// <summary>
        /// Only multi-user groups can be deleted. The group is removed here only when the server
        /// answers 0 (done). The list removal and the return to the wall are sent to the UI thread.
        /// </summary>
        private void onDeleteGroup(CCollabGroup group)
        {
            if (group.Type == EContactType.Group)
            {
                // await t yields the server's result, and any value other than 0 leaves everything
                // as it is.
                CTwsManager.SignalRManager.DeleteGroup(group.Guid).ContinueWith(async t =>
                {
                    if (await t != 0)
                        return;
                    var groupToDelete = MyGroups.FirstOrDefault(u => u.Guid == group.Guid);
                    if (!(groupToDelete is null))
                    {
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            MyGroups.Remove(groupToDelete);
                            CTwsManager.SignalRManager.LeaveRoom(groupToDelete.Guid);
                        });
                    }
                    // The return to the wall happens even when the group was already gone from
                    // MyGroups.
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => CurrentGroup = MyWall);
                });
            }
        }

        /// <summary>
        /// Empty names and names equal to the current display name are ignored; any other name is
        /// sent to the server for the current group.
        /// </summary>
        private void onChangeName(string groupName)
        {
            if (CurrentGroup.DisplayName != groupName && !string.IsNullOrEmpty(groupName))
            {
                TaskMonitor.Create(() => CTwsManager.SignalRManager.UpdateGroupName(CurrentGroup.Guid, groupName));
            }
        }
        private void onSelectWall()
        {
            // The setter does not compare values. Going through null gives listeners a null change
            // notification before the wall's, and the filter flags are saved twice.
            CurrentGroup = null;
            CurrentGroup = MyWall;
        }

        /// <summary>
        /// Wraps each contact in a CCollabGroup for the current user and returns an array; null
        /// contacts give null.
        /// </summary>
        private IEnumerable<CCollabGroup> makeCollabGroup(IEnumerable<CContact> contacts)
        {
            return contacts?.Select(g => new CCollabGroup(g, ViewModelLocator.CurrentUser)).ToArray();
        }

        /// <summary>
        /// With update false and a non-empty list, the current groups are only re-sorted. Otherwise
        /// the server list is merged: groups the server lacks are dropped, new ones are wrapped and
        /// added, and existing objects are kept. Example: MyGroups {A,B,C} and server {B,C,D} give
        /// D as new, and the union {A,B,C,D} has 4 items against 3, so A is excluded, leaving
        /// {B,C,D}. The result is sorted, filtered and applied by orderGroups.
        /// </summary>
        private async Task updateGroupsAsync(bool update = true)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();

                IEnumerable<CCollabGroup> groupsCollab = null;
                if (update || MyGroups?.Count == 0)
                {
                    var myGroups = await CTwsManager.SignalRManager.GetMyGroupsAsync();
                    // A null server answer leaves groupsCollab null, so MyGroups stays untouched.
                    if (!(myGroups is null))
                    {
                        var updatedGroups = myGroups.Where(u => !MyGroups.Select(v => v.Guid).Contains(u.Guid));
                        var updatedCollab = makeCollabGroup(updatedGroups);
                        groupsCollab = MyGroups.Union(updatedCollab);

                        if (myGroups.Length < groupsCollab.Count())
                        {
                            var excludes = groupsCollab.Select(u => u.Guid).Except(myGroups.Select(u => u.Guid));
                            groupsCollab = groupsCollab.Where(u => !excludes.Contains(u.Guid));
                        }

                        // Sorted by the local time of LastAction, most recent first.
                        groupsCollab = groupsCollab.OrderByDescending(u => u.Contact.GroupCollab.LastAction.ToLocalTime());
                    }
                }
                else
                {
                    groupsCollab = MyGroups.OrderByDescending(u => u.Contact.GroupCollab.LastAction.ToLocalTime());
                }

                if (groupsCollab != null)
                {
                    // Suggestions added by filterGroups come after this step, so their HasVideo is
                    // not set here.
                    groupsCollab.ForEach(gc=> gc.HasVideo = canVideo(gc));

                    groupsCollab = filterGroups(Filter, groupsCollab);

                    await orderGroups(groupsCollab);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Video needs both the chat and the video authorization parameters (a missing one counts
        /// as false) and at least one video device. Groups of type Group also need the TWS_VIS
        /// authorization, and other groups need a video codec in the monitored device's SIP
        /// configuration. Any exception gives false.
        /// </summary>
        private bool canVideo(CCollabGroup gc)
        {
            try
            {
                var hasVideoPermission = (ViewModelLocator.CurrentUser.Parameters.AuthorizeChat?.TypedValue ?? false) && (ViewModelLocator.CurrentUser.Parameters.AuthorizeVideo?.TypedValue ?? false);
                var hasVideo = gc.Contact.Type == EContactType.Group ? ViewModelLocator.CurrentUser.Authorizations.TWS_VIS : ViewModelLocator.CurrentUser.MonitoredDevice.SipConfiguration?.VideoCodec != null;

                return hasVideoPermission && IsVideoDispo && hasVideo;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs on the UI thread and changes MyGroups in place to match the target order. Example:
        /// with MyGroups [A,B,C] and target [C,A,D], C moves to 0, giving [C,A,B]; A stays; D is
        /// inserted at 2 and its room joined, giving [C,A,D,B]; B is left over, so it is removed
        /// and its room left, ending at [C,A,D].
        /// </summary>
        private async Task orderGroups(IEnumerable<CCollabGroup> groupsCollab)
        {
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                try
                {
                    // When the order already matches, only the notifications are refreshed.
                    if (!groupsCollab.SequenceEqual(MyGroups))
                    {
                        var orderedGroups = groupsCollab.Select(u => u.Guid).ToArray();

                        for (int index = 0; index < orderedGroups.Length; index++)
                        {
                            var groupToIndex = MyGroups.FirstOrDefault(u => u.Guid == orderedGroups[index]);
                            if (!(groupToIndex is null))
                            {
                                var oldIndex = MyGroups.IndexOf(groupToIndex);
                                if (oldIndex != index)
                                {
                                    MyGroups.Move(oldIndex, index);
                                }
                            }
                            else
                            {
                                MyGroups.Insert(index, groupsCollab.ToArray()[index]);
                                CTwsManager.SignalRManager.JoinRoom(groupsCollab.ToArray()[index].Guid);
                            }
                        }

                        // Groups absent from the target, including those hidden by a text filter,
                        // are removed and their rooms left.
                        if (MyGroups.Count > orderedGroups.Length)
                        {
                            var groupsToDelete = MyGroups.Select(u => u.Guid).Except(orderedGroups).ToArray();
                            for (int index = 0; index < groupsToDelete.Length; index++)
                            {
                                var groupToIndex = MyGroups.FirstOrDefault(u => u.Guid == groupsToDelete[index]);
                                if (!(groupToIndex is null))
                                {
                                    MyGroups.Remove(groupToIndex);
                                    CTwsManager.SignalRManager.LeaveRoom(groupToIndex.Guid);
                                }
                            }
                        }
                    }


                    // Runs in every case, so each group gets the notifications the manager now
                    // holds for it.
                    foreach (var group in MyGroups)
                    {
                        group.AddNotifications(ViewModelLocator.Instance.Main.NotificationManager.GetNotifications(group.Guid));
                    }

                    RaisePropertyChanged(nameof(MyGroups));
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        /// <summary>
        /// A blank filter returns the groups unchanged. Otherwise people not yet in a group are
        /// added as suggestions, everything is sorted by DisplayName, and a group is kept only when
        /// every word of the filter appears in its lowercased ToString().
        /// </summary>
        private static IEnumerable<CCollabGroup> filterGroups(string filter, IEnumerable<CCollabGroup> groupsCollab)
        {
            if (!string.IsNullOrWhiteSpace(filter))
            {
                // Keeps people who are not the current user, whose Contact.IsUser is true, who are
                // not owned by the current user and whose guid is not already a group.
                var users = ViewModelLocator.Instance.ContactsManager.MyPeople.Where(u => u.Guid != ViewModelLocator.CurrentUser.Contact.Guid
                            && u.Contact.IsUser && u.OwnerUser.Contact.Guid != ViewModelLocator.CurrentUser.Contact.Guid
                            && !groupsCollab.Select(v => v.Guid).Contains(u.Guid)).ToArray();

                var suggestions = new List<CCollabGroup>();
                foreach (var user in users)
                {
                    var suggestExt = new CCollabGroup(user.Contact, ViewModelLocator.CurrentUser);
                    // Suggestions get an empty GroupCollab with LastAction at DateTime.MinValue,
                    // and no presences.
                    suggestExt.Contact.GroupCollab = new CGroupCollab() { LastAction = DateTime.MinValue };
                    suggestExt.Contact.Presences = new ObservableCollection<CPresenceInfo>();
                    // A person already listed in the Userguids of a PrivateWall group is not
                    // suggested again.
                    if (!groupsCollab.Any(u => u.Type == EContactType.PrivateWall && u.GroupCollab.Userguids.Contains(user.Guid)))
                    {
                        suggestions.Add(suggestExt);
                    }
                }
                groupsCollab = groupsCollab.Union(suggestions).OrderBy(u=>u.DisplayName);
                filter = CTools.ConvertirChaineSansAccent(filter);
                // Splits the lowercased text on every character outside a-z and 0-9 and drops
                // empty pieces. Example: "Jean-Luc M" gives "jean", "luc" and "m", and each must
                // be a substring.
                var spliter = new Regex(@"[^a-z0-9]");
                var filters = spliter.Split(filter.ToLower()).Where(u => !string.IsNullOrWhiteSpace(u)).ToArray();
                groupsCollab = groupsCollab.Where(u => u.ToString().ToLower().Contains(filters.First())).Distinct();

                foreach (var filterItem in filters.Skip(1))
                {
                    groupsCollab = groupsCollab.Where(u => u.ToString().ToLower().Contains(filterItem));
                }
            }

            return groupsCollab;
        }
        /// <summary>
        /// A "REMOTE|CLOSE" parameter sends REMOTE_CLOSE, and processing then continues. A
        /// parameter matching the remote-control pattern, whose first pipe-separated part is the
        /// current user's contact guid, opens the remote window and shows a popup; the method then
        /// returns without touching groups. Any other notification refreshes its group.
        /// </summary>
        private void onReceiveNotification(NotificationMessage<CNotification> notification)
        {
            if(notification.Content.Parameter == "REMOTE|CLOSE")
            {
                CMessengerManager.REMOTE_CLOSE.Send();
            }

            // Matches a first part, a pipe, then an https URL on the REMOTE port with a
            // RemoteControl path and a sessionID query.
            var sessionRegex = $@"(.+)\|https:\/\/(.+):{CTwsManager.Ports.REMOTE.Port}\/RemoteControl\?sessionID=(.+)";

            if (notification.Content.Parameter !=null && Regex.IsMatch(notification.Content.Parameter, sessionRegex))
            {
                if(notification.Content.Parameter.Split('|')[0] == ViewModelLocator.CurrentUser.Contact.Guid) {
                    CMessengerManager.REMOTEWINDOW_OPEN.Send(notification.Content.Parameter.Split('|')[1] + "&requesterName=" + ViewModelLocator.CurrentUser.Contact.DisplayName+"|" + notification.Content.Parameter.Split('|')[2]);

                    var popupData = new CNotificationGeneric() { Id = "PopupAssistance", OpeningTime = 5, Title = Language.Assistance, Message = Language.Connection_established};
                    CMessengerManager.OPEN_POPUP.Send(popupData);
                    return;
                }
            }
            var group = MyGroups.FirstOrDefault(u => u.Guid == notification.Content.ToGuid);
            if (!(group is null))
            {
                // Setting LastAction to the notification time makes the re-sort put this group
                // first.
                group.GroupCollab.LastAction = notification.Content.CreatedAt;
            }
            // A server fetch is forced only when the target group is not already in MyGroups.
            TaskMonitor.Create(() => updateGroupsAsync(!MyGroups.Any(u => u.Guid == notification.Content.ToGuid)));
        }

        /// <summary>
        /// Refreshes the groups, forcing a server fetch when the guid is unknown or forceUpdate is
        /// true. It is async void, so callers cannot await it.
        /// </summary>
        public async void UpdateGroups(string CollabGroupGuid, bool forceUpdate)
        {
            await updateGroupsAsync(!MyGroups.Any(u => u.Guid == CollabGroupGuid) || forceUpdate);
        }

        /// <summary>
        /// For a non-null group, clears the loaded messages, resets the side panel to an empty
        /// placeholder and raises CurrentMessages. The flag is set and cleared within one locked
        /// block, so the unlocked check only skips calls made while another thread is inside it.
        /// </summary>
        private void activeCurrentGroup()
        {
            if (!_activatingCurrentGroup)
            {
                lock (_lockerActivating)
                {
                    try
                    {
                        if (!_activatingCurrentGroup)
                        {
                            if (!(CurrentGroup is null))
                            {
                                _activatingCurrentGroup = true;
                                CurrentMessages.Clear();
                                SelectedMessage = new CMessageEmpty(User);
                                RaisePropertyChanged(nameof(CurrentMessages));
                            }
                        }
                        _activatingCurrentGroup = false;
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                        _activatingCurrentGroup = false;
                    }
                }
            }
        }
    }
}
