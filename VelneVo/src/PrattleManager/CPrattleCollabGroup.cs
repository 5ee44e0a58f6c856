/*
 * Backs one open chat group: it holds the observable list of messages shown for that group, loads
 * pages of them through PrattleViewModel, and keeps the list in step with messenger broadcasts,
 * SignalR calls and file-upload progress events. The constructor reads the group's filter flags
 * from the local database, starts the first load of the 20 newest messages, subscribes to
 * document-received, document-updated and notification messages, and hooks the shared upload
 * progress event. Dispose saves the filters, closes the user's own open help requests and unhooks
 * both the messenger and the event. Messages created locally or received live are inserted at
 * index 0. The _activatingCurrentGroup and MostRecentMessageLoaded flags decide whether a new load
 * may start and whether incoming documents are inserted or cause a reload.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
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
using ZenvoTec.Files;
using ZenvoTec.Interfaces;
using ZenvoTec.LocalDatabase;
using ZenvoTec.Messenger;
using DaldaLia;
using BrideNor;
using BrideNor.WebServices;

namespace VelneVo.PrattleManager
{
    /// <summary>
    /// Wraps exactly one CCollabGroup, fixed at construction; the constructor rejects null, so
    /// later members use CollabGroup without checking it.
    /// </summary>
    public class CPrattleCollabGroup : ObservableObject, IDisposable
    {
        /// <summary>
        /// Read from ViewModelLocator on every access, so it always reflects whoever is the current
        /// user at call time.
        /// </summary>
        public CUser User => ViewModelLocator.CurrentUser;
        /// <summary>
        /// Guards only the double-checked _activatingCurrentGroup test in activeCurrentGroup.
        /// </summary>
        private readonly object _lockerActivating = new object();
        public int _line = 5;
        private ELoadingAction _loadingStates;
        /// <summary>
        /// Set by loadMessage: noAction when the list was empty, fromUp for a Descending load,
        /// fromDown for an Ascending load, and none once the load returns.
        /// </summary>
        public ELoadingAction LoadingStates { get => _loadingStates; set { _loadingStates = value; RaisePropertyChanged("LoadingStates"); } }

        #region filter
        private string _filter;
        private bool _callFilter;
        private bool _messageFilter;
        private bool _voiceMailFilter;
        private string _valueToSearch;
        /// <summary>
        /// Holds the merged chat and file search hits built by search, or null when the search text
        /// is blank.
        /// </summary>
        private CSearchIndexResult<CDocument> _searchResult;
        private CDocument _selectedSearchedMessage;
        /// <summary>
        /// Target message the view scrolls to; searchDocument sets it once the searched document is
        /// in the list.
        /// </summary>
        private IMessage _scrollMessage;
        #endregion filter
        #region properties
        private CCollabGroup _collabGroup;
        public CCollabGroup CollabGroup => _collabGroup;
        /// <summary>
        /// True from the moment activeCurrentGroup starts a full reload until loadMessage returns
        /// (or the start throws); while true, further activeCurrentGroup calls do nothing.
        /// </summary>
        private bool _activatingCurrentGroup;
        private ObservableCollection<IMessage> _currentMessages;
        private bool _currentMessagesLoading;
        /// <summary>
        /// True while the list reaches the newest message; false means an older window is shown,
        /// and onReceiveDocument then drops incoming documents instead of inserting them.
        /// </summary>
        private bool _mostRecentMessageLoaded;
        private double _scrollBarOffset;
        private IMessage _selectedMessage;
        /// <summary>
        /// Per-group filter record, found by group Guid in getFilter and written back in
        /// saveFilter.
        /// </summary>
        private CChatFilterDb _currentGroupfilterDb;
        /// <summary>
        /// Each filter setter stores the value before calling activeCurrentGroup, so the reload it
        /// starts and checkAndBreakByFilterOnMessageType both read the new flag; if a reload is
        /// already running the call is skipped by the _activatingCurrentGroup guard.
        /// </summary>
        public bool CallFilter
        {
            get => _callFilter; set
            {
                _callFilter = value;
                activeCurrentGroup();
                RaisePropertyChanged("CallFilter");
            }
        }
        public bool MessageFilter
        {
            get => _messageFilter; set
            {
                _messageFilter = value;
                activeCurrentGroup();
                RaisePropertyChanged("MessageFilter");
            }
        }
        public bool VoiceMailFilter
        {
            get => _voiceMailFilter; set
            {
                _voiceMailFilter = value;
                activeCurrentGroup();
                RaisePropertyChanged("VoiceMailFilter");
            }
        }
        /// <summary>
        /// Setting the text starts search, which is async void, so SearchResult changes only after
        /// both remote searches return.
        /// </summary>
        public string ValueToSearch
        {
            get => _valueToSearch; set
            {
                _valueToSearch = value;
                search();
                RaisePropertyChanged("ValueToSearch");
            }
        }
        public CSearchIndexResult<CDocument> SearchResult
        {
            get => _searchResult; set
            {
                _searchResult = value;
                RaisePropertyChanged("SearchResult");
            }
        }
        /// <summary>
        /// Acts as a one-shot action: selectSearched jumps to the document and sets this back to
        /// null, and that nested set does nothing more because selectSearched ignores null.
        /// </summary>
        public CDocument SelectedSearchedMessage
        {
            get => _selectedSearchedMessage; set
            {
                _selectedSearchedMessage = value;
                selectSearched();

                RaisePropertyChanged("SelectedSearchedMessage");
            }
        }

        public IMessage ScrollMessage { get => _scrollMessage; set { _scrollMessage = value; RaisePropertyChanged("ScrollMessage"); } }

        /// <summary>
        /// Recomputed on each read: keeps messages whose exact runtime type is CMessageHelpNeeded
        /// and whose document has ChildDocuments still null, so a request that received any child
        /// (for example the "Closed" child from onHelpCancel) drops out, as do subclasses.
        /// </summary>
        public List<IMessage> HelpMessages
        {
            get
            {
                var helpneededmessage = CurrentMessages.Where(m => m.GetType() == typeof(CMessageHelpNeeded) && m.Document != null && m.Document.ChildDocuments == null).ToList();
                return helpneededmessage;
            }
        }

        /// <summary>
        /// Created lazily once and never replaced, so bindings and the loaders always work on the
        /// same collection instance.
        /// </summary>
        public ObservableCollection<IMessage> CurrentMessages
        {
            get
            {

                if (_currentMessages == null)
                {
                    _currentMessages = new ObservableCollection<IMessage>();
                }

                return _currentMessages;
            }
        }
        /// <summary>
        /// Also raises NoMessage and HelpMessages because both are computed from this flag and the
        /// list.
        /// </summary>
        public bool CurrentMessagesLoading
        {
            get => _currentMessagesLoading; set
            {
                _currentMessagesLoading = value;
                RaisePropertyChanged("NoMessage");
                RaisePropertyChanged("CurrentMessagesLoading");
                RaisePropertyChanged("HelpMessages");
            }
        }

        public IMessage SelectedMessage { get => _selectedMessage; set { _selectedMessage = value; RaisePropertyChanged("SelectedMessage"); } }


        /// <summary>
        /// True only after loading has finished and the list is still empty, so an empty list
        /// during loading does not show the empty state.
        /// </summary>
        public bool NoMessage => !CurrentMessagesLoading && CurrentMessages.Count() == 0;

        public double ScrollBarOffset
        {
            get
            {
                return _scrollBarOffset;
            }
            set
            {
                // ObservableObject.Set raises PropertyChanged only when the new offset differs
                // from the stored one.
                Set(ref _scrollBarOffset, value);
            }
        }

        public bool MostRecentMessageLoaded
        {
            get
            {
                return _mostRecentMessageLoaded;
            }
            set
            {
                _mostRecentMessageLoaded = value;
                RaisePropertyChanged("MostRecentMessageLoaded");
            }
        }

        private ObservableCollection<IMenuItem> _copyMenuItems;
        public ObservableCollection<IMenuItem> CopyMenuItems
        {
            get
            {

                if (_copyMenuItems == null)
                {
                    _copyMenuItems = new ObservableCollection<IMenuItem>();
                }

                return _copyMenuItems;
            }
        }
        private CMenuItem _copyMenuItemSelected;
        /// <summary>
        /// A null assignment falls back to the first entry, which setCopyMenu always adds as
        /// "None", so CopyMenuItems must be filled before this setter runs with null.
        /// </summary>
        public CMenuItem CopyMenuItemSelected
        {
            get => _copyMenuItemSelected; set
            {
                if (value == null)
                {
                    _copyMenuItemSelected = (CMenuItem)CopyMenuItems[0];
                }
                else
                {
                    _copyMenuItemSelected = value;
                }

                RaisePropertyChanged("CopyMenuItemSelected");
                RaisePropertyChanged("ShowCopyMenuItemSelected");
            }
        }

        public bool ShowCopyMenuItemSelected
        {
            // Reference comparison against the "None" entry: true whenever an SMS number is
            // selected.
            get => CopyMenuItems[0] != CopyMenuItemSelected;
        }
        #endregion properties


        #region command
        /// <summary>
        /// A reply target is taken only while no files are waiting to be dropped; otherwise the
        /// click is ignored.
        /// </summary>
        public RelayCommand<IMessage> Command_ReplyMessage
        {
            get
            {
                if (_command_ReplyMessage == null)
                {
                    _command_ReplyMessage = new RelayCommand<IMessage>((message) =>
                    {
                        if (CollabGroup.DropFiles.Count == 0)
                        {
                            CollabGroup.CurrentReplyMessage = message;
                        }
                    }, false);
                }
                return _command_ReplyMessage;
            }
        }
        public RelayCommand<string> Command_SendMessage
        {
            get
            {
                if (_command_SendMessage == null)
                {
                    _command_SendMessage = new RelayCommand<string>(onSendMessage, false);
                }
                return _command_SendMessage;
            }
        }
        public RelayCommand<string> Command_EditMessage
        {
            get
            {
                if (_command_EditMessage == null)
                {
                    _command_EditMessage = new RelayCommand<string>(onEditMessage, false);
                }
                return _command_EditMessage;
            }
        }

        public RelayCommand Command_HelpNeeded
        {
            get
            {
                if (_command_HelpNeeded == null)
                {
                    _command_HelpNeeded = new RelayCommand(onHelpNeeded);
                }
                return _command_HelpNeeded;
            }
        }

        /// <summary>
        /// Forwards the typing state for this group to SignalR; nothing is stored locally.
        /// </summary>
        public RelayCommand<bool> Command_IsWriting
        {
            get
            {
                if (_command_IsWriting == null)
                {
                    _command_IsWriting = new RelayCommand<bool>(async (isWriting) =>
                    {
                        await CTwsManager.SignalRManager.IsWritingAsync(CollabGroup.Guid, isWriting);
                    }, false);
                }
                return _command_IsWriting;
            }
        }

        /// <summary>
        /// The parameter chooses the direction: fromUp pages with onRefreshTop, any other value
        /// with onRefreshBottom.
        /// </summary>
        public RelayCommand<ELoadingAction> Command_Refresh
        {
            get
            {
                if (_command_Refresh == null)
                {
                    _command_Refresh = new RelayCommand<ELoadingAction>(onRefresh);
                }
                return _command_Refresh;
            }
        }
        /// <summary>
        /// Accepts either an action string or a message; see onOpenSidePanel for how each is
        /// mapped.
        /// </summary>
        public RelayCommand<object> Command_OpenSidePanel
        {
            get
            {
                if (_command_OpenSidePanel == null)
                {
                    _command_OpenSidePanel = new RelayCommand<object>(onOpenSidePanel);
                }
                return _command_OpenSidePanel;
            }
        }
        public RelayCommand Command_BackDownMessages
        {
            get
            {
                if (_command_BackDownMessages == null)
                {
                    _command_BackDownMessages = new RelayCommand(onBackDownMessages);
                }
                return _command_BackDownMessages;
            }
        }
        public RelayCommand<IMessage> Command_HelpCancel
        {
            get
            {
                if (_command_HelpCancel == null)
                {
                    _command_HelpCancel = new RelayCommand<IMessage>(onHelpCancel);
                }

                return _command_HelpCancel;
            }
        }

        public RelayCommand Command_SelectFirstNewMessage
        {
            get
            {
                if (_command_SelectFirstNewMessage == null)
                {
                    _command_SelectFirstNewMessage = new RelayCommand(onFirstNewMessage);
                }
                return _command_SelectFirstNewMessage;
            }
        }
        #endregion

        #region command member
        private RelayCommand<IMessage> _command_ReplyMessage;
        private RelayCommand<string> _command_SendMessage;
        private RelayCommand<string> _command_EditMessage;
        private RelayCommand<bool> _command_IsWriting;
        private RelayCommand<ELoadingAction> _command_Refresh;
        private RelayCommand<object> _command_OpenSidePanel;
        private RelayCommand _command_BackDownMessages;
        private RelayCommand _command_HelpNeeded;
        private RelayCommand<IMessage> _command_HelpCancel;
        private RelayCommand _command_SelectFirstNewMessage;
        #endregion command member
        /// <summary>
        /// Order matters: getFilter must run before activeCurrentGroup so the first load sees the
        /// saved flags, and setCopyMenu runs last so the "None" entry exists before anything reads
        /// CopyMenuItemSelected.
        /// </summary>
        public CPrattleCollabGroup(CCollabGroup group)
        {
            if (group == null)
            {
                throw new Exception("group not be null");
            }

            _collabGroup = group;
            getFilter();
            activeCurrentGroup();
            subscribeMessenger();

            // FileApi is reached through a shared instance; while this handler is attached the
            // instance keeps this object reachable, which is why Dispose removes it.
            CWebServicesManager.Instance.FileApi.ProgressChanged += fileApi_ProgressChanged;

            RaisePropertyChanged("CollabGroup");
            setCopyMenu();
        }

        /// <summary>
        /// Index 0 is always "None"; after it, one entry per SMS phone of the group's contact,
        /// tagged with UserData "SMS" so onSendMessage can recognise it; the selection then resets
        /// to "None".
        /// </summary>
        private void setCopyMenu()
        {
            CopyMenuItems.Add(new CMenuItem { Text = "None", Command = new RelayCommand<CMenuItem>(onSelectCopyMenu) });
            var phones = CollabGroup?.Contact?.Phones.Where(u => u.Type == EContactInfoType.SMS);
            if (phones != null && phones.Count() > 0)
            {
                foreach (var item in phones)
                {
                    var menu = new CMenuItem { Text = item.Value, UserData = "SMS", Command = new RelayCommand<CMenuItem>(onSelectCopyMenu) };
                    CopyMenuItems.Add(menu);
                }
            }

            CopyMenuItemSelected = (CMenuItem)CopyMenuItems[0];
        }

        private void onSelectCopyMenu(CMenuItem item)
        {
            CopyMenuItemSelected = item;
        }
        /// <summary>
        /// Prepends the notification Guid to the matching message's Notifications array, so the
        /// newest comes first: existing ["a"] plus new "b" becomes ["b","a"].
        /// </summary>
        private void onReceiveNotification(NotificationMessage<CNotification> notification)
        {
            var message = CurrentMessages.FirstOrDefault(u => u.Document != null && u.Document.Guid == notification.Content.RootDoc);

            if (message != null)
            {
                var npd = new List<string> { notification.Content.NotifGuid };
                if (message.Notifications != null)
                {
                    npd.AddRange(message.Notifications);
                }

                message.Notifications = npd.ToArray();
            }

            // The group is looked up by the notification's ToGuid, while UpdateGroups is passed
            // this view model's group Guid and false.
            var group = ViewModelLocator.Instance.Main.Prattle.MyGroups.FirstOrDefault(g => g.Guid == notification.Content.ToGuid);

            if (group != null)
            {
                group.GroupCollab.LastAction = notification.Content.CreatedAt;
                ViewModelLocator.Instance.Main.Prattle.UpdateGroups(CollabGroup.Guid, false);
            }
        }
        ~CPrattleCollabGroup()
        {
            Dispose();
        }
        /// <summary>
        /// onHelpCancel skips requests whose first child is already "Closed", so only the user's
        /// own open help requests get closed here.
        /// </summary>
        public void Dispose()
        {
            saveFilter();

            CurrentMessages.Where(m => m.GetType() == typeof(CMessageHelpNeeded) && m.IsMine).ToList().ForEach(m =>
            {
                onHelpCancel(m);
            });
            unsubscribeMessenger();
            CWebServicesManager.Instance.FileApi.ProgressChanged -= fileApi_ProgressChanged;
        }
        /// <summary>
        /// Unsubscribing first means a repeated call leaves one registration per message, not two;
        /// document receipt is keyed by the group Guid, so only this group's documents reach
        /// onReceiveDocument.
        /// </summary>
        private void subscribeMessenger()
        {
            unsubscribeMessenger();
            CMessengerManager.CHAT_DOCUMENT_RECEIVE.Receive(this, _collabGroup.Guid, onReceiveDocument);
            CMessengerManager.DOCUMENT_UPDATED.Receive(this, onDocumentUpdated);
            CMessengerManager.DOCUMENT_ADD_NOTIFICATION.Receive(this, onReceiveNotification);
        }

        private void unsubscribeMessenger()
        {
            CMessengerManager.CHAT_DOCUMENT_RECEIVE.Unreceive(this, _collabGroup.Guid, onReceiveDocument);
            CMessengerManager.DOCUMENT_UPDATED.Unreceive(this, onDocumentUpdated);
            CMessengerManager.DOCUMENT_ADD_NOTIFICATION.Unreceive(this, onReceiveNotification);
        }
        /// <summary>
        /// Width keeps the aspect ratio with integer division: height 140 on a 1000 by 700 image
        /// gives 140 * 1000 / 700 = 200; the file is written to the temp folder under "th_" plus
        /// the source name, so two sources with the same name overwrite each other.
        /// </summary>
        public string ResizeImageToThumbnail(string filename, int height)
        {
            var thumbfilename = "th_" + Path.GetFileName(filename);
            var image = Image.FromFile(filename);
            var width = (height * image.Width) / image.Height;

            var img = image.GetThumbnailImage(width, height, null, IntPtr.Zero);
            using (MemoryStream destinationImage = new MemoryStream())
            {
                img.Save(destinationImage, ImageFormat.Jpeg);
                var destinationFile = Path.GetTempPath() + thumbfilename;

                img.Save(destinationFile);

                return destinationFile;
            }
        }
        /// <summary>
        /// Joins the enabled filters' action-type names with "|" in the fixed order call, voice
        /// mail, message; for example Call plus Message gives
        /// "PT_SAY_GROUP_CALL_LOGS|PT_SAY_GROUP_PARTICIPANT|PT_SAY_GROUP_FILE", and no filter gives
        /// an empty string.
        /// </summary>
        public string FilterBuilder()
        {
            var filters = new List<string>();
            if (CallFilter)
            {
                filters.Add(EActionType.PT_SAY_GROUP_CALL_LOGS.ToString());
            }

            if (VoiceMailFilter)
            {
                filters.Add(EActionType.PT_SAY_GROUP_VOICE_MAIL_MESSAGES.ToString());
            }

            if (MessageFilter)
            {
                filters.Add(EActionType.PT_SAY_GROUP_PARTICIPANT.ToString());
                filters.Add(EActionType.PT_SAY_GROUP_FILE.ToString());
            }

            if (filters.Count > 0)
            {
                return string.Join("|", filters);
            }
            return "";
        }
        /// <summary>
        /// Pending dropped files win over plain text: the trimmed text is sent as their caption
        /// instead of as its own message.
        /// </summary>
        private async void onSendMessage(string message)
        {

            try
            {
                message = message?.Trim();
                if (CollabGroup.DropFiles?.Count() > 0)
                {

                    // OnDropFiles is not awaited; its loop has already started every upload task
                    // over the collection by the time it first awaits and Clear runs.
                    OnDropFiles(message, CollabGroup.DropFiles);
                    CollabGroup.DropFiles.Clear();
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(message))
                {
                    // The local document gets a new lower-case Guid, and the same Guid is passed
                    // to SendMessage2Async; onReceiveDocument treats a received document whose
                    // Guid is already listed as an update, not as a new entry.
                    var doc = new CDocument
                    {
                        CreateOn = DateTime.Now,
                        ActionType = EActionType.PT_SAY_GROUP_MESSAGE,
                        Text = message ?? "",
                        OwnerGuid = User.User.Guid,
                        OwnerFirstName = User.User.Firstname,
                        OwnerLastName = User.User.Lastname,
                        OwnerPicture = User.User.Picture,
                        ToGuid = CollabGroup.Guid,
                        Guid = Guid.NewGuid().ToString().ToLower()
                    };

                    var fakeMessage = PrattleLocator.Instance.PrattleViewModel.getDocMessage(doc);

                    // Shown at the top right away, before the server round trip completes.
                    CurrentMessages.Insert(0, fakeMessage);

                    // Uses the selected menu text as the SMS copy number only when its UserData is
                    // "SMS"; with "None" selected this is null.
                    var copy_phone = CopyMenuItemSelected.UserData?.ToString() == "SMS" ? CopyMenuItemSelected.Text : null;
                    await CTwsManager.SignalRManager.SendMessage2Async(CollabGroup.Guid, message, CollabGroup.CurrentReplyMessage?.Document, copy_phone, null, doc?.Guid);
                    // The reply target is cleared only after the send call returns.
                    CollabGroup.CurrentReplyMessage = null;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Splits at the first colon only, so the text may itself contain colons: "abc:hi: there"
        /// gives "abc" and "hi: there" after trimming.
        /// </summary>
        private async void onEditMessage(string message)
        {
            var data = message.Split(new char[] { ':' }, 2);
            await CTwsManager.SignalRManager.UpdateMessageAsync(CollabGroup.Guid, data[0], data[1].Trim());
        }
        /// <summary>
        /// Uploads each DropFile in parallel on the thread pool, each tagged with a CMessageUpload
        /// so fileApi_ProgressChanged can show a placeholder, then sends all successful files in
        /// one SendFileAsync call with the message text and finally disposes every dropped item;
        /// items of other types are passed over.
        /// </summary>
        public async void OnDropFiles(string message, IEnumerable<IDropFile> datas)
        {

            try
            {
                var files = new List<CFile>();

                var tasks = new List<Task>();
                foreach (var data in datas)
                {
                    tasks.Add(Task.Run(async () =>
                    {
                        if (data is DropFile dropFile)
                        {
                            var fileInfo = new FileInfo(dropFile.FullFilename);
                            CFile file = new CFile { Size = fileInfo.Length, Name = dropFile.Filename, Tags = dropFile.Tags, MimeType = dropFile.MimeType };
                            var information = new CMessageUpload(User, new CDocument { CreateOn = DateTime.Now }) { Group = CollabGroup, File = file };

                            var result = await CWebServicesManager.Instance.FileApi.Upload(dropFile.FullFilename, information);

                            if (result.Ok)
                            {
                                file.Guid = result.Result;
                                // The 140-pixel-high thumbnail is uploaded with null user data, so
                                // its progress events produce no placeholder in the list.
                                if (dropFile.IsPicture)
                                {
                                    //generate tumbnail if Image is a picture

                                    var thumbnail = ResizeImageToThumbnail(dropFile.FullFilename, 140);

                                    var resultThumb = await CWebServicesManager.Instance.FileApi.Upload(thumbnail, null);

                                    file.ThumbnailId = resultThumb.Result;
                                }

                                if (CurrentMessages.Contains(information))
                                {

                                    // The list is bound to the UI, so removal is marshalled to the
                                    // UI thread from this pool thread.
                                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                                    {
                                        CurrentMessages.Remove(information);
                                    });
                                }

                                // Tasks finish concurrently and List is not thread-safe, so
                                // additions are serialised on the list itself.
                                lock (files)
                                {
                                    files.Add(file);
                                }
                            }
                            else
                            {
                                // A failed upload leaves its placeholder in place, marked with the
                                // error text.
                                information.ErrorMessage = result.ErrorMessage;
                                information.Error = true;
                            }
                        }
                    }));
                }
                await Task.WhenAll(tasks);

                // Only files that received a non-blank Guid from the upload are sent; if none did,
                // no file message goes out.
                var goodFiles = files.Where(u => !string.IsNullOrWhiteSpace(u.Guid));
                if (goodFiles.Count() > 0)
                {
                    await CTwsManager.SignalRManager.SendFileAsync(CollabGroup.Guid, message, goodFiles);
                }

                foreach (var file in datas)
                {
                    file.Dispose();
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The semaphore is static, so help requests from every open group are sent one at a time;
        /// the message body is a fixed marker text.
        /// </summary>
        private async void onHelpNeeded()
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                await CTwsManager.SignalRManager.SendMessageAsync(CollabGroup.Guid, "($NeedHelp$)");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            finally { _semaphoreSlim.Release(); }
        }

        /// <summary>
        /// Closing appends a child document with text "Closed", saves it and asks SignalR to
        /// refresh it; a request whose first child already reads "Closed" is left alone, so
        /// repeated calls add nothing.
        /// </summary>
        private async void onHelpCancel(IMessage message)
        {
            if (message.Document.ChildDocuments != null && message.Document.ChildDocuments.Count > 0) //onHelpCancel already happen
            {
                if (message.Document.ChildDocuments.First().Text == "Closed")
                {
                    return;
                }
            }
            var childdoc = new CDocument
            {
                ActionType = EActionType.PT_SAY_GROUP_PARTICIPANT,
                Text = "Closed"
            };
            var document = message.Document;
            if (document.ChildDocuments == null)
            {
                document.ChildDocuments = new ObservableCollection<CDocument>();
            }

            document.ChildDocuments.Add(childdoc); document.RaiseChildDocumentsChange();
            await CWebServicesManager.Instance.SocialCollaboration.TWS_SaveDocument(document);
            await CTwsManager.SignalRManager.RefreshMessage(message.Document);
        }

        /// <summary>
        /// Both sync objects are static and shared by every instance, so refreshes and incoming
        /// documents of all groups are serialised together.
        /// </summary>
        private static readonly object _locker = new object();
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The lock covers only the start of a refresh: onRefreshBottom is async void and returns
        /// at its first await, and onRefreshTop only queues a task.
        /// </summary>
        private void onRefresh(ELoadingAction loadingAction)
        {
            lock (_locker)
            {
                if (loadingAction == ELoadingAction.fromUp)
                {
                    onRefreshTop();
                    return;
                }
                onRefreshBottom();
            }
        }

        /// <summary>
        /// "SEARCH" opens the search panel message, any other string the empty panel, and a message
        /// shows itself; any other argument leaves the selection unchanged.
        /// </summary>
        private void onOpenSidePanel(object obj)
        {
            if (obj is string action)
            {
                if (action == "SEARCH")
                {
                    SelectedMessage = new CMessageSearch(User);
                }
                else
                {
                    SelectedMessage = new CMessageEmpty(User);
                }
            }
            else if (obj is IMessage message)
            {
                SelectedMessage = message;
            }

        }

        /// <summary>
        /// Only an older window (MostRecentMessageLoaded false) is dropped and replaced by the
        /// newest 20 messages; when already at the newest, nothing happens.
        /// </summary>
        private void onBackDownMessages()
        {
            if (!MostRecentMessageLoaded)
            {
                CurrentMessages.Clear();
                activeCurrentGroup();
            }
        }

        /// <summary>
        /// The save is handed to TaskMonitor without awaiting, so Dispose does not wait for it to
        /// finish.
        /// </summary>
        private void saveFilter()
        {
            if (_currentGroupfilterDb != null)
            {
                _currentGroupfilterDb.MessageFilter = MessageFilter;
                _currentGroupfilterDb.VoiceMailFilter = VoiceMailFilter;
                _currentGroupfilterDb.CallFilter = CallFilter;

                TaskMonitor.Create(CTwsManager.DbLiteManager.SaveAsync(_currentGroupfilterDb));
            }
        }
        /// <summary>
        /// Writes the backing fields directly rather than through the setters, so loading the saved
        /// flags does not start three reloads; a group with no stored record gets a new one with
        /// default flags.
        /// </summary>
        private void getFilter()
        {
            if (CollabGroup != null)
            {
                _currentGroupfilterDb = CTwsManager.DbLiteManager.GetOne<CChatFilterDb>(filter => filter.GroupGuid == CollabGroup.Guid);
                if (_currentGroupfilterDb == null)
                {
                    _currentGroupfilterDb = new CChatFilterDb
                    {
                        GroupGuid = CollabGroup.Guid,
                    };
                }
            }

            _messageFilter = _currentGroupfilterDb.MessageFilter;
            _voiceMailFilter = _currentGroupfilterDb.VoiceMailFilter;
            _callFilter = _currentGroupfilterDb.CallFilter;

            RaisePropertyChanged("MessageFilter");
            RaisePropertyChanged("VoiceMailFilter");
            RaisePropertyChanged("CallFilter");
        }

        /// <summary>
        /// The progress event is shared by all uploads, so only CMessageUpload user data of this
        /// group is handled; the first Uploading event inserts the placeholder at the top on the UI
        /// thread.
        /// </summary>
        private void fileApi_ProgressChanged(object sender, CFileApiManager.ProgressEventArgs e)
        {
            var userdata = e.Userdata;
            if (userdata is CMessageUpload information)
            {
                if (e.Type == CFileApiManager.ProgressType.Uploading)
                {
                    if (!CurrentMessages.Contains(information) && information.Group.Guid == CollabGroup.Guid)
                    {

                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            CurrentMessages.Insert(0, information);
                        });
                    }
                }

                // Uploading updates the percentage and Upload_Finishing sets the flag, both
                // returning at once; only Upload_Completed falls through to the removal below, and
                // every other type is ignored.
                switch (e.Type)
                {
                    case CFileApiManager.ProgressType.Uploading:
                        {
                            information.Progress = e.ProgressPercentage;
                            return;
                        }
                    case CFileApiManager.ProgressType.Upload_Finishing:
                        {
                            information.Finishing = true;
                            return;
                        }
                    case CFileApiManager.ProgressType.Upload_Completed:
                        {
                            break;
                        }
                    default:
                        return;
                }

                if (CurrentMessages.Contains(information))
                {
                    // The completed placeholder is removed on the UI thread one second after
                    // completion, with Finishing reset first.
                    Task.Delay(1000).ContinueWith(t =>
                    {
                        information.Finishing = false;
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            CurrentMessages.Remove(information);
                        });
                    });
                }

            }
        }

        /// <summary>
        /// LoadingStates is chosen from the list state before the call, and _activatingCurrentGroup
        /// is cleared after every load, whichever method started it; an Ascending load that returns
        /// null or nothing marks the newest message as reached.
        /// </summary>
        private async Task<IEnumerable<IMessage>> loadMessage(int count, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup)
        {
            LoadingStates = CurrentMessages.Count == 0 ? ELoadingAction.noAction : direction == ESortDateDirection.Descending ? ELoadingAction.fromUp : ELoadingAction.fromDown;
            var message = await PrattleLocator.Instance.PrattleViewModel.onLoadMessageAsync(count, direction, cPrattleCollabGroup);
            _activatingCurrentGroup = false;
            LoadingStates = ELoadingAction.none;
            if (direction == ESortDateDirection.Ascending)
            {
                MostRecentMessageLoaded = message == null || message.Count() == 0;
            }
            return message;

        }

        /// <summary>
        /// Double-checked flag: the outer test skips the lock, and the inner test inside it stops a
        /// second caller that waited there. The flag is set synchronously before the async load
        /// starts and cleared in loadMessage, so filter changes made during a running load start no
        /// new one.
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
                            if (CollabGroup != null)
                            {
                                _activatingCurrentGroup = true;
                                CurrentMessagesLoading = true;

                                CurrentMessages.Clear();

                                SelectedMessage = new CMessageEmpty(User);

                                RaisePropertyChanged("CurrentMessages");
                                // Set before the load because a Descending load does not touch
                                // this flag, and the fresh list starts at the newest message.
                                MostRecentMessageLoaded = true;

                                TaskMonitor.Create(async () =>
                                {
                                    var message = await loadMessage(20, ESortDateDirection.Descending, this);
                                    if (message != null)
                                    {
                                        PrattleLocator.Instance.PrattleViewModel.addMessages(message, ESortDateDirection.Descending, this, false);

                                        RaisePropertyChanged("CurrentMessages");
                                    }

                                    CurrentMessagesLoading = false;
                                });
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                        _activatingCurrentGroup = false;
                    }
                }
            }
        }

        /// <summary>
        /// Pages 10 messages in the Descending direction onto the list; nothing is loaded while the
        /// list is empty. HelpMessages is raised right after the task is queued, not after it ends.
        /// </summary>
        private void onRefreshTop()
        {
            if (CurrentMessages.Count > 0)
            {
                TaskMonitor.Create(async () =>
                {

                    var newestmessages = await loadMessage(10, ESortDateDirection.Descending, this);
                    PrattleLocator.Instance.PrattleViewModel.addMessages(newestmessages, ESortDateDirection.Descending, this, false);//add maos in top
                });
                RaisePropertyChanged("HelpMessages");
            }
        }
        /// <summary>
        /// Pages 10 messages in the Ascending direction only while an older window is shown; an
        /// empty list or a list already at the newest just marks the newest as reached.
        /// </summary>
        private async void onRefreshBottom()
        {
            if (CurrentMessages.Count > 0 && !MostRecentMessageLoaded)
            {

                var messages = await loadMessage(10, ESortDateDirection.Ascending, this);
                if (messages != null && messages.Count() > 0)
                {
                    // loadMessage has already set the flag from this result, so this reassignment
                    // matches it: a non-empty page means more may follow.
                    MostRecentMessageLoaded = false;
                    PrattleLocator.Instance.PrattleViewModel.addMessages(messages, ESortDateDirection.Ascending, this, true);//add maos in top
                    RaisePropertyChanged("HelpMessages");
                }
                else
                {
                    MostRecentMessageLoaded = true;
                }
            }
            else
            {
                MostRecentMessageLoaded = true;
            }
        }

        /// <summary>
        /// Runs two searches, one for participant messages and one for file documents, and merges
        /// their hits newest first; Count and MaxResult are summed, so 3 chat hits plus 2 file hits
        /// give Count 5. Blank text clears the result, and the selection is reset either way.
        /// </summary>
        private async void search()
        {
            if (!string.IsNullOrWhiteSpace(_valueToSearch))
            {
                var resultOfChats = await CTwsManager.SignalRManager.SearchDocumentsAsync(CollabGroup.Guid, _valueToSearch, EActionType.PT_SAY_GROUP_PARTICIPANT);
                var resultOfCalls = await CTwsManager.SignalRManager.SearchDocumentsAsync(CollabGroup.Guid, _valueToSearch, EActionType.PT_SAY_GROUP_FILE);

                var alldocs = new List<CDocument>();

                if (resultOfChats.Result != null)
                {
                    alldocs.AddRange(resultOfChats.Result);
                }

                if (resultOfCalls.Result != null)
                {
                    alldocs.AddRange(resultOfCalls.Result);
                }

                var allResult = new CSearchIndexResult<CDocument>
                {
                    Count = resultOfChats.Count + resultOfCalls.Count,
                    MaxResult = resultOfChats.MaxResult + resultOfCalls.MaxResult,
                    SearchValue = _valueToSearch,

                    Result = alldocs.OrderByDescending(u => u.CreateOn).ToArray()
                };

                SearchResult = allResult;
            }
            else
            {
                SearchResult = null;
            }
            SelectedSearchedMessage = null;
        }

        private void selectSearched()
        {
            if (SelectedSearchedMessage != null)
            {
                searchDocument(SelectedSearchedMessage);
                SelectedSearchedMessage = null;
            }
        }

        /// <summary>
        /// A document already in the list is simply scrolled to. Otherwise the list is replaced by
        /// that document alone, then 10 messages are loaded Descending and 5 Ascending around it,
        /// and the view scrolls to its entry.
        /// </summary>
        private void searchDocument(CDocument document)
        {
            var searchedMessage = CurrentMessages.FirstOrDefault(u => u.Document != null && u.Document.Guid == document.Guid);// message stay in list
            if (searchedMessage == null)//need load group from !
            {
                CurrentMessages.Clear();

                searchedMessage = PrattleLocator.Instance.PrattleViewModel.getDocMessage(document);
                PrattleLocator.Instance.PrattleViewModel.addMessages(new List<IMessage> { searchedMessage }, ESortDateDirection.Ascending, this, false);

                TaskMonitor.Create(async () =>
                {
                    var olderMessages = await loadMessage(10, ESortDateDirection.Descending, this);
                    // A non-empty Ascending result leaves MostRecentMessageLoaded false, so later
                    // live documents follow the older-window path in onReceiveDocument.
                    var moreRecentMessages = await loadMessage(5, ESortDateDirection.Ascending, this);


                    PrattleLocator.Instance.PrattleViewModel.addMessages(olderMessages, ESortDateDirection.Descending, this, false);
                    PrattleLocator.Instance.PrattleViewModel.addMessages(moreRecentMessages, ESortDateDirection.Ascending, this, false);
                    ScrollMessage = CurrentMessages.FirstOrDefault(u => u.Document != null && u.Document.Guid == searchedMessage.Document.Guid);
                });

            }
            else
            {
                ScrollMessage = searchedMessage;
            }

        }

        /// <summary>
        /// Runs on the UI thread under the shared static lock. While an older window is shown, a
        /// document from the current user reloads the newest messages and any other document is
        /// dropped; otherwise any listed message whose document Guid equals the new document's
        /// RootGuid is removed before it is handled.
        /// </summary>
        private void onReceiveDocument(NotificationMessage<CDocument> notification)
        {

            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                lock (_locker)
                {
                    try
                    {
                        var document = notification.Content;
                        if (document != null)
                        {
                            if (!MostRecentMessageLoaded)
                            {
                                if (document.OwnerGuid == ViewModelLocator.CurrentUser.Token.UserGuid)
                                {
                                    onBackDownMessages();
                                }

                                return;
                            }
                            var m = CurrentMessages.FirstOrDefault(u => u.Document != null && u.Document.Guid == document.RootGuid);
                            if (m != null)
                            {
                                CurrentMessages.Remove(m);
                            }

                            var pattern = @"(.+)\|https:\/\/(.+):" + CTwsManager.Ports.REMOTE.Port.ToString() + @"\/RemoteControl\?sessionID=(.+)";

                            if (document.Text != null && Regex.IsMatch(document.Text, pattern) && document.Text.Split(new char[] { '|' })[0] == ViewModelLocator.CurrentUser.Contact.Guid)
                            {
                                // The sent string is the URL followed by "&requesterName=", the
                                // user's display name, "|" and the document's ToGuid.
                                CMessengerManager.REMOTEWINDOW_OPEN.Send(document.Text.Split(new char[] { '|' })[1] + "&requesterName=" + ViewModelLocator.CurrentUser.Contact.DisplayName + "|" + document.ToGuid);
                                var notif = new CNotificationGeneric { Id = "PopupAssistance", OpeningTime = 5, Title = Language.Assistance, Message = Language.Connection_established };
                                CMessengerManager.OPEN_POPUP.Send(notif);
                            }
                            else if ((document.Text == null && document.Call != null) || !(Regex.IsMatch(document.Text, pattern) || (document.Text.Contains("|") && document.Text.Split(new char[] { '|' })[1] == "NO"))) // Possible SubMessage, Call, Message, File, Other
                            {

                                // Reached when the text is null and a call is attached, or when
                                // the text neither matches the pattern nor has "NO" as its second
                                // "|" part. Messages are added only if the group Guid is in the
                                // document's ACLs, or the group contact is a group whose members
                                // include both the sender and the recipient.
                                if ((CollabGroup != null && document.Acls.Contains(CollabGroup.Guid)) || (CollabGroup.Contact.Type == EContactType.Groups && CollabGroup.Contact.GroupCollab.Userguids.Contains(document.ToGuid) && CollabGroup.Contact.GroupCollab.Userguids.Contains(document.OwnerGuid))) //applied only for the group is open => hence currentMessage is a part of collabgroup
                                {
                                    // A date separator goes on top only when the top item is not
                                    // one already, the document has no help-accepted child, and
                                    // the list is empty or its top message has a different date;
                                    // for example a message of the 3rd arriving over one of the
                                    // 2nd gets a separator dated the 3rd.
                                    if (!(CurrentMessages.FirstOrDefault() is CMessageDateSeparator))//add Date separator message if needed
                                        if (document.ChildDocuments == null || !document.ChildDocuments.Any(u => u.ActionType == EActionType.PT_SAY_GROUP_PARTICIPANT_HELP_ACCEPTED))
                                            if (CurrentMessages.Count == 0 || CurrentMessages.FirstOrDefault().Document.CreateOn.Date != document.CreateOn.Date)
                                            {
                                                CurrentMessages.Insert(0, new CMessageDateSeparator(User) { Date = document.CreateOn.Date });
                                            }

                                    var newMessage = PrattleLocator.Instance.PrattleViewModel.getDocMessage(document);
                                    // Drops message types that the active filters exclude; see
                                    // checkAndBreakByFilterOnMessageType.
                                    if (checkAndBreakByFilterOnMessageType(newMessage?.GetType()))
                                    {
                                        return;
                                    }

                                    newMessage.IsInstant = true;
                                    // A document whose Guid is already listed, such as one sent
                                    // from here, is handled as an update of the existing entry
                                    // rather than inserted twice.
                                    if (CurrentMessages.Where(m => m.Document != null).FirstOrDefault(m => m.Document.Guid == document.Guid) != null)
                                    {
                                        onDocumentUpdated(notification);
                                    }
                                    else
                                    {
                                        var CurrentCollabGroup = ViewModelLocator.Instance.Main.Prattle.MyGroups.FirstOrDefault(group => group.Guid == CollabGroup.Guid);
                                        if (CurrentCollabGroup != null)
                                        {
                                            CurrentCollabGroup.GroupCollab.LastAction = document.CreateOn;
                                        }
                                        CurrentMessages.Insert(0, newMessage);
                                    }
                                }

                                // Runs whether or not the message was added here; the second
                                // argument is true only for help-needed documents.
                                ViewModelLocator.Instance.Main.Prattle.UpdateGroups(CollabGroup.Guid, document.ActionType == EActionType.PT_SAY_GROUP_HELP_NEEDED);
                            }
                            else if (document.Text.Contains("|") && document.Text.Split(new char[] { '|' })[1] == "NO")
                            {
                                // A text whose second "|" part is "NO" is shown only as the
                                // refused-connection popup.
                                var notif = new CNotificationGeneric { Id = "PopupAssistance", OpeningTime = 5, Title = Language.Assistance, Message = Language.Connection_refused };
                                CMessengerManager.OPEN_POPUP.Send(notif);
                            }
                            RaisePropertyChanged("NoMessage");
                            RaisePropertyChanged("HelpMessages");
                        }
                    }
                    catch (Exception e)
                    {
                        CLogger.Error(e);
                    }
                }
            });
        }

        /// <summary>
        /// Returns true to drop a message, only while the call or message filter is on: call logs
        /// drop when CallFilter is off, participant and file messages when MessageFilter is off.
        /// For example, with CallFilter on and MessageFilter off, a CMessageFile is dropped. Types
        /// compare exactly, and a null type is kept.
        /// </summary>
        private bool checkAndBreakByFilterOnMessageType(Type messageType)
        {
            if (atLeastOneFilterOn())
            {
                if (messageType == typeof(CMessageCallLogs) && !CallFilter)
                {
                    return true;
                }
                else if (messageType == typeof(CMessageParticipant) && !MessageFilter)
                {
                    return true;
                }
                else if (messageType == typeof(CMessageFile) && !MessageFilter)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            return false;
        }

        /// <summary>
        /// VoiceMailFilter alone does not count, so with only it set every message type is kept.
        /// </summary>
        private bool atLeastOneFilterOn()
        {
            return CallFilter || MessageFilter;
        }

        /// <summary>
        /// The listed instance stays in the collection and is refreshed in place from a freshly
        /// built message for the same document, so bindings keep pointing at the same object; its
        /// child documents are replaced and a change is raised so the view redraws them.
        /// </summary>
        private void onDocumentUpdated(NotificationMessage<CDocument> obj)
        {
            var document = obj.Content;
            var messageToUpdate = CurrentMessages.FirstOrDefault(m => m.Document?.Guid == document.Guid);
            var updatedMessage = PrattleLocator.Instance.PrattleViewModel.getDocMessage(document);
            if (messageToUpdate != null && updatedMessage != null)
            {
                RaldaNo.CTools.CopyInstanceRecursive(messageToUpdate, updatedMessage);
                messageToUpdate.UpdateDocument(document);
                messageToUpdate.IsLoading = true;
                messageToUpdate.Document.ChildDocuments = document.ChildDocuments;
                messageToUpdate.Document.RaiseChildDocumentsChange();
            }
            RaisePropertyChanged("CurrentMessages");
            RaisePropertyChanged("HelpMessages");
        }

        /// <summary>
        /// Takes the group's oldest notification by CreatedAt, fetches its root document from the
        /// server and jumps to it through searchDocument; no notification or no document means
        /// nothing happens.
        /// </summary>
        private async void onFirstNewMessage()
        {
            try
            {
                var not = CollabGroup.Notifications.OrderBy(u => u.CreatedAt).FirstOrDefault();
                if (not != null)
                {
                    var guid = not.RootDoc;
                    var doc = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetDocument(DaldaLia.ViewModelLocator.Instance.Main.MyUser.User.Guid, guid);
                    if (doc != null)
                    {
                        searchDocument(doc);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
