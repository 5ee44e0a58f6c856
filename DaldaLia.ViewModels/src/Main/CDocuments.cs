/*
 * Holds a paged, date-grouped call log for one user, person or call queue, with notes stored as
 * child documents of each call document. Loading goes from refresh to refreshAsync, which fetches
 * pages from the web service; createDocumentExt wraps each CDocument in a CDocumentExt, and
 * addDocument places it in MyDocuments after inserting any date header row it needs. Messenger
 * handlers registered by the constructor feed the same add and refresh path, covering
 * notifications, call-queue events, filter and language changes, and refresh requests. Note
 * commands change child documents in place, and onSaveDocumentAsync persists them and swaps the
 * saved row back into its slot. A static SemaphoreSlim, shared by every instance, serializes loads
 * and call-queue event handling.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BrideNor;

namespace DaldaLia.ViewModels.Main
{
    /// <summary>
    /// MyDocuments mixes two kinds of rows, CDocumentExt documents and CDocumentDateList header
    /// rows, so most lookups check the type before reading Document.
    /// </summary>
    public class CDocuments : ViewModelBase
    {
        #region Binding properties
        /// <summary>
        /// The setter is private, but refreshAsync recreates the collection if it is ever null and
        /// subscribes the new instance to PeopleManager events.
        /// </summary>
        public ObservableCollection<ITwsDisplay> MyDocuments { get; private set; } = new ObservableCollection<ITwsDisplay>();
        /// <summary>
        /// Returns the same collection instance as MyDocuments, so changes go to both names;
        /// handlers raise PropertyChanged for both so bindings on either one update.
        /// </summary>
        public ObservableCollection<ITwsDisplay> MyDocumentsLite => MyDocuments;
        public EActionType ActionType
        {
            get => _actionType;
            set
            {
                _actionType = value; RaisePropertyChanged(nameof(ActionType));
            }
        }

        /// <summary>
        /// getCallQueuesList always puts the current user's own entry first. A count above one
        /// therefore means at least one call queue exists: one queue gives 2, which gives true.
        /// </summary>
        public bool DisplayCallQueuesList
        {
            get
            {
                try
                {
                    return CallQueuesList.Count > 1;
                }
                catch (Exception)
                {
                    // Any exception while building the list hides the selector instead of reaching
                    // the binding.
                    return false;
                }
            }
        }


        /// <summary>
        /// Each read builds a new collection of new CCallLogChooser objects from the locator. Later
        /// reads don't see changes made to entries taken from an earlier read.
        /// </summary>
        public ObservableCollection<CCallLogChooser> CallQueuesList
        { get => getCallQueuesList(); }
        public string CurrentPersonGuid
        {
            get => _currentPersonGuid;
            // Setting this starts a full reload through onRefresh before the change notification
            // is raised. The constructors write the backing field directly, so building an
            // instance does not load.
            set { _currentPersonGuid = value; onRefresh(ELoadingAction.LoadFull); RaisePropertyChanged(nameof(CurrentPersonGuid)); }
        }

        public CNotification NotificationMissedCall
        {
            get => _notificationMissedCall;
            set
            {
                _notificationMissedCall = value;
                RaisePropertyChanged(nameof(NotificationMissedCall));
                RaisePropertyChanged(nameof(MissedCallCounter));
            }
        }
        public int MissedCallCounter
        {
            get
            {
                // A missing notification or a non-numeric Parameter yields 0; a Parameter of "3"
                // yields 3.
                if (int.TryParse(NotificationMissedCall?.Parameter, out int result))
                {
                    return result;
                }
                return 0;
            }
        }
        public bool IsQueueCallsLog
        {
            get => _isQueueCallsLog;
            set
            {
                _isQueueCallsLog = value;
                RaisePropertyChanged(nameof(IsQueueCallsLog));
            }
        }
        public bool UseOrderByDocumentsChildrenDates
        {
            get => _useOrderByDocumentsChildrenDates;
            set
            {
                _useOrderByDocumentsChildrenDates = value;
                RaisePropertyChanged(nameof(UseOrderByDocumentsChildrenDates));
            }
        }

        /// <summary>
        /// refreshAsync sets LoadFull or AddMoreDocuments while it loads, then Empty or Refreshing
        /// once it finishes.
        /// </summary>
        public ELoadingAction LoadingStates
        {
            get => _loadingStates;
            set
            {
                _loadingStates = value;
                RaisePropertyChanged(nameof(LoadingStates));
            }
        }

        #endregion

        #region Commands
        public RelayCommand<ELoadingAction> CommandRefresh => _commandRefresh ?? (_commandRefresh = new RelayCommand<ELoadingAction>(onRefresh));
        private void onRefresh(ELoadingAction loadingAction)
        {
            // A queue log is shown only in a view that is not tied to a person and whose selected
            // guid is not the user's own. In that case the action filter is reset to None so the
            // queue's calls are not filtered.
            IsQueueCallsLog = false;
            if (!_isOnlyViewByPerson && _userGuid != CurrentPersonGuid)
            {
                ActionType = EActionType.None;
                IsQueueCallsLog = true;
            }
            refresh(loadingAction);
        }

        public RelayCommand<object> CommandChangeActionType => _commandChangeActionType ?? (_commandChangeActionType = new RelayCommand<object>(onCommandChangeActionType));
        private void onCommandChangeActionType(object obj)
        {
            onChangeActionType(obj);
        }

        public RelayCommand CommandUnload => _commandUnload ?? (_commandUnload = new RelayCommand(onUnLoad));
        private void onUnLoad()
        {
            if (MyDocuments != null)
            {
                MyDocuments.Clear();
            }
        }

        private void onClearNotification(string parameter)
        {
            // The web call runs on a TaskMonitor task, so the command returns at once and any
            // error stays inside the monitored task.
            TaskMonitor.Create(onClearNotificationAsync);
        }
        private async Task onClearNotificationAsync()
        {
            if (NotificationMissedCall != null)
            {
                // The missed-call notification is acknowledged only while the filter can show
                // missed calls (None or NotAnswered). Under other filters it stays pending and the
                // counter keeps its value.
                if (ActionType == EActionType.None || ActionType == EActionType.NotAnswered)
                {
                    await CWebServicesManager.Instance.User.TWS_AcknowledgeNotificationsAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, new string[] { NotificationMissedCall.NotifGuid });
                    NotificationMissedCall = null;
                }
            }
        }

        /// <summary>
        /// canAddChildDocument gates this command; onCancelChildDocument calls
        /// RaiseCanExecuteChanged after it closes a note, so the UI re-evaluates it.
        /// </summary>
        public RelayCommand<ITwsDisplay> Command_AddChildDocument => _command_AddChildDocument ?? (_command_AddChildDocument = new RelayCommand<ITwsDisplay>(onAddChildDocument, canAddChildDocument));
        private void onAddChildDocument(ITwsDisplay doc)
        {
            if (doc is CDocumentExt documentExt)
            {
                onAddChildDocument(documentExt);
            }
        }

        private bool canAddChildDocument(ITwsDisplay doc)
        {
            // Adding a note is refused while any note of the document is open. Documents with no
            // notes, and arguments that are not CDocumentExt, always allow it.
            if (doc is CDocumentExt documentExt && documentExt.Document.ChildDocuments != null && documentExt.Document.ChildDocuments.Count > 0)
            {
                return (documentExt.Document.ChildDocuments.FirstOrDefault(u => u.IsOpen) == null);
            }

            return true;
        }

        public RelayCommand<ITwsDisplay> Command_SaveDocument => _command_SaveDocument ?? (_command_SaveDocument = new RelayCommand<ITwsDisplay>(onSaveDocument));
        private void onSaveDocument(ITwsDisplay doc)
        {
            // Saving runs as a monitored background task, so every caller (status change, removal,
            // messenger events) returns before the web call completes.
            TaskMonitor.Create(() => onSaveDocumentAsync(doc));
        }
        private async Task onSaveDocumentAsync(ITwsDisplay doc)
        {
            try
            {

                if (doc is CDocumentExt documentExt)
                {
                    if (documentExt.Document.ChildDocuments != null)
                    {
                        // Every note is closed before saving. Open notes with no CreateOn get the
                        // current time, and notes with text but no Guid get a new one. A note with
                        // blank text and no Guid keeps its empty Guid. The edit snapshot is
                        // dropped when its note is saved, so a later cancel cannot restore old
                        // text.
                        documentExt.Document.ChildDocuments.ForEach(u =>
                        {
                            if (u != null)
                            {
                                if (u.IsOpen)
                                {
                                    if (u.CreateOn == default(DateTime))
                                    {
                                        u.CreateOn = DateTime.Now;
                                    }
                                }
                                if (!string.IsNullOrWhiteSpace(u.Text) && string.IsNullOrEmpty(u.Guid))
                                {
                                    u.Guid = Guid.NewGuid().ToString();
                                }
                                if (u.Guid == _currentEditingGuidOfChildDocument)
                                {
                                    _currentEditingGuidOfChildDocument = null;
                                }
                                u.IsOpen = false;
                            }
                        });
                    }
                    // The parent is closed before the call so the server stores it as closed.
                    documentExt.Document.IsOpen = false;
                    CResult<CDocument> result = await CWebServicesManager.Instance.SocialCollaboration.TWS_SaveDocument(documentExt.Document);
                    if (result != null && result.Ok && MyDocuments != null)
                    {
                        int indexIdoc;

                        // The row is matched by the Guid the server returns, not by the argument.
                        // If no row carries that Guid, nothing is swapped, but the editing entry
                        // is still removed and a refresh still runs.
                        var idoc = MyDocuments.FirstOrDefault(u => u is CDocumentExt && ((CDocumentExt)u).Document.Guid == result.Result.Guid);
                        if (idoc != null)
                        {
                            if (doc is CDocumentExt extended)
                            {
                                extended.Document.UpdateOn = result.Result.UpdateOn;
                                extended.Document.IsOpen = false;
                            }
                            indexIdoc = MyDocuments.IndexOf(idoc);
                            // Remove followed by Insert at the same index replaces the row on the
                            // UI thread, so bound item templates render the saved instance. The
                            // swap is skipped if the list was emptied in the meantime.
                            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                            {
                                if (MyDocuments.Count > 0)
                                {
                                    MyDocuments.Remove(idoc);
                                    MyDocuments.Insert(indexIdoc, doc);
                                }
                            });
                        }
                    }
                    // Dropping the entry lets a later createDocumentExt build a fresh wrapper
                    // instead of reusing this one. refresh(false) requests the next page, and
                    // refreshAsync drops that request if a load already holds the semaphore.
                    CurrentsDocumentsExtEditing.Remove(documentExt);
                    refresh(false);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the monitored caller never sees them.
                CLogger.Error(ex);
            }
        }

        public RelayCommand<ITwsDisplay> Command_ViewChildDocument => _command_ViewChildDocument ?? (_command_ViewChildDocument = new RelayCommand<ITwsDisplay>(onViewChildDocument));
        private void onViewChildDocument(ITwsDisplay doc)
        {
            if (doc is CDocumentExt documentExt)
            {
                // haveToChange is true, so for a closed document each call toggles whether its
                // notes are shown.
                onViewChildDocument(documentExt, true);
            }
        }

        public RelayCommand<CDocument> Command_CancelChildDocument => _command_CancelChildDocument ?? (_command_CancelChildDocument = new RelayCommand<CDocument>(onCancelChildDocument));
        private void onCancelChildDocument(CDocument doc)
        {
            // A note with no Guid has never been saved and is removed outright, which also saves
            // the parent. A saved note is only closed, after any text typed since
            // onEditChildDocument is put back.
            if (string.IsNullOrEmpty(doc.Guid))
            {
                removeChildDocument(doc);
            }
            else
            {
                var idoc = MyDocuments.FirstOrDefault(u => u is CDocumentExt && ((CDocumentExt)u).Document.ChildDocuments.FirstOrDefault(d => d.Guid == doc.Guid) != null);
                if (idoc != null)
                {
                    if (idoc is CDocumentExt documentExt)
                    {
                        var childDoc = documentExt.Document.ChildDocuments.FirstOrDefault(u => u.Guid == doc.Guid);
                        // The text is restored only when this note is the one whose snapshot was
                        // taken; edits to any other note stay in place.
                        if (_currentEditingGuidOfChildDocument == doc.Guid && _currentEditingTextOfChildDocument != childDoc.Text)
                        {
                            childDoc.Text = _currentEditingTextOfChildDocument;
                        }
                        if (_currentEditingGuidOfChildDocument == doc.Guid)
                        {
                            _currentEditingGuidOfChildDocument = null;
                        }
                        childDoc.IsOpen = false;
                    }
                }
            }
            Command_AddChildDocument.RaiseCanExecuteChanged();
        }

        public RelayCommand<CDocument> Command_EditChildDocument => _command_EditChildDocument ?? (_command_EditChildDocument = new RelayCommand<CDocument>(onEditChildDocument));
        private void onEditChildDocument(CDocument doc)
        {
            // Only one snapshot exists, so opening a second note for editing replaces the first
            // note's saved text and Guid.
            doc.IsOpen = true;
            _currentEditingTextOfChildDocument = doc.Text;
            _currentEditingGuidOfChildDocument = doc.Guid;
            // The list copy is opened too, because the argument may be a different instance with
            // the same Guid than the one shown in MyDocuments.
            var idoc = MyDocuments.FirstOrDefault(u => u is CDocumentExt && ((CDocumentExt)u).Document.ChildDocuments.FirstOrDefault(d => d.Guid == doc.Guid) != null);
            if (idoc != null)
            {
                if (idoc is CDocumentExt documentExt)
                {
                    documentExt.Document.ChildDocuments.FirstOrDefault(u => u.Guid == doc.Guid).IsOpen = true;
                }
            }
        }

        public RelayCommand<CDocumentExt> Command_DeleteDoc => _command_DeleteDoc ?? (_command_DeleteDoc = new RelayCommand<CDocumentExt>(onDeleteDoc));

        /// <summary>
        /// async void, so every exception must be caught here. After the delete, REFRESH_CALLLOG
        /// with true makes each receiver, this instance included, run a full reload through
        /// onRefreshCallLog.
        /// </summary>
        private async void onDeleteDoc(CDocumentExt obj)
        {
            try
            {
                if (obj != null)
                {
                    await CWebServicesManager.Instance.SocialCollaboration.TWS_DeleteDocument(_userGuid, obj.Guid);

                    CMessengerManager.REFRESH_CALLLOG.Send(true);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public RelayCommand<CDocument> Command_DeleteChildDocument => _command_DeleteChildDocument ?? (_command_DeleteChildDocument = new RelayCommand<CDocument>(onDeleteChildDocument));
        private void onDeleteChildDocument(CDocument doc)
        {
            removeChildDocument(doc);
        }

        public RelayCommand<string> Command_ChangeDocumentStatus => _command_ChangeDocumentStatus ?? (_command_ChangeDocumentStatus = new RelayCommand<string>(onChangeDocumentStatus));

        public RelayCommand<string> CommandClearNotification => _commandClearNotification ?? (_commandClearNotification = new RelayCommand<string>(onClearNotification));

        /// <summary>
        /// Rebuilds the ACL from ShareType, compared case-insensitively. Internal gives [domain
        /// guid], Custom gives [current person, user], and any other value gives [user]. For
        /// example, "internal" yields only DomainGuid. A closed document is saved at once; an open
        /// one keeps the new ACL until it is saved.
        /// </summary>
        private void onChangeDocumentStatus(string documentExtGuid)
        {
            if (!string.IsNullOrEmpty(documentExtGuid))
            {
                // The search runs on ITwsDisplay.Guid over every row, so a header row can match;
                // the CDocumentExt check discards it.
                var idoc = MyDocumentsLite.FirstOrDefault(u => u.Guid == documentExtGuid);
                if (idoc is CDocumentExt documentExt && documentExt.Document != null)
                {
                    if (documentExt.Document.Acls == null)
                    {
                        documentExt.Document.Acls = new List<string>();
                    }
                    documentExt.Document.Acls.Clear();
                    if (documentExt.ShareType.ToLower() == EShareType.Internal.ToString().ToLower())
                    {
                        documentExt.Document.Acls.Add(ViewModelLocator.Instance.Main.MyUser.User.DomainGuid);
                    }
                    else if (documentExt.ShareType.ToLower() == EShareType.Custom.ToString().ToLower())
                    {
                        documentExt.Document.Acls.Add(_currentPersonGuid);
                        documentExt.Document.Acls.Add(ViewModelLocator.Instance.Main.MyUser.User.Guid);
                    }
                    else
                    {
                        documentExt.Document.Acls.Add(ViewModelLocator.Instance.Main.MyUser.User.Guid);
                    }
                    if (!documentExt.Document.IsOpen)
                    {
                        onSaveDocument(idoc);
                    }
                }
            }
        }

        #endregion

        #region Privates vars
        private EActionType _actionType = EActionType.None;
        /// <summary>
        /// Guids whose contact panel was open at the last full refresh; createDocumentExt uses them
        /// to restore ContactIsOpen on rebuilt rows.
        /// </summary>
        private List<string> _openedDocuments = new List<string>();
        /// <summary>
        /// Text and Guid of the note opened for editing, kept so onCancelChildDocument can restore
        /// the text; onSaveDocumentAsync clears the Guid once that note is saved.
        /// </summary>
        private string _currentEditingTextOfChildDocument = string.Empty;
        private string _currentEditingGuidOfChildDocument;
        /// <summary>
        /// Documents opened for note-taking by createDocumentExt. A later fetch of the same Guid
        /// returns the listed instance, which keeps typed text across reloads; onSaveDocumentAsync
        /// removes entries.
        /// </summary>
        public List<CDocumentExt> CurrentsDocumentsExtEditing = new List<CDocumentExt>();
        private string _userGuid;
        private string _currentPersonGuid;
        /// <summary>
        /// Set only by the single-argument constructor. It switches loading to the person endpoint,
        /// skips contact lookup and suppresses the queue-log mode.
        /// </summary>
        private bool _isOnlyViewByPerson;
        private CNotification _notificationMissedCall;
        private int _missedCallCounter;
        private bool _useOrderByDocumentsChildrenDates = false;
        private bool _isQueueCallsLog = false;
        /// <summary>
        /// Makes sure the CollectionChanged handler is attached once, since refreshAsync checks it
        /// on every load.
        /// </summary>
        private bool BoolEventAdd;
        /// <summary>
        /// Static with a count of one, so loads and queue events of all instances run one at a
        /// time.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        private RelayCommand _commandUnload;
        private RelayCommand<string> _commandClearNotification;
        private RelayCommand<object> _commandChangeActionType;
        private ELoadingAction _loadingStates;
        private RelayCommand<ELoadingAction> _commandRefresh;
        private RelayCommand<ITwsDisplay> _command_AddChildDocument;
        private RelayCommand<ITwsDisplay> _command_ViewChildDocument;
        private RelayCommand<ITwsDisplay> _command_SaveDocument;
        private RelayCommand<CDocument> _command_CancelChildDocument;
        private RelayCommand<CDocument> _command_EditChildDocument;
        private RelayCommand<CDocument> _command_DeleteChildDocument;
        private RelayCommand<string> _command_ChangeDocumentStatus;
        private RelayCommand<CDocumentExt> _command_DeleteDoc;
        #endregion
        /// <summary>
        /// Shows the user's own log: the person guid is the user's PersonGuid. The body runs after
        /// the chained constructor, so it overrides that constructor's
        /// UseOrderByDocumentsChildrenDates value with false.
        /// </summary>
        public CDocuments() : this(ViewModelLocator.Instance.Main.MyUser.User.Guid, ViewModelLocator.Instance.Main.MyUser.User.PersonGuid, EActionType.None)
        {
            UseOrderByDocumentsChildrenDates = false;
        }
        /// <summary>
        /// Limits the view to one person's documents; ordering by note dates is turned off here as
        /// well.
        /// </summary>
        public CDocuments(string personGuid) : this(ViewModelLocator.Instance.Main.MyUser.User.Guid, personGuid, EActionType.None)
        {
            _isOnlyViewByPerson = true;
            UseOrderByDocumentsChildrenDates = false;
        }

        /// <summary>
        /// Stores the guids through the fields and registers the messenger handlers, but loads
        /// nothing; loading starts with CommandRefresh, a CurrentPersonGuid change or an incoming
        /// message.
        /// </summary>
        public CDocuments(string userGuid, string personGuid, EActionType defaultActionType)
        {
            _currentPersonGuid = personGuid;
            _userGuid = userGuid;
            initMessenger();
            UseOrderByDocumentsChildrenDates = true;
        }
        private void onNotification(NotificationMessage<CNotification> obj)
        {
            // Every notification loads the document named in its Parameter, but only notifications
            // with ActionType None become the missed-call badge.
            var notification = obj.Content;
            if (notification != null)
            {
                onUpdateCallLog(notification.Parameter);

                if (notification.ActionType == EActionType.None)
                {
                    NotificationMissedCall = notification;
                }
            }
        }

        private async Task onCallNoteOpen(CNotification notification)
        {
            await Task.Delay(500);
            refresh(false);
        }
        /// <summary>
        /// If the closed call's document is listed and the view is per person, or this user owns
        /// the matching queue outside smart attendant mode, the latest document is fetched for its
        /// Call data and saved. An editing instance with a typed open note is saved as Private;
        /// otherwise empty open notes are deleted and the list row is saved. Other cases fall back
        /// to refresh(false).
        /// </summary>
        private async Task onCallNoteClose(CNotification notification)
        {
            string documentGuid = notification.Parameter;
            CDocument currentCallDoc = null;
            var callQueue = CallQueuesList.FirstOrDefault(u => u.UserGuid == notification.OwnerGuid);
            if (MyDocuments.Where(u => u.Guid == documentGuid && u is CDocumentExt).FirstOrDefault() is CDocumentExt documentExt)
            {
                currentCallDoc = documentExt.Document;
            }

            if (currentCallDoc != null)
            {
                if (_isOnlyViewByPerson || (!ViewModelLocator.IsSmartAttendant && callQueue != null && callQueue.UserGuid == _userGuid))
                {
                    var doc = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetDocument(_userGuid, documentGuid);
                    var editingDoc = CurrentsDocumentsExtEditing.FirstOrDefault(u => u.Document.Guid == documentGuid);
                    if (editingDoc != null)
                    {
                        if (editingDoc.Document.ChildDocuments != null && editingDoc.Document.ChildDocuments.FirstOrDefault(u => u.IsOpen && !string.IsNullOrWhiteSpace(u.Text)) != null)
                        {
                            CLogger.Debug("onCallEvent - save document if a note is writing");
                            editingDoc.Document.ChildDocuments = editingDoc.Document.ChildDocuments;
                            editingDoc.ShareType = EShareType.Private.ToString();
                            editingDoc.Document.Call = doc.Call;
                            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                            {
                                onSaveDocument(editingDoc);
                            });
                            return;
                        }
                    }
                    var DocLigne = MyDocumentsLite.Where(dc => dc.Guid == documentGuid).FirstOrDefault();
                    if (DocLigne != null && (DocLigne as CDocumentExt).Document.ChildDocuments != null)
                    {
                        (DocLigne as CDocumentExt).Document.ChildDocuments.Where(ChildDoc => ChildDoc.IsOpen == true && string.IsNullOrEmpty(ChildDoc.Text)).ToList().ForEach(delegate (CDocument CDoc)
                        {
                            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                            {
                                onDeleteChildDocument(CDoc);
                            });
                        });
                    }
                    (DocLigne as CDocumentExt).Document.Call = doc.Call;
                    await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                    {
                        onSaveDocument(DocLigne);
                    });
                    return;
                }
            }
            refresh(false);
        }

        private void initMessenger()
        {
            // Notifications are received only for the user's contact guid; every registration uses
            // this instance as recipient.
            CMessengerManager.GENERICEVENT_NOTIFICATION.Receive(this, ViewModelLocator.Instance.Main.MyUser.Contact.Guid, onNotification);
            CMessengerManager.GENERICEVENT_CALLQUEUE.Receive(this, onCallQueueEvent);
            CMessengerManager.DISPLAY_DOCUMENTS_TYPE_CHANGED.Receive(this, onDocumentChanged);
            CMessengerManager.LANGUAGECHANGED.Receive(this, onChangeLanguage);
            CMessengerManager.DOCUMENT_CHANGED.Receive(this, onDocumentExtChanged);
            CMessengerManager.REFRESH_CALLLOG.Receive(this, onRefreshCallLog);
        }
        private void onUpdateCallLog(string documentGuid)
        {
            TaskMonitor.Create(() => onUpdateCallLogAsync(documentGuid));
        }
        private async Task onUpdateCallLogAsync(string documentGuid)
        {
            // The document is added only when it matches the current filter or the filter is None.
            // With the filter on Inbound, a call with IncomingCall 0 maps to Outbound and is
            // dropped.
            List<CDocument> documents = new List<CDocument>();

            var doc = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetDocument(_userGuid, documentGuid);
            if (doc != null)
            {
                var actionType = getActionType(doc);

                if (ActionType == actionType || ActionType == EActionType.None)
                {
                    documents.Add(doc);
                }
            }

            // The add runs on the UI thread because addDocument changes MyDocuments directly.
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(async () =>
            {
                if (documents != null)
                {
                    foreach (var document in documents)
                    {
                        await addDocumentAsync(document);
                    }
                }
            });
        }

        private void onRefreshCallLog(NotificationMessage<bool> obj)
        {
            // true asks for a full reload that clears the list; false asks for the next page.
            if (obj.Content)
            {
                refresh(true);
            }
            else
            {
                refresh(false);
            }
        }

        private void onDocumentExtChanged(NotificationMessage<CDocumentExt> obj)
        {
            onSaveDocument(obj.Content);
        }

        private void onChangeLanguage(string obj)
        {
            try
            {
                // Renames the user's own entry in a freshly built list. The full reload then
                // rebuilds the header rows, whose names come from LangHelper in the new language.
                CallQueuesList.FirstOrDefault(u => u.Type == EGuidType.E_User).Name = Language.Me;
                refresh(true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onDocumentChanged(NotificationMessage<EActionType> obj)
        {
            onChangeActionType(obj.Content);
        }

        private void onChangeActionType(object parameter)
        {
            // The parameter may be the enum itself or its text. If the text does not parse,
            // TryParse leaves the enum's zero value. Either way the list is then fully reloaded
            // under the new filter.
            EActionType actionType = EActionType.None;
            if (parameter is EActionType)
            {
                actionType = (EActionType)parameter;
            }
            else
            {
                Enum.TryParse(parameter.ToString(), out actionType);
            }
            ActionType = actionType;
            refresh(true);
        }

        private EActionType getActionType(CDocument document)
        {
            // IncomingCall is checked first: 0 gives Outbound and 1 gives Inbound. NotAnswered is
            // reached only when IncomingCall is some other value and Success is 0, for example
            // IncomingCall 2 and Success 0. Anything else, or a missing Call, gives None.
            if (document.Call != null)
            {
                if (document.Call.IncomingCall == 0)
                {
                    return EActionType.Outbound;
                }
                else if (document.Call.IncomingCall == 1)
                {
                    return EActionType.Inbound;
                }
                else if (document.Call.Success == 0)
                {
                    return EActionType.NotAnswered;
                }
            }
            return EActionType.None;
        }

        private void onCallQueueEvent(NotificationMessage<Telvirex.TWS.GenericClass.CGenericQueuedCCo> obj)
        {
            TaskMonitor.Create(() => onCallQueueEventAsync(obj));
        }
        private async Task onCallQueueEventAsync(NotificationMessage<Telvirex.TWS.GenericClass.CGenericQueuedCCo> obj)
        {
            // The shared semaphore is held for the whole handler, including the 2000 ms delay, so
            // full loads wait and page loads requested meanwhile are dropped.
            await _semaphoreSlim.WaitAsync();
            try
            {
                if (obj != null && CallQueuesList != null && CallQueuesList.Count > 0)
                {
                    // The queue is matched by its device number, and the event is handled only
                    // when that queue is the one on display. The document is then fetched by its
                    // call-log id, with the queue's guid as owner.
                    var queue = CallQueuesList.FirstOrDefault(u => u.Number == obj.Content.m_QueueConnections.m_deviceNumber);
                    string documentGuid;
                    if (queue != null && queue.UserGuid == CurrentPersonGuid)
                    {
                        await Task.Delay(2000);

                        documentGuid = obj.Content.m_QueueConnections.m_callLogId;

                        CDocument document = null;
                        CLogger.Debug("onCallQueueEvent - do TWS_GetDocument for documentGuid : " + documentGuid + " - And userGuid : " + CurrentPersonGuid);
                        document = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetDocument(CurrentPersonGuid, documentGuid);

                        if (document != null)
                        {
                            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(async () =>
                            {
                                await addDocumentAsync(document);
                            });
                        }
                    }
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

        private string getShareTypeByAcls(List<string> acls)
        {
            string shareType = string.Empty;

            // Null or empty ACLs take the configured default, and if that default prints empty
            // they become Private. A domain guid gives Internal; exactly the user's own guid gives
            // Private; any other set gives Custom. For example, [userGuid, personGuid] yields
            // Custom.
            if (acls == null || acls.Count == 0)
            {
                shareType = ViewModelLocator.Parameters.DefaultShareType.TypedValue.ToString();
            }
            else if (acls.Contains(ViewModelLocator.Instance.Main.MyUser.User.DomainGuid))
            {
                shareType = EShareType.Internal.ToString();
            }
            else if (acls.Count == 1 && acls.Contains(ViewModelLocator.Instance.Main.MyUser.User.Guid))
            {
                shareType = EShareType.Private.ToString();
            }
            else
            {
                return EShareType.Custom.ToString();
            }
            if (string.IsNullOrEmpty(shareType))
            {
                shareType = EShareType.Private.ToString();
            }
            return shareType;
        }

        #region CRUD
        private void removeChildDocument(CDocument doc)
        {
            CLogger.Debug("Enter => removeChildDocument");
            CDocument currentDocumentToRemove = doc;
            ITwsDisplay currentDisplayDocument = null;

            // An unsaved note has no Guid, so its parent is found through RootGuid, set when
            // onAddChildDocument created the note. What is removed is the parent's last unsaved
            // note, which may be a different instance from the argument.
            if (string.IsNullOrWhiteSpace(doc.Guid))
            {
                currentDisplayDocument = MyDocumentsLite.FirstOrDefault(u => u.Guid == doc.RootGuid);
                if (currentDisplayDocument != null)
                {
                    if (currentDisplayDocument is CDocumentExt displayDocumentExt)
                    {
                        // The predicate picks the last note that has no Guid yet.
                        currentDocumentToRemove = displayDocumentExt.Document.ChildDocuments.LastOrDefault(u => string.IsNullOrWhiteSpace(u.Guid));
                    }
                }
            }
            else
            {
                try
                {
                    // A saved note's parent is the row holding a child with that Guid, with header
                    // rows excluded. If the search throws, only the message is logged and nothing
                    // is removed.
                    currentDisplayDocument = MyDocuments.FirstOrDefault(u => u is CDocumentExt && (u as CDocumentExt).Document.ChildDocuments?.FirstOrDefault(d => d.Guid == doc.Guid && d is CDocumentDateList == false) != null);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex.Message);
                }
            }
            if (currentDisplayDocument != null)
            {
                if (currentDisplayDocument is CDocumentExt documentExt)
                {
                    documentExt.Document.ChildDocuments.Remove(currentDocumentToRemove);
                    // Saving the parent persists the removal; onSaveDocumentAsync then closes
                    // every remaining note.
                    onSaveDocument(currentDisplayDocument);
                }
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so this method never runs twice at once; it is
        /// reached both from the add command and from createDocumentExt during loads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void onAddChildDocument(CDocumentExt documentExt)
        {
            if (documentExt.Document.IsOpen)
            {
                if (documentExt.Document.ChildDocuments != null)
                {
                    // A parent that is still open and was created less than two hours ago reopens
                    // its existing notes and shows them instead of adding a note. For example, a
                    // parent created 30 minutes ago reopens; one created three hours ago gets a
                    // new note.
                    if (documentExt.Document.CreateOn.ToLocalTime() > DateTime.Now.AddHours(-2))
                    {
                        documentExt.Document.ChildDocuments.ForEach(u => u.IsOpen = true);
                        onViewChildDocument(documentExt, true);
                        return;
                    }
                }
            }
            // RootGuid links the new note to its parent so removeChildDocument can find the parent
            // while the note still has no Guid.
            var docu = new CDocument { IsOpen = true, ToPicture = ViewModelLocator.Instance.Main.MyUser.Contact.CurrentPicture, ToLastName = ViewModelLocator.Instance.Main.MyUser.User.Lastname, ToFirstName = ViewModelLocator.Instance.Main.MyUser.User.Firstname, ActionType = EActionType.Note, RootGuid = documentExt.Guid };
            if (documentExt.Document.ChildDocuments == null)
            {
                documentExt.Document.ChildDocuments = new ObservableCollection<CDocument>();
            }
            // Inserting at Count appends, so the new note is the last child that
            // compareDocumentDate and removeChildDocument look at.
            documentExt.Document.ChildDocuments.Insert(documentExt.Document.ChildDocuments.Count, docu);
            RaisePropertyChanged(nameof(MyDocuments));//Changement pour viboarder la liste des Document.

            onViewChildDocument(documentExt, true);
        }
        private void onViewChildDocument(CDocumentExt documentExt, bool haveToChange)
        {
            // An open document always shows its notes. A closed one toggles when haveToChange is
            // true and otherwise is always shown.
            if (documentExt.Document.IsOpen)
            {
                documentExt.IsDisplayChildDocument = true;
            }
            else
            {
                if (documentExt.IsDisplayChildDocument && haveToChange)
                {
                    documentExt.IsDisplayChildDocument = false;
                }
                else
                {
                    documentExt.IsDisplayChildDocument = true;
                }
            }
            RaisePropertyChanged(nameof(MyDocuments));//Changement pour viboarder la liste des Document.
            RaisePropertyChanged(nameof(MyDocumentsLite));//Changement pour viboarder la liste des Document.
        }

        #region Loading
        private void refresh(ELoadingAction loadingAction)
        {
            // Only LoadFull, Refresh and AddMoreDocuments start a load; any other value does
            // nothing.
            if (loadingAction == ELoadingAction.LoadFull || loadingAction == ELoadingAction.Refresh)
            {
                refresh(true);
            }
            else if (loadingAction == ELoadingAction.AddMoreDocuments)
            {
                refresh(clearAll: false);
            }
        }

        private void refresh(bool clearAll = true)
        {
            // The refresh is queued on the UI thread and then runs as a monitored task, so every
            // caller returns before any data arrives.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                TaskMonitor.Create(() => refreshAsync(clearAll));
            });
        }

        private async Task refreshAsync(bool clearAll = true)
        {
            // A page request is dropped, not queued, while the semaphore is taken; a full reload
            // waits for it.
            if (_semaphoreSlim.CurrentCount == 0 && !clearAll)
                return;

            await _semaphoreSlim.WaitAsync();
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                LoadingStates = clearAll ? ELoadingAction.LoadFull : ELoadingAction.AddMoreDocuments;
                if (MyDocuments == null)
                {
                    MyDocuments = new ObservableCollection<ITwsDisplay>();
                    CTwsManager.PeopleManager.SubscribeForEvents(MyDocuments);
                }
                if (!BoolEventAdd)
                {
                    MyDocuments.CollectionChanged += _myDocuments_CollectionChanged;
                    BoolEventAdd = true;
                }

                if (clearAll)
                {
                    // Open contact panels are recorded before the rows are cleared, so
                    // createDocumentExt can reopen them on the rebuilt rows.
                    checkOpenDocuments();
                    await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                    {
                        MyDocuments.Clear();
                    });
                }

                // In a person view each load acknowledges a pending missed-call notification,
                // under the same filter rule as onClearNotificationAsync.
                if (_isOnlyViewByPerson && NotificationMissedCall != null)
                {
                    if (ActionType == EActionType.None || ActionType == EActionType.NotAnswered)
                    {
                        await CWebServicesManager.Instance.User.TWS_AcknowledgeNotificationsAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, new string[] { NotificationMissedCall.NotifGuid });
                        NotificationMissedCall = null;
                    }
                }

                List<DorsaLix.CDocument> documents = new List<DorsaLix.CDocument>();
                try
                {
                    int nbDocs = 20;
                    // Header rows are not counted. With 0 documents the page is 1; with 40 it is
                    // ceil(40/20)+1 = 3.
                    int currentPage = (int)Math.Ceiling((double)MyDocuments.Count(u => u is CDocumentExt) / nbDocs) + 1;

                    if (_isOnlyViewByPerson)
                    {
                        // Fiche Personne
                        documents.AddRange(await CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyPersonDocumentsWithAcls(_userGuid, CurrentPersonGuid, currentPage, nbDocs, ActionType.ToString()));
                    }
                    else if (_userGuid == CurrentPersonGuid)
                    {
                        // Liste personnelle
                        documents.AddRange(await CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsByTypeWithAclsAsync(_userGuid, CurrentPersonGuid, currentPage, nbDocs, ActionType));

                        // A page load of the personal list also fetches the newest five, so recent
                        // calls show up; addDocument matches rows by Guid and adds no duplicate.
                        if (!clearAll)
                        {
                            documents.AddRange(await CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsByTypeWithAclsAsync(_userGuid, CurrentPersonGuid, 1, 5, ActionType));
                        }
                    }
                    else if (CallQueuesList.FirstOrDefault(u => u.UserGuid == CurrentPersonGuid && u.Type == EGuidType.E_CallQueue) != null)
                    {
                        // Liste de signet PQ
                        documents.AddRange(await CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsByTypeWithAclsAsync(CurrentPersonGuid, CurrentPersonGuid, currentPage, nbDocs, ActionType));

                        // For a queue the newest five are fetched on full loads too, so on page 1
                        // they arrive twice and addDocument merges them. If CurrentPersonGuid
                        // matches neither the user nor a listed queue, nothing is fetched.
                        documents.AddRange(await CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsByTypeWithAclsAsync(CurrentPersonGuid, CurrentPersonGuid, 1, 5, ActionType));
                    }

                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    // The time logged here covers only the web fetch; the finally block below logs
                    // the total, including adding the rows.
                    CLogger.Info($"Load documents in {watch.ElapsedMilliseconds}ms");
                }
                if (documents != null)
                {
                    // Documents are added one at a time, in the order the server returned them;
                    // addDocument picks each row's position by date.
                    foreach (var document in documents)
                    {
                        await addDocumentAsync(document);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // The count includes header rows, so Empty means the list has no rows of any kind
                // after the load.
                LoadingStates = MyDocuments.Count == 0 ? ELoadingAction.Empty : ELoadingAction.Refreshing;
                _semaphoreSlim.Release();
                watch.Stop();
                CLogger.Info($"Treat all documents in {watch.ElapsedMilliseconds}ms");
            }
        }

        private void _myDocuments_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(MyDocuments));//Changement pour viboarder la liste des Document.
            RaisePropertyChanged(nameof(MyDocumentsLite));
        }

        /// <summary>
        /// Keeps _openedDocuments equal to the Guids of rows whose ContactIsOpen is set, with no
        /// duplicates; an exception leaves the set partly updated and is only logged.
        /// </summary>
        private void checkOpenDocuments()
        {
            try
            {
                foreach (var document in MyDocuments)
                {
                    if (document is CDocumentExt documentExt)
                    {
                        if (documentExt.ContactIsOpen)
                        {
                            if (!_openedDocuments.Contains(documentExt.Document.Guid))
                            {
                                _openedDocuments.Add(documentExt.Document.Guid);
                            }
                        }
                        else
                        {
                            if (_openedDocuments.Contains(documentExt.Document.Guid))
                            {
                                _openedDocuments.Remove(documentExt.Document.Guid);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private async Task addDocumentAsync(CDocument document)
        {
            // If createDocumentExt fails it returns null, and addDocument's null-conditional check
            // then skips it.
            addDocument(await createDocumentExt(document));
        }

        private async Task<CDocumentExt> createDocumentExt(CDocument document)
        {
            try
            {
                CLogger.Debug("createDocumentExt");
                CDocumentExt documentExt = new CDocumentExt(document, ViewModelLocator.Instance.Main.MyUser, null)
                {
                    ContactIsOpen = _openedDocuments.Any(u => u == document.Guid),
                    ShareType = document.IsOpen ? ViewModelLocator.Parameters.DefaultShareType.TypedValue.ToString() : getShareTypeByAcls(document.Acls)
                };

                if (document.IsOpen)
                {
                    // Open documents created more than 24 hours ago are closed here on the local
                    // copy only; nothing is saved.
                    if (document.CreateOn.ToLocalTime() < DateTime.Now.AddDays(-1))//if the document is older than 24 hours
                    {
                        document.IsOpen = false;
                    }
                }

                if (!_isOnlyViewByPerson)
                {
                    // The contact is resolved only outside the per-person view.
                    documentExt.Contact = await setContact(documentExt);
                    if (documentExt.Contact == null)
                    {
                        CLogger.Debug($"documentExt.Contact == null");
                    }
                }

                // An open document with no action type, created less than two hours ago, is opened
                // for note-taking once. Later fetches of the same Guid return the instance kept in
                // CurrentsDocumentsExtEditing, so typed notes survive reloads.
                if (documentExt.Document.ActionType == EActionType.None && documentExt.Document.IsOpen)
                {
                    if (documentExt.Document.CreateOn.ToLocalTime() > DateTime.Now.AddHours(-2))//Moins de 2 heures
                    {
                        var editingDoc = CurrentsDocumentsExtEditing.FirstOrDefault(u => u.Document.Guid == documentExt.Document.Guid);

                        if (editingDoc == null)
                        {
                            onAddChildDocument(documentExt);
                            CurrentsDocumentsExtEditing.Add(documentExt);
                        }
                        else
                        {
                            documentExt = editingDoc;
                        }
                    }
                }

                if (documentExt.Document.ChildDocuments != null && documentExt.Document.ChildDocuments.Count > 0)
                {
                    // Notes are sorted oldest first, so the last child is the newest. This
                    // replaces the collection instance, including when documentExt was taken from
                    // the editing list.
                    documentExt.Document.ChildDocuments = documentExt.Document.ChildDocuments.OrderBy(d => d.CreateOn).ToObservableCollection();
                }

                if (MyDocuments == null)
                {
                    refresh(true);
                }
                return documentExt;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;
        }

        private void addDocument(CDocumentExt documentExt)
        {
            // Only documents with a Call that concerns the current person, as call user, owner or
            // recipient, are listed; documents without a Call never show.
            if (documentExt?.Document?.Call == null || (documentExt.Document?.Call.UserGuid != CurrentPersonGuid && documentExt.Document?.OwnerGuid != CurrentPersonGuid && documentExt.Document?.ToGuid != CurrentPersonGuid))
            {
                return;
            }

            // The header row is added first so the position search below can step past it.
            addHeaderDocument(documentExt.Document);

            if (documentExt.Document.ChildDocuments == null)
            {
                documentExt.Document.ChildDocuments = new ObservableCollection<CDocument>();
            }

            var currentDocument = MyDocuments.Where(u => u is CDocumentExt).FirstOrDefault(u => (u as CDocumentExt).Document.Guid == documentExt.Document.Guid);

            if (currentDocument == null)
            {
                // The list runs newest first: a new row goes before the first older row. With
                // [Today header, A], a row newer than A gives getIndex 0, moved to 1 because that
                // slot is a header, so it lands between the header and A. With no older row it is
                // appended.
                var docBefore = MyDocuments.Where(u => u is CDocumentExt).FirstOrDefault(u => compareDocumentDate((CDocumentExt)u, documentExt));
                if (docBefore != null)
                {
                    int indexOfBefore = getIndex(docBefore);
                    if (MyDocuments[indexOfBefore] is CDocumentDateList)
                    {
                        indexOfBefore++;
                    }
                    MyDocuments.Insert(indexOfBefore, documentExt);
                }
                else
                {
                    MyDocuments.Add(documentExt);
                }
            }
            else
            {
                // An existing row is replaced only when the listed instance is open; a closed row
                // is left as it is.
                if (dirtyCompare(currentDocument as CDocumentExt, documentExt))
                {
                    int index = MyDocuments.IndexOf(currentDocument);
                    MyDocuments.Remove(currentDocument);
                    MyDocuments.Insert(index, documentExt);
                }
            }
            RaisePropertyChanged(nameof(MyDocumentsLite));
        }

        private bool dirtyCompare(CDocumentExt document, CDocumentExt documentToUpdate)
        {
            if (document.Document.IsOpen)
            {
                return true;
            }
            return false;
        }

        private bool compareDocumentDate(CDocumentExt document, CDocumentExt documentToAdd)
        {
            // With note-date ordering on, the sort key of the incoming document is its newest
            // note's CreateOn, unless that note has none. For example, a row created at 10:00 and
            // a document created at 09:00 whose last note is at 11:00 return true, so the document
            // goes above the row.
            if (documentToAdd.Document.ChildDocuments != null && documentToAdd.Document.ChildDocuments.Count > 0 && UseOrderByDocumentsChildrenDates)
            {
                var lastChild = documentToAdd.Document.ChildDocuments.Last();
                if (lastChild.CreateOn != DateTime.MinValue)
                {
                    return document.Document.CreateOn < lastChild.CreateOn;
                }
            }
            return document.Document.CreateOn < documentToAdd.Document.CreateOn;
        }

        private int getIndex(ITwsDisplay callBefore)
        {
            // Walks up past any header rows directly above the row and returns the index of the
            // topmost one. addDocument then moves one step down so the new row goes after that
            // header.
            int index = MyDocuments.IndexOf(callBefore);

            if (index != 0 && MyDocuments[index - 1] is CDocumentDateList)
            {
                index = getIndex(MyDocuments[index - 1]);
            }
            return index;
        }

        private void addHeaderDocument(CDocument document)
        {
            EDateNames dateName = EDateNames.None;
            // A call document is grouped by its own CreateOn, a document without a call by its
            // newest note, and one with neither by its CreateOn.
            if (document.Call != null)
            {
                dateName = document.CreateOn.GetCurrentDateName();
            }
            else if (document.ChildDocuments != null && document.ChildDocuments.Count > 0)
            {
                dateName = document.ChildDocuments.LastOrDefault().CreateOn.GetCurrentDateName();
            }
            else { dateName = document.CreateOn.GetCurrentDateName(); }
            if (MyDocuments != null)
            {
                // Only one header exists per date group. Today's header goes at the top, and the
                // others are appended at the end. Any group other than Today or Yesterday is
                // labelled "Before".
                if (!MyDocuments.Where(u => u is CDocumentDateList).Any(u => ((CDocumentDateList)u).DateName == dateName))
                {
                    string name = LangHelper.GetString("Before");
                    switch (dateName)
                    {
                        case EDateNames.Today:
                            name = LangHelper.GetString("Today");
                            break;
                        case EDateNames.Yesterday:
                            name = LangHelper.GetString("Yesterday");
                            break;
                    }
                    CDocumentDateList documentDateList = new CDocumentDateList() { Name = name, DateName = dateName };
                    if (dateName == EDateNames.Today)
                    {
                        MyDocuments.Insert(0, documentDateList);
                    }
                    else
                    {
                        MyDocuments.Add(documentDateList);
                    }
                    // Returning here means the check below runs only when the header already
                    // existed.
                    return;
                }
            }
            if (MyDocuments.Where(u => u is CDocumentDateList).Any(u => ((CDocumentDateList)u).DateName == dateName) && dateName == EDateNames.Today)
            {
                // The row directly under the Today header is compared with this document by short
                // date string; if they differ, the whole list is rebuilt.
                if (MyDocuments.ElementAt(MyDocuments.IndexOf(MyDocuments.Where(u => u is CDocumentDateList).First(u => ((CDocumentDateList)u).DateName == dateName)) + 1) is CDocumentExt documentExtFirst)
                {
                    if (documentExtFirst.Document.CreateOn.ToShortDateString() != document.CreateOn.ToShortDateString())
                    {
                        refresh(true);
                    }
                }
            }
        }
        #endregion
        #endregion
        private async Task<CContactExt> setContact(CDocumentExt document)
        {
            CContactExt result = null;
            CUser owner = ViewModelLocator.Instance.Main.MyUser;
            string phoneGuid = document.Document.ToGuid;
            // The contact is looked up by the document's ToGuid. If that fails and there is a
            // call, the call speaker with that person guid is used, and failing that a contact
            // built from the document's To fields. A document without a Call can end with no
            // contact.
            result = await CTwsManager.PeopleManager.GetPersonAsync(phoneGuid);

            if (result == null)
            {
                if (document.Document.Call != null)
                {
                    if (document.Document.Call.Speakers != null && document.Document.Call.Speakers.FirstOrDefault(u => u.PersonGuid == document.Document.ToGuid) != null)
                    {
                        result = document.Document.Call.Speakers.FirstOrDefault(u => u.PersonGuid == document.Document.ToGuid).ToContactExt(owner);
                    }
                    if (result == null)
                    {
                        result = setUnknowContact(document.Document);
                    }
                }
            }
            if (result != null)
            {
                // The call data is attached to whichever contact was found, so the row can show
                // it.
                result.CallDetails = document.Document.Call;
            }
            return result;
        }
        private CContactExt setUnknowContact(CDocument document)
        {
            // The contact takes ToGuid as both its Guid and PersonGuid and has one work phone
            // holding ToPhone.
            CContact contact = new CContact
            {
                Guid = document.ToGuid,
                PersonGuid = document.ToGuid,
                Firstname = document.ToFirstName,
                Lastname = document.ToLastName,
                Picture = document.ToPicture,
                Phones = new ObservableCollection<CContactInfo>()
            };
            contact.Phones.Add(new CContactInfo { Key = "work0", Label = "work", Value = document.ToPhone, RawValue = document.ToPhone });
            return contact.ToContactExt(ViewModelLocator.Instance.Main.MyUser);

        }

        /// <summary>
        /// Fonction pour recup la liste des File d'attente pour le selectContact
        /// </summary>
        private ObservableCollection<CCallLogChooser> getCallQueuesList()
        {
            // The first entry is always the current user, labelled with Language.Me. Each queue
            // uses its UserGuid, or its own Guid when that is null, and a queue with no guid at
            // all is skipped.
            ObservableCollection<CCallLogChooser> result = new ObservableCollection<CCallLogChooser>() { new CCallLogChooser() { UserGuid = ViewModelLocator.Instance.Main.MyUser.Contact.Guid, Name = Language.Me, Type = EGuidType.E_User } };
            foreach (var item in ViewModelLocator.Instance.Main.CallQueues.AllCallQueues)
            {
                CCallLogChooser tmp = new CCallLogChooser() { UserGuid = item.PhoneQueue.UserGuid ?? item.PhoneQueue.Guid, Name = item.Name, Number = item.PhoneQueue.Device.Number, Type = EGuidType.E_CallQueue };
                if (!string.IsNullOrEmpty(tmp.UserGuid))
                {
                    result.Add(tmp);
                }
            }
            return result;
        }
    }
}
