/*
 * Keeps the state behind the contacts-list panel. It builds the user's lists from the contacts
 * manager's cache and merges them into one flat display collection with section headers, a users
 * directory, a selection entry and public lists. It also tracks which entry is selected. UI
 * commands create, cancel, edit, reorder, delete and fold lists, or change which lists contacts
 * belong to. Most commands hand the saving to the shared contacts manager and then broadcast
 * messenger notifications. Messages subscribed in the constructor drive refreshing and
 * consolidation. RefreshContactsLists only rebuilds the cached MyLists, so consolidateLists must
 * follow it for the display collection to pick up the new list instances.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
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
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Contacts
{
    public class CListsManager : ViewModelBase
    {
        /// <summary>
        /// Cache behind MyLists. It stays null until first read, and RefreshContactsLists later
        /// replaces it wholesale.
        /// </summary>
        private ObservableCollection<CContactsListExt> _myList;
        /// <summary>
        /// Backing store for both selected-list properties. It may still hold an item that is no
        /// longer displayed, in which case those getters report null.
        /// </summary>
        private ITwsDisplay _selectedTwsViewList;
        private CEditContactsList _editContactsList;
        /// <summary>
        /// When true, ContactsListsOfSelectedContact shows every list that can take contacts
        /// instead of only the relevant ones.
        /// </summary>
        private bool _showAllSelectedContactList;
        private ObservableCollection<CDirectory> _favoriteDirectories;
        private ObservableCollection<CDirectory> _directories;
        private RelayCommand<ITwsDisplay> _command_FoldContactsList;
        private RelayCommand<string> _command_AddContactsList;
        private RelayCommand _command_CancelNewContactsList;
        private RelayCommand<CContactsListExt> _command_ChangeContactsInContactsList;
        private RelayCommand _command_ChangeSelectedContactInContactsList;
        private RelayCommand _command_ChangeContactsListPosition;
        private RelayCommand _command_ChangeShowAllSelectedContactList;
        private RelayCommand<string> _command_OpenContactsListDetail;
        private RelayCommand<CContactsListExt> _commandDeleteContactsList;
        /// <summary>
        /// Resolved once from the IoC container when the instance is created. It queues changes to
        /// the display collection onto the UI thread.
        /// </summary>
        private IDispatcherHelper _iDispatcherHelper = SimpleIoc.Default.GetInstance<IDispatcherHelper>();

        public ObservableCollection<CDirectory> Directories { get => _directories; set { _directories = value; RaisePropertyChanged("Directories"); } }
        /// <summary>
        /// Built once on first read: the SmartWcs favorite-contact directory first, if there is
        /// one, then every SmartWcs admin directory. Later changes to the user's directories are
        /// not reflected, because the cached collection is never rebuilt.
        /// </summary>
        public ObservableCollection<CDirectory> FavoriteDirectories
        {
            get
            {
                if (_favoriteDirectories == null)
                {
                    _favoriteDirectories = new ObservableCollection<CDirectory>();
                    CDirectory favorites = ViewModelLocator.Instance.Main.MyUser.Directories.FirstOrDefault(u => u.Type == EDirectoryType.FavoriteContact && u.ServerType == EDirectoryServerType.SmartWcs);
                    IEnumerable<CDirectory> directories = ViewModelLocator.Instance.Main.MyUser.Directories.Where(u => u.Type == EDirectoryType.Admin && u.ServerType == EDirectoryServerType.SmartWcs);
                    if (favorites != null)
                        _favoriteDirectories.Add(favorites);
                    if (directories != null)
                        _favoriteDirectories.AddRange(directories);
                }
                return _favoriteDirectories;
            }
        }
        /// <summary>
        /// A new Guid is generated when the type loads, so the relations-calls list has a different
        /// identifier on every run of the process.
        /// </summary>
        public static string GUID_RELATIONSCALLS_LIST = Guid.NewGuid().ToString();
        /// <summary>
        /// Synthetic caller-type list sorted by first number and built without a user. Its Position
        /// of -10 lies below the 1-based positions that refreshListPosition assigns.
        /// </summary>
        public CContactsListExt RelationsCallsList { get; } = new CContactsListExt(new CContactsList() { Guid = GUID_RELATIONSCALLS_LIST, Name = Language.RelationsCalls, IsInCaller = true, Type = ETypeList.Caller, Position = -10, SortContact = new List<ESortContact>() { ESortContact.FirstNumber } }, null, "");
        /// <summary>
        /// Flat sequence bound by the panel: headers, lists, the users directory and the selection
        /// entry. Order matters, because several methods find their insertion point from a header's
        /// index.
        /// </summary>
        private ObservableCollection<ITwsDisplay> _twsViewLists = new ObservableCollection<ITwsDisplay>();

        /// <summary>
        /// Pseudo-list standing for the current multi-contact selection. onSelectionChanged inserts
        /// or removes it depending on CountSelection.
        /// </summary>
        private CSelectionExt _selectList = new CSelectionExt()
        {
            Name = Language.MySelection,
        };
        /// <summary>
        /// Recomputed on every read. It takes either all addable lists or only those flagged
        /// CanAddSelectedContact or IsSelected, then orders them by CanAddSelectedContact (false
        /// first) and by name. The same collection instance is refilled, so bindings keep their
        /// reference. Example: member lists A and C plus non-member B, with show-all on, give B, A,
        /// C.
        /// </summary>
        public ObservableCollection<CContactsListExt> ContactsListsOfSelectedContact
        {
            get
            {
                var _containsThisSelectedContact = MyListsCanAddContacts.Where(u => u.CanAddSelectedContact || u.IsSelected).ToObservableCollection();
                if (ShowAllSelectedContactList)
                {
                    _contactsListsOfSelectedContact.ClearAndAddRange(MyListsCanAddContacts);
                }
                else
                {
                    _contactsListsOfSelectedContact.ClearAndAddRange(_containsThisSelectedContact);
                }
                if (_contactsListsOfSelectedContact.Count > 0)
                {
                    // The ordered sequence is copied into a new collection before the call, so
                    // clearing the target does not also empty the source being added.
                    _contactsListsOfSelectedContact.ClearAndAddRange(_contactsListsOfSelectedContact.OrderBy(u => u.CanAddSelectedContact).ThenBy(u => u.ContactsList.Name).ToObservableCollection());
                }

                return _contactsListsOfSelectedContact;
            }
        }
        private ObservableCollection<CContactsListExt> _contactsListsOfSelectedContact = new ObservableCollection<CContactsListExt>();

        /// <summary>
        /// Built from getMyLists on first read. Later rebuilds go through RefreshContactsLists,
        /// which swaps the backing field.
        /// </summary>
        public ObservableCollection<CContactsListExt> MyLists
        {
            get
            {
                if (_myList == null)
                {
                    _myList = new ObservableCollection<CContactsListExt>();
                    _myList = getMyLists();
                }
                return _myList;
            }
        }

        /// <summary>
        /// Returns a new snapshot collection on each read. It holds only non-directory lists that
        /// are public-capable or linked to a collaborative group.
        /// </summary>
        public ObservableCollection<CContactsListExt> MyListsCanAddContacts
        {
            get
            {
                return MyLists.Where(u => !u.IsDirectory && (u.CanPublic || u.ContactsList.GroupCollabGuid != null)).ToObservableCollection();
            }
        }

        public ObservableCollection<ITwsDisplay> TwsViewLists { get { if (_twsViewLists == null) _twsViewLists = new ObservableCollection<ITwsDisplay>(); return _twsViewLists; } }

        /// <summary>
        /// Exposes the selection only while it is one of the tab manager's tabs. Setting it goes
        /// through SelectedTwsViewList.
        /// </summary>
        public ITwsDisplay SelectedTwsViewListTabs { get { if (ViewModelLocator.Instance.ContactsManager.TabsManager.MyTabs.Contains(_selectedTwsViewList)) { return _selectedTwsViewList; } else { return null; } } set { SelectedTwsViewList = value; RaisePropertyChanged("SelectedTwsViewList"); } }

        /// <summary>
        /// Headers cannot be selected: assigning one keeps the current selection. A real change
        /// shows the loading indicator (for non-null values only), stores the value, notifies the
        /// tabs property and broadcasts LISTSELECTED, which onContactsListSelected receives. The
        /// getter hides a stored value that TwsViewLists no longer contains.
        /// </summary>
        public ITwsDisplay SelectedTwsViewList { get { if (TwsViewLists.Contains(_selectedTwsViewList)) { return _selectedTwsViewList; } else { return null; } } set { if (value is CHeaderList) { value = _selectedTwsViewList; } if (value != _selectedTwsViewList) { if (value != null) { ViewModelLocator.Instance.ContactsManager.DisplayLoading(); }; _selectedTwsViewList = value; RaisePropertyChanged("SelectedTwsViewListTabs"); if (value != null) CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(_selectedTwsViewList); ; } RaisePropertyChanged("SelectedTwsViewList"); } }

        /// <summary>
        /// The getter creates a fresh editor whenever the field is null. So after
        /// refreshEditContactsList sets it to null, the next read returns an empty editor rather
        /// than null.
        /// </summary>
        public CEditContactsList EditContactsList { get { if (_editContactsList == null) _editContactsList = new CEditContactsList(); return _editContactsList; } set { _editContactsList = value; RaisePropertyChanged("EditContactsList"); } }

        /// <summary>
        /// Setting this alone does not recompute ContactsListsOfSelectedContact. The toggle command
        /// raises that change separately.
        /// </summary>
        public bool ShowAllSelectedContactList { get => _showAllSelectedContactList; set { _showAllSelectedContactList = value; RaisePropertyChanged("ShowAllSelectedContactList"); } }


        #region Command

        #region Command_FoldContactsList

        /// <summary>
        /// Created on first read and then cached, as every command property below is.
        /// </summary>
        public RelayCommand<ITwsDisplay> Command_FoldContactsList
        {
            get
            {
                if (_command_FoldContactsList == null)
                {
                    _command_FoldContactsList = new RelayCommand<ITwsDisplay>(onFoldContactsList);
                }
                return _command_FoldContactsList;
            }
        }

        /// <summary>
        /// Only headers fold; any other display item is ignored. The cast makes the call resolve to
        /// the CHeaderList overload further down, not to this method again.
        /// </summary>
        private void onFoldContactsList(ITwsDisplay list)
        {
            if (list is CHeaderList)
                onFoldContactsList((CHeaderList)list);
        }

        #endregion Command_FoldContactsList

        #region Command_AddContacts

        public RelayCommand<string> Command_AddContactsList
        {
            get
            {
                if (_command_AddContactsList == null)
                {
                    _command_AddContactsList = new RelayCommand<string>(onAddContactsList);
                }
                return _command_AddContactsList;
            }
        }

        /// <summary>
        /// The parameter "WIN" opens the editor directly through CONTACTSMANAGER_EDITLIST. Any
        /// other value is parsed as a bool for IsGroup and NEW_CONTACTSLIST is broadcast instead.
        /// "true" or "True" creates a group; unparsable text or null leaves it false.
        /// </summary>
        private async void onAddContactsList(string parameter)
        {
            try
            {
                bool isgroup = false;
                bool win = false;
                if (parameter == "WIN")
                {
                    win = true;
                }
                else
                    bool.TryParse(parameter, out isgroup);

                var contactsList = new CContactsList() { IsGroup = isgroup };
                CContactsListExt contactsListext = new CContactsListExt(contactsList, ViewModelLocator.Instance.Main.MyUser, ViewModelLocator.Parameters.ShowAlertSupervisionForLists.TypedValue);
                // The editor is initialized with the new list and switched to "Add" mode before
                // either message goes out, so listeners find it ready.
                await refreshEditContactsList(contactsListext);
                ViewModelLocator.Instance.ContactsManager.ListsManager.EditContactsList.Mode = "Add";
                if (win)
                    CMessengerManager.CONTACTSMANAGER_EDITLIST.Send(contactsListext);
                else
                    CMessengerManager.NEW_CONTACTSLIST.Send();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion Command_AddContacts

        #region Command_CancelNewContactsList

        public RelayCommand Command_CancelNewContactsList
        {
            get
            {
                if (_command_CancelNewContactsList == null)
                {
                    _command_CancelNewContactsList = new RelayCommand(onCancelNewContactsList);
                }
                return _command_CancelNewContactsList;
            }
        }

        /// <summary>
        /// Setting the editor to null means the next read of EditContactsList yields a fresh, empty
        /// editor. Listeners are then told that editing ended.
        /// </summary>
        private async void onCancelNewContactsList()
        {
            try
            {
                await refreshEditContactsList(null);
                CMessengerManager.CONTACTSMANAGER_ENDEDITLIST.Send();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion command_CancelNewContactsList

        #region Command_ChangeContactsInContactsList

        public RelayCommand<CContactsListExt> Command_ChangeContactsInContactsList
        {
            get
            {
                if (_command_ChangeContactsInContactsList == null)
                {
                    _command_ChangeContactsInContactsList = new RelayCommand<CContactsListExt>(onChangeContactsInContactsList);
                }
                return _command_ChangeContactsInContactsList;
            }
        }
        /// <summary>
        /// Applies the current multi-selection. Each selected contact is wrapped in a new
        /// CContactExt for the current user, and the copies go to the contacts manager, which
        /// stores them and refreshes. On the target list itself, only the three-state display flag
        /// is set here. Exceptions, including a null argument, end in the catch and are only
        /// logged.
        /// </summary>
        private async void onChangeContactsInContactsList(CContactsListExt currentContactsListExt)
        {
            try
            {
                currentContactsListExt.SelectionThreeState = true;
                var selection = new ObservableCollection<CContactExt>();
                foreach (var contact in ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt)
                {
                    selection.Add(new CContactExt(contact.Contact, ViewModelLocator.Instance.Main.MyUser));
                }
                await ViewModelLocator.Instance.ContactsManager.SetPeopleInListAndRefreshMyPeople(selection);
                CMessengerManager.CONTACTS_UPDATE.Send();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion Command_ChangeContactsList

        #region Command_ChangeSelectedContactInContactsList

        public RelayCommand Command_ChangeSelectedContactInContactsList
        {
            get
            {
                if (_command_ChangeSelectedContactInContactsList == null)
                {
                    _command_ChangeSelectedContactInContactsList = new RelayCommand(onChangeSelectedContactInContactsList);
                }
                return _command_ChangeSelectedContactInContactsList;
            }
        }

        /// <summary>
        /// Rewrites the viewed contact's list Guids to exactly the lists flagged
        /// CanAddSelectedContact. Example: with A and C flagged out of A, B and C, the contact ends
        /// up in [A, C] and leaves B. The contact is then saved through the manager, the returned
        /// copy is pushed back with UpdateContact, and CONTACTS_UPDATE is broadcast. With no viewed
        /// contact, the code ends in the catch and only logs.
        /// </summary>
        private async void onChangeSelectedContactInContactsList()
        {
            try
            {
                var _IDs = MyLists.Where(l => l.CanAddSelectedContact).Select(u => u.ContactsList.Guid).ToObservableCollection();
                ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact.Contact.PersonalInfos.ContactsListsGuids = _IDs.ToList();
                var newContactExt = await ViewModelLocator.Instance.ContactsManager.SetPersonInListAndRefreshMyPeople(ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact);
                ViewModelLocator.Instance.ContactsManager.UpdateContact(newContactExt.Contact, true);
                CMessengerManager.CONTACTS_UPDATE.Send();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion Command_ChangeSelectedContactInContactsList

        #region Command_ChangeContactsListPosition

        public RelayCommand Command_ChangeContactsListPosition
        {
            get
            {
                if (_command_ChangeContactsListPosition == null)
                {
                    _command_ChangeContactsListPosition = new RelayCommand(onChangeContactsListPosition);
                }
                return _command_ChangeContactsListPosition;
            }
        }

        /// <summary>
        /// Runs after the user reorders lists in the panel. The new order is applied to the local
        /// cache first, then sent to the server, then announced as a positionChanged action with
        /// Update false. The work runs on a pool thread. Awaiting StartNew with an async lambda
        /// waits only until the inner task reaches its first await, so this handler returns before
        /// the server call finishes.
        /// </summary>
        private async void onChangeContactsListPosition()
        {
            CLogger.Trace();

            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    var positionFirstContactList = this.TwsViewLists.IndexOf(this.TwsViewLists.FirstOrDefault(u => u is CContactsListExt && ((CContactsListExt)u).ContactsList.Type == ETypeList.Normal));
                    var positionHeaderSecondLists = this.TwsViewLists.IndexOf(this.TwsViewLists.LastOrDefault(u => u is CHeaderList));
                    // The user's lists are the slice from the first normal list up to, but not
                    // including, the last header. Example: [Lists header, L1, L2, L3, Public
                    // header, P1] gives first index 1 and last header 4, so Skip(1).Take(3) yields
                    // the Guids of L1, L2 and L3.
                    var myListsGuids = this.TwsViewLists.Skip(positionFirstContactList).Take(positionHeaderSecondLists - positionFirstContactList).Where(u => u is CContactsListExt).Select(u => ((CContactsListExt)u).ContactsList.Guid).ToArray();

                    refreshListPosition(myListsGuids);

                    await CTwsManager.PeopleManager.SetListsPositionAsync(myListsGuids);

                    // ContactsListsAction has no case for positionChanged, so this broadcast does
                    // not make this class refresh.
                    CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction() { Update = false, ActionName = EContactsListAction.positionChanged });
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        #endregion Command_ChangeContactsListPosition

        #region Command_ChangeShowAllSelectedContactList

        public RelayCommand Command_ChangeShowAllSelectedContactList
        {
            get
            {
                if (_command_ChangeShowAllSelectedContactList == null)
                {
                    _command_ChangeShowAllSelectedContactList = new RelayCommand(onChangeShowAllSelectedContactList);
                }
                return _command_ChangeShowAllSelectedContactList;
            }
        }

        /// <summary>
        /// Flips the flag and raises the computed property, so bindings re-read it and get the
        /// other filtering.
        /// </summary>
        private void onChangeShowAllSelectedContactList()
        {
            try
            {
                ShowAllSelectedContactList = !_showAllSelectedContactList;
                RaisePropertyChanged("ContactsListsOfSelectedContact");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion Command_ChangeShowAllSelectedContactList

        #region Command_OpenContactsListDetail

        public RelayCommand<string> Command_OpenContactsListDetail
        {
            get
            {
                if (_command_OpenContactsListDetail == null)
                {
                    _command_OpenContactsListDetail = new RelayCommand<string>(onOpenContactsListDetail);
                }
                return _command_OpenContactsListDetail;
            }
        }

        /// <summary>
        /// Looks the Guid up in the manager's full list cache, not in the display collection. The
        /// list is loaded into the editor and the settings page opens on its Lists section. An
        /// empty or unknown Guid does nothing.
        /// </summary>
        private async void onOpenContactsListDetail(string contactsListGuid)
        {
            try
            {
                if (!string.IsNullOrEmpty(contactsListGuid))
                {
                    var list = ViewModelLocator.Instance.ContactsManager.MyContactsList.FirstOrDefault(l => l.ContactsList.Guid == contactsListGuid);
                    if (list != null)
                    {
                        await refreshEditContactsList(list);
                        ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_OpenSettings.Execute(EDisplaySettings.Lists);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion Command_OpenContactsListDetail

        #region Command_Delete

        public RelayCommand<CContactsListExt> CommandDeleteContactsList
        {
            get
            {
                if (_commandDeleteContactsList == null)
                {
                    _commandDeleteContactsList = new RelayCommand<CContactsListExt>(onDeleteContactList);
                }
                return _commandDeleteContactsList;
            }
            set
            {
                _commandDeleteContactsList = value;
            }
        }

        /// <summary>
        /// TaskMonitor runs the deletion in the background so the command handler stays
        /// synchronous. deleteAsync has no try/catch of its own, so its faults surface through
        /// TaskMonitor.
        /// </summary>
        private void onDeleteContactList(CContactsListExt contactListExt)
        {

            TaskMonitor.Create(deleteAsync(contactListExt));

        }
        #endregion Command_Delete
        #endregion command

        #region Method

        /// <summary>
        /// Order of setup: directories and message subscriptions first, then CanCreateContact,
        /// whose first read of FavoriteDirectories builds that cache. If the contacts manager is
        /// already initialized, the lists are built right away; otherwise the CONTACTSLISTS_LOADED
        /// message triggers that later.
        /// </summary>
        public CListsManager()
        {
            Directories = ViewModelLocator.Instance.Main.MyUser.Directories;
            initMessenger();
            // True only when at least one SmartWcs favorite or admin directory exists and the
            // AuthorizeContactFavorite parameter is on.
            ViewModelLocator.Instance.Main.MyUser.Authorizations.CanCreateContact = FavoriteDirectories != null && FavoriteDirectories.Count > 0 && ViewModelLocator.Parameters.AuthorizeContactFavorite.TypedValue;
            if (ViewModelLocator.Instance.ContactsManager.IsInit)
            {
                RefreshContactsLists();
            }
        }

        private void initMessenger()
        {
            CLogger.Trace();

            // Every subscription registers this instance as recipient. The preference subscription
            // is filtered to the GlobalContactDisplays key.
            CMessengerManager.CONTACTSLISTS_ACTION.Receive(this, onContactsListsAction);

            CMessengerManager.CONTACTSMANAGER_SELECTIONCHANGED.Receive(this, onSelectionChanged);

            CMessengerManager.CONTACTSMANAGER_CONTACTSELECTED.Receive(this, onContactSelected);

            CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Receive(this, onContactsListSelected);

            CMessengerManager.CONTACTSLISTS_LOADED.Receive(this, onContactsListsLoaded);

            CMessengerManager.PREFERENCECHANGED.Receive(this, "GlobalContactDisplays", onPreferenceChanged);
        }

        /// <summary>
        /// For a non-null list, it reselects when the list differs from the current one or when the
        /// editor is not showing that list. It clears the selected and viewed contact, then
        /// selectedTwsView_Changed loads the editor. A null message clears the selection, the
        /// viewed contact and the displayed contacts.
        /// </summary>
        private void onContactsListSelected(NotificationMessage<ITwsDisplay> obj)
        {
            try
            {

                if (obj.Content != null)
                {
                    if (SelectedTwsViewList != obj.Content || this.EditContactsList == null || this.EditContactsList.ContactsListExt == null || this.EditContactsList.ContactsListExt.Guid != SelectedTwsViewList.Guid)
                    {
                        if (SelectedTwsViewList != obj.Content)
                            SelectedTwsViewList = obj.Content;
                        ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = null;
                        ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact = null;
                        selectedTwsView_Changed(SelectedTwsViewList);
                    }
                }
                else
                {
                    SelectedTwsViewList = null;
                    ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = null;
                    ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact = null;
                    selectedTwsView_Changed(null);
                    ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt = null;
                    CLogger.Info("onContactsListSelected itwsdisaply null");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }


        /// <summary>
        /// Rebuilds MyLists once loading completes. No consolidation of the display collection
        /// happens on this path.
        /// </summary>
        private void onContactsListsLoaded(string obj)
        {
            RefreshContactsLists();
        }

        /// <summary>
        /// Forwards only the action name; the Update flag carried by the message is not read here.
        /// </summary>
        private void onContactsListsAction(NotificationMessage<CContactsListAction> obj)
        {
            ContactsListsAction(obj.Content.ActionName);
        }

        /// <summary>
        /// Syncs each list's CanAddSelectedContact with the viewed contact's memberships and clears
        /// EditContact. Example: a contact in [A], with lists A and B, gives A true and B false.
        /// Nothing happens when no contact is being viewed.
        /// </summary>
        private void onContactSelected(string nameMessenger)
        {
            try
            {
                if (ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact == null)
                    return;
                ViewModelLocator.Instance.ContactsManager.ContactsManager.EditContact = null;
                CLogger.Trace();
                foreach (var list in MyLists)
                {
                    list.CanAddSelectedContact = ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact.Contact.PersonalInfos.ContactsListsGuids.Contains(list.ContactsList.Guid);
                }
                RaisePropertyChanged("MyLists");
                RaisePropertyChanged("ContactsListsOfSelectedContact");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }

        /// <summary>
        /// Mirrors the multi-selection. For each addable list it sets a three-state value: false
        /// when no selected contact belongs to the list, true when all do, and null with
        /// SelectionThreeState when only some do. Example: three contacts selected and two of them
        /// in list L gives L.CanAddContacts null.
        /// </summary>
        private void onSelectionChanged(string obj)
        {
            CLogger.Trace();
            try
            {
                _selectList.CountSelection = ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt.Count;
                if (_selectList.CountSelection > 0)
                {
                    if (!this._twsViewLists.Contains(_selectList))
                        this._twsViewLists.Insert(_twsViewLists.IndexOf(_twsViewLists.FirstOrDefault(u => u is CHeaderList)), _selectList);
                    if (_selectList.CountSelection > 1)
                    {
                        // With more than one contact selected there is no single current contact,
                        // so the single-contact selection is cleared.
                        ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = null;

                    }
                    foreach (var list in MyListsCanAddContacts)
                    {

                        List<CContactExt> contactsInSelectedLists = null;
                        if (ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt.Count > 0)
                            contactsInSelectedLists = ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt.Where(u => u.Contact.PersonalInfos.ContactsListsGuids.Contains(list.ContactsList.Guid)).ToList();
                        list.SelectionThreeState = false;
                        if (contactsInSelectedLists == null || contactsInSelectedLists.Count() == 0)
                        {
                            list.CanAddContacts = false;
                        }
                        else if (contactsInSelectedLists.Count() == ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt.Count)
                        {
                            list.CanAddContacts = true;
                        }
                        else
                        {
                            list.SelectionThreeState = true;
                            list.CanAddContacts = null;
                        }
                    }
                }
                else
                {
                    // When the selection empties, the entry is removed. If it was the selected
                    // item, a default list is announced through LISTSELECTED before its flag is
                    // reset.
                    if (_twsViewLists.Contains(_selectList))
                    {
                        _twsViewLists.Remove(_selectList);
                        if (_selectList.IsSelected)
                            CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(getDefaultSelectedList());
                        _selectList.IsSelected = false;
                    }
                }
                RaisePropertyChanged("MyLists");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// When the global contact-display preference changes and the editor holds a normal list,
        /// the editor is re-initialized from that list's current instance in MyLists. This is
        /// skipped when the preference is MyCompanies.
        /// </summary>
        private void onPreferenceChanged(NotificationMessage<CMiniParameter> obj)
        {
            try
            {
                if (EditContactsList != null && EditContactsList.ContactsList != null && EditContactsList.ContactsList.Type == ETypeList.Normal)
                {
                    if (ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue != EDisplayContact.MyCompanies)
                    {
                        EditContactsList.Init(MyLists.FirstOrDefault(u => u.ContactsList.Guid == EditContactsList.ContactsList.Guid));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }
        #region tools

        /// <summary>
        /// Builds the user's lists from the manager's cache. Entries sharing a Guid collapse to the
        /// last occurrence, in order of first appearance: [A, B, A'] becomes [A', B]. Only Normal
        /// and Suggest lists are kept. Owner names come from a cached public list with the same
        /// PublicIdentifier; for other public lists with a missing name part, the current user's
        /// names are used.
        /// </summary>
        private ObservableCollection<CContactsListExt> getMyLists()
        {
            CLogger.Debug();
            ObservableCollection<CContactsListExt> _list = new ObservableCollection<CContactsListExt>();
            try
            {
                foreach (CContactsListExt listExt in ViewModelLocator.Instance.ContactsManager.MyContactsList.GroupBy(liste => liste.Guid).Select(items => items.Last()))
                {
                    if (listExt.ContactsList.Type == ETypeList.Normal || listExt.ContactsList.Type == ETypeList.Suggest)
                    {
                        CContactsListExt _listPublicInCache = ViewModelLocator.Instance.ContactsManager.PublicLists.FirstOrDefault(u => u.ContactsList.PublicIdentifier == listExt.ContactsList.PublicIdentifier);
                        if (_listPublicInCache != null)
                        {
                            listExt.ContactsList.OwnerFirstname = _listPublicInCache.ContactsList.OwnerFirstname;
                            listExt.ContactsList.OwnerLastname = _listPublicInCache.ContactsList.OwnerLastname;
                        }
                        else if (listExt.IsPublic)
                        {
                            if (string.IsNullOrEmpty(listExt.ContactsList.OwnerFirstname) || string.IsNullOrEmpty(listExt.ContactsList.OwnerLastname))
                            {
                                // Both name parts are overwritten even when only one of them was
                                // missing.
                                listExt.ContactsList.OwnerFirstname = ViewModelLocator.Instance.Main.MyUser.User.Firstname;
                                listExt.ContactsList.OwnerLastname = ViewModelLocator.Instance.Main.MyUser.User.Lastname;
                            }
                        }
                        // Each directory is inserted at the front, ahead of earlier ones, so
                        // several directories end up in reverse encounter order.
                        if (listExt.IsDirectory)
                            _list.Insert(0, listExt);
                        else
                            _list.Add(listExt);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return _list;
        }

        private List<ESortContact> getDefaultESortContactValue()
        {
            // A new list on each call, so lists created with it never share one sort instance.
            return new List<ESortContact>() { ESortContact.LastNameABC };
        }

        /// <summary>
        /// Headers are ignored. For other items, the property is synced first when it differs,
        /// which also shows the loading indicator. A non-null item then runs selection on a pool
        /// thread, keyed by its runtime type name; a null item only refreshes the IsSelected flags.
        /// </summary>
        private void selectedTwsView_Changed(ITwsDisplay twsDisplay)
        {
            if (!(twsDisplay is CHeaderList))
            {
                CLogger.Trace();

                if (SelectedTwsViewList != twsDisplay)
                {
                    this.SelectedTwsViewList = twsDisplay;
                    ViewModelLocator.Instance.ContactsManager.DisplayLoading();
                }
                if (twsDisplay != null)
                {
                    // selection switches on exact type names, so a subclass of a handled type
                    // would change nothing in the editor.
                    Task.Factory.StartNew(() => selection(twsDisplay.GetType().Name));
                }
                else
                    twsViewLists_SetSelected();
            }

        }

        /// <summary>
        /// Merges everything into TwsViewLists: the users directory if enabled, the Lists header,
        /// and each non-suggest list from MyLists. When public lists are authorized, it also adds
        /// the public header and the public lists. Sections are found by header text, using the
        /// upper-cased localized names.
        /// </summary>
        private void onConsolidateLists()
        {
            CLogger.Trace("in consolidateLists");

            try
            {
                // Adds the users directory only when no directory-type entry is displayed yet and
                // the UsersDirectoryVisible parameter is set.
                if (_twsViewLists.FirstOrDefault(u =>
                {
                    CContactsListExt contactsListExt = u as CContactsListExt;
                    return contactsListExt != null && contactsListExt.ContactsList.Type == ETypeList.Directory;
                }) == null && ViewModelLocator.Parameters.UsersDirectoryVisible != null && ViewModelLocator.Parameters.UsersDirectoryVisible.TypedValue)
                    _twsViewLists.Add(getUsersDirectory());

                var headerLists = _twsViewLists.FirstOrDefault(u => u is CHeaderList && ((CHeaderList)u).Name == Language.Lists.ToUpper());
                if (headerLists == null)
                {
                    headerLists = new CHeaderList { Name = Language.Lists.ToUpper() };
                    _twsViewLists.Add(headerLists);
                }

                foreach (var list in MyLists.Where(l => l.ContactsList.Type != ETypeList.Suggest))
                {
                    var baseList = _twsViewLists.FirstOrDefault(u =>
                    {
                        CContactsListExt contactsListExt = u as CContactsListExt;
                        return contactsListExt != null && contactsListExt.ContactsList.Guid == list.ContactsList.Guid;
                    });
                    // For an entry already displayed with the same Guid, its IsSelected is carried
                    // over to the fresh instance. The instances are swapped only when that entry
                    // is not selected and the current selection is still displayed, so the
                    // selected item keeps its reference.
                    if (baseList != null && baseList is CContactsListExt)
                    {
                        var baseListExt = (CContactsListExt)baseList;
                        int index = _twsViewLists.IndexOf(baseListExt);
                        list.IsSelected = baseListExt.IsSelected;
                        if (!list.IsSelected && SelectedTwsViewList != null && TwsViewLists.IndexOf(SelectedTwsViewList) != -1)
                        {
                            _iDispatcherHelper.CheckBeginInvokeOnUi(() =>
                            {
                                _twsViewLists.Remove(baseListExt);
                                _twsViewLists.Insert(index, list);
                            });
                        }
                    }
                    else
                    {
                        _iDispatcherHelper.CheckBeginInvokeOnUi(() =>
                        {
                            // New lists are placed by kind. Directories go to index 1 when the
                            // users directory is enabled and the collection is not empty,
                            // otherwise to 0. Other lists go just before the public header when
                            // that is the last header, or at the end otherwise. Nothing is
                            // inserted when no header exists.
                            var scontact = _twsViewLists.LastOrDefault(u => u is CHeaderList);
                            if (scontact != null)
                            {
                                if (list.IsDirectory) _twsViewLists.Insert(_twsViewLists.Count > 0 && ViewModelLocator.Parameters.UsersDirectoryVisible != null && ViewModelLocator.Parameters.UsersDirectoryVisible.TypedValue ? 1 : 0, list);
                                else if (((CHeaderList)scontact).Name == Language.ListsPublics.ToUpper()) { int index = _twsViewLists.IndexOf((CHeaderList)scontact); _twsViewLists.Insert(index, list); }
                                else { _twsViewLists.Add(list); }
                            }
                        });
                    }
                }

                if (ViewModelLocator.Parameters.AuthorizePublicList.TypedValue)
                {
                    // A newly created public header starts folded, so the block below adds no
                    // public lists on that pass. Unfolding later goes through onFoldContactsList.
                    var headerPublicLists = _twsViewLists.FirstOrDefault(u => u is CHeaderList && ((CHeaderList)u).Name == Language.ListsPublics.ToUpper());
                    if (headerPublicLists == null)
                    {
                        headerPublicLists = new CHeaderList();
                        ((CHeaderList)headerPublicLists).Name = Language.ListsPublics.ToUpper();
                        headerPublicLists.IsFold = true;
                        _iDispatcherHelper.CheckBeginInvokeOnUi(() =>
                        {
                            _twsViewLists.Add(headerPublicLists);
                        });
                    }
                    if (headerPublicLists != null && !headerPublicLists.IsFold)
                    {
                        // Only public lists with at least one owner name part, in alphabetical
                        // order. Each is appended unless an entry with the same Guid is already
                        // displayed, and its IsInCaller is cleared.
                        foreach (var list in ViewModelLocator.Instance.ContactsManager.PublicLists.Where(l => !string.IsNullOrWhiteSpace(l.ContactsList.OwnerFirstname) || !string.IsNullOrWhiteSpace(l.ContactsList.OwnerLastname)).OrderBy(u => u.ContactsList.Name))
                        {
                            _iDispatcherHelper.CheckBeginInvokeOnUi(() =>
                            {
                                if (!(_twsViewLists.LastOrDefault(u => u is CContactsListExt && ((CContactsListExt)u).ContactsList.Guid == list.ContactsList.Guid) is CContactsListExt))
                                {
                                    list.ContactsList.IsInCaller = false;
                                    _twsViewLists.Insert(_twsViewLists.Count, list);
                                }
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            CLogger.Trace("out consolidateLists");
        }

        /// <summary>
        /// A normal list, or a directory that is public, is loaded into the editor. The selection
        /// entry clears the editor, and other types leave it unchanged. The IsSelected flags are
        /// refreshed in every case.
        /// </summary>
        private void selection(string typeSelectedList)
        {
            switch (typeSelectedList)
            {
                case nameof(CContactsListExt):
                    if (((CContactsListExt)_selectedTwsViewList).IsDirectory == false || (((CContactsListExt)_selectedTwsViewList).IsDirectory && ((CContactsListExt)_selectedTwsViewList).IsPublic))
                        TaskMonitor.Create(() => refreshEditContactsList((CContactsListExt)_selectedTwsViewList));
                    break;
                case nameof(CSelectionExt):
                    TaskMonitor.Create(() => refreshEditContactsList(null));
                    break;
            }
            twsViewLists_SetSelected();
        }

        /// <summary>
        /// For a list linked to a collaborative group whose group details are not loaded, the lists
        /// are first refreshed from the server. The selection is then pointed at the refreshed
        /// instance when its Guid differs. Afterwards, on the UI thread, the editor is reset or
        /// created, initialized and put in edit mode. The parameter shadows the field of the same
        /// name, so every read here uses the argument.
        /// </summary>
        private async Task refreshEditContactsList(CContactsListExt _selectedTwsViewList)
        {
            CLogger.Trace();

            if (_selectedTwsViewList != null && _selectedTwsViewList.ContactsList.GroupCollabGuid != null && _selectedTwsViewList.ContactsList.GroupCollab == null)
            {
                await CTwsManager.PeopleManager.RefreshListsAsync();

                if (CTwsManager.PeopleManager.GetListByGuid(_selectedTwsViewList.ContactsList.Guid).Guid != SelectedTwsViewList.Guid)
                    SelectedTwsViewList = CTwsManager.PeopleManager.GetListByGuid(_selectedTwsViewList.ContactsList.Guid);
            }
            await _iDispatcherHelper.CheckBeginInvokeOnUiAsync(() =>
            {

                if (_selectedTwsViewList == null)
                    EditContactsList = null;
                else
                {
                    if (EditContactsList == null)
                        EditContactsList = new CEditContactsList();
                    EditContactsList.Init(_selectedTwsViewList);
                    EditContactsList.IsInEditMode = true;
                    RaisePropertyChanged("EditContactsList");
                }
            });
        }

        private void twsViewLists_SetSelected()
        {
            try
            {
                CLogger.Trace("in TwsViewLists_SetSelected");

                // Marks exactly the stored selection as selected, by reference, across all display
                // items. It then broadcasts CHANGEUI with the manager's container item width.
                TwsViewLists.ForEach(u => u.IsSelected = (u == _selectedTwsViewList));
                CMessengerManager.CONTACTSMANAGER_CHANGEUI.Send(ViewModelLocator.Instance.ContactsManager.ContactsManager.ContaimerItemWidth);
                CLogger.Trace("out TwsViewLists_SetSelected");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Thin wrapper; the contacts manager does the saving and any notification for the given
        /// action.
        /// </summary>
        private async Task saveContactsListAsync(CContactsList contactsList, bool update, EContactsListAction action)
        {

            await ViewModelLocator.Instance.ContactsManager.UpdateMyContactsList(contactsList, update, action);
        }

        /// <summary>
        /// Prefers whichever display item is already flagged selected. Otherwise, SmartAttendant
        /// builds ask the tab manager for the preferred list, and others fall back to the first
        /// Suggest list. The result may be null.
        /// </summary>
        private ITwsDisplay getDefaultSelectedList()
        {
            CLogger.Trace();

            ITwsDisplay twsdisplay = _twsViewLists.FirstOrDefault(u => u.IsSelected);
            if (ViewModelLocator.IsSmartAttendant)
            {
                if (twsdisplay == null)
                    twsdisplay = ViewModelLocator.Instance.ContactsManager.TabsManager.GetSelectedListByPref();
            }
            else
            {
                if (twsdisplay == null)
                    twsdisplay = _twsViewLists.FirstOrDefault(u => u is CContactsListExt && ((CContactsListExt)u).ContactsList.Type == ETypeList.Suggest);
            }
            return twsdisplay;
        }


        /// <summary>
        /// Assigns 1-based positions from the array order to matching cached lists; lists missing
        /// from the array keep their position. Example: Guids [B, A] set B to 1 and A to 2.
        /// </summary>
        private void refreshListPosition(string[] listsGuids)
        {
            try
            {
                foreach (var _de in ViewModelLocator.Instance.ContactsManager.MyContactsList)
                {
                    if (listsGuids.Contains(_de.ContactsList.Guid))
                    {
                        _de.ContactsList.Position = listsGuids.ToList().IndexOf(_de.ContactsList.Guid) + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion tools

        #endregion Method

        #region thread

        private void consolidateLists()
        {
            // Moves consolidation onto the UI thread. The dispatcher helper is resolved again here
            // rather than read from the field.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => onConsolidateLists());
        }

        #region thread_CreateDirectoryItem

        /// <summary>
        /// Reuses the manager's directory list owned by the current user, renamed to the localized
        /// Users name. Otherwise it builds a new directory entry sorted by last name. It returns
        /// null if anything throws.
        /// </summary>
        private ITwsDisplay getUsersDirectory()
        {
            CLogger.Trace("Create Users Directory Item");
            try
            {
                var directory = ViewModelLocator.Instance.ContactsManager.MyContactsList.FirstOrDefault(l => l.ContactsList.Type == ETypeList.Directory && l.ContactsList.OwnerGuid == ViewModelLocator.Instance.Main.MyUser.User.Guid);
                if (directory == null)
                {
                    directory = new CContactsListExt(new CContactsList() { Name = Language.Users, Type = ETypeList.Directory, OwnerGuid = ViewModelLocator.Instance.Main.MyUser.User.Guid, IsInCaller = false, SortContact = getDefaultESortContactValue() }, ViewModelLocator.Instance.Main.MyUser, "");
                    directory.IsDirectory = true;
                }
                else
                    directory.ContactsList.Name = Language.Users;
                return directory;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #region thread_Delete

        /// <summary>
        /// Deletes through the contacts manager, then broadcasts a deleted action, which
        /// ContactsListsAction answers with a refresh and consolidation. REMOVE_CONTACTS_LIST is
        /// broadcast as well. If nothing is selected afterwards, the item right after the first
        /// header is announced as selected. An active search is rerun so removed entries drop out
        /// of the results.
        /// </summary>
        private async Task deleteAsync(CContactsListExt contactListExt)
        {

            await ViewModelLocator.Instance.ContactsManager.DeleteContactsList(contactListExt.Guid, contactListExt.IsPublic);
            CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction() { Update = true, ActionName = EContactsListAction.deleted });
            CMessengerManager.REMOVE_CONTACTS_LIST.Send(contactListExt);
            if (SelectedTwsViewList == null)
                CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(TwsViewLists.Skip(TwsViewLists.IndexOf(TwsViewLists.First(l => l.GetType() == typeof(CHeaderList))) + 1).First());
            ViewModelLocator.Instance.ContactsManager.ListsManager.twsViewLists_SetSelected();
            if (ViewModelLocator.Instance.ContactsManager.ContactsManager.IsActiveSearch)
                ViewModelLocator.Instance.ContactsManager.HeaderManager.Search.RunSearch(true);
        }

        #endregion thread_Delete

        #endregion Thread_CreateDirectoryItem

        /// <summary>
        /// this thread manage the display of our list/directory
        /// </summary>
        /// <param name="selectedTwsView"></param>
        private void onFoldContactsList(CHeaderList selectedTwsView)
        {
            try
            {
                CLogger.Trace("in onFoldContactsList");

                // The Lists header covers the user's non-directory, non-suggest lists. Any other
                // header covers public lists that have an owner name part.
                IEnumerable<CContactsListExt> _list = selectedTwsView.Name == Language.Lists.ToUpper() ? MyLists.Where(list => !list.IsDirectory && list.ContactsList.Type != ETypeList.Suggest) : ViewModelLocator.Instance.ContactsManager.PublicLists.Where(list => (list.ContactsList.OwnerFirstname != null || list.ContactsList.OwnerLastname != null) && !list.IsDirectory);
                // The fold state is read as already set, so a folded header removes its section's
                // entries by Guid. If the selection disappears with them, the item after the first
                // header is selected.
                if (selectedTwsView.IsFold)//delete item from TwsViewList
                {
                    //remove contactsListExt
                    _twsViewLists.Select(i => i.Guid).Intersect(_list.Select(l => l.Guid)).ToList()?.ForEach(u =>
                    {
                        _twsViewLists.Remove(_twsViewLists.FirstOrDefault(t => t.Guid == u));
                    });
                    if (SelectedTwsViewList == null)
                        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(TwsViewLists.Skip(TwsViewLists.IndexOf(TwsViewLists.First(l => l.GetType() == typeof(CHeaderList))) + 1).First());
                }
                else//add item to TwsViewList
                {
                    // Insertion is skipped when the section's first list is already displayed, by
                    // instance or by Guid. Otherwise missing lists go right after the header in
                    // order. Example: a header at index 3 with lists X and Y puts X at 4 and Y at
                    // 5.
                    if (_list.Count() > 0 && _twsViewLists.FirstOrDefault(u => u == _list.First()) == null && _twsViewLists.FirstOrDefault(u => u.Guid == _list.First().Guid) == null)
                    {
                        int iHeaderList = _twsViewLists.IndexOf(selectedTwsView);
                        _list.Where(l => !_twsViewLists.Select(t => t.Guid).Contains(l.Guid)).ForEach(u =>
                        {
                            // Public lists owned by someone else are inserted with IsInCaller
                            // turned off.
                            if (!u.IsMine && u.IsPublic)
                                u.ContactsList.IsInCaller = false;
                            _twsViewLists.Insert(++iHeaderList, u);
                        });
                    }
                    // Assigns the field directly, bypassing the setter's loading indicator and
                    // LISTSELECTED broadcast.
                    if (_selectedTwsViewList == null)
                        _selectedTwsViewList = _list.FirstOrDefault(u => u.IsSelected);
                    twsViewLists_SetSelected();
                }
                RaisePropertyChanged("TwsViewList");

                CLogger.Trace("out onFoldContactsList");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }


        public void SetEditContactsList(CContactsListExt content)
        {
            // Loads the given list into the editor in the background; null clears the editor.
            TaskMonitor.Create(() => refreshEditContactsList(content));
        }

        /// <summary>
        /// Rebuilds MyLists from the cache. It then either replays a pending ContactModified into
        /// the manager and clears it, or, when a multi-selection exists, re-sends SELECTIONCHANGED
        /// so the three-state flags are recomputed against the new instances. TwsViewLists is left
        /// untouched here.
        /// </summary>
        public void RefreshContactsLists()
        {
            CLogger.Trace("Refresh_ContactsListS");
            this._myList = this.getMyLists();
            if (ViewModelLocator.Instance.ContactsManager.ContactsManager.ContactModified != null)
            {
                ViewModelLocator.Instance.ContactsManager.UpdateContact(ViewModelLocator.Instance.ContactsManager.ContactsManager.ContactModified, false);
                ViewModelLocator.Instance.ContactsManager.ContactsManager.ContactModified = null;
            }
            else if (ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt.Count > 0)
                CMessengerManager.CONTACTSMANAGER_SELECTIONCHANGED.Send();
        }

        /// <summary>
        /// Removes the first display entry with the given public identifier. The removal is queued
        /// through the dispatcher helper.
        /// </summary>
        public void RemovePublicListFromTwsViewLists(string publicIdentifier)
        {
            try
            {
                CLogger.Trace("RemovePublicListFromTwsViewLists(" + publicIdentifier + ")");
                ITwsDisplay _twsListFromTwsViewLists = TwsViewLists.FirstOrDefault(u => u is CContactsListExt && ((CContactsListExt)u).ContactsList.PublicIdentifier == publicIdentifier);
                if (_twsListFromTwsViewLists != null)
                {
                    _iDispatcherHelper.CheckBeginInvokeOnUi(() =>
                    {
                        TwsViewLists.Remove(_twsListFromTwsViewLists);
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Same as the public-identifier removal, but matched on the list's Guid.
        /// </summary>
        public void RemoveListFromTwsViewLists(string guid)
        {
            try
            {
                CLogger.Trace("RemoveListFromTwsViewLists(" + guid + ")");
                ITwsDisplay _twsListFromTwsViewLists = TwsViewLists.FirstOrDefault(u => u is CContactsListExt && ((CContactsListExt)u).ContactsList.Guid == guid);
                if (_twsListFromTwsViewLists != null)
                {
                    _iDispatcherHelper.CheckBeginInvokeOnUi(() =>
                    {
                        TwsViewLists.Remove(_twsListFromTwsViewLists);
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Directory updates only rebuild MyLists. Public updates, additions, updates, deletions
        /// and group-collab changes also reconsolidate the display collection. Any other action,
        /// such as positionChanged, does nothing.
        /// </summary>
        public void ContactsListsAction(EContactsListAction action)
        {
            try
            {
                switch (action)
                {
                    case EContactsListAction.publicUpdated:
                        RefreshContactsLists(); consolidateLists();
                        break;
                    case EContactsListAction.directory_update:
                        RefreshContactsLists();
                        break;
                    case EContactsListAction.updated:
                    case EContactsListAction.added:
                    case EContactsListAction.deleted:
                    case EContactsListAction.groupCollab:
                        RefreshContactsLists(); consolidateLists();
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// When PublicIdentifier equals the list's own Guid, a new list pointing to it is saved
        /// with IsInCaller on and a position equal to the count of normal lists. Example: four
        /// normal lists give position 4. When it points elsewhere, the list is deleted; a null
        /// PublicIdentifier does nothing.
        /// </summary>
        public async void ChangeContactsListPublic(CContactsListExt contactsList)
        {
            if (contactsList.ContactsList.PublicIdentifier != null && contactsList.ContactsList.PublicIdentifier == contactsList.Guid)
            {
                var list = new CContactsList()
                {
                    Name = contactsList.ContactsList.Name,
                    PublicIdentifier = contactsList.Guid,
                    Position = ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.Where(u => u.ContactsList.Type == ETypeList.Normal).Count(),
                    OwnerFirstname = contactsList.ContactsList.OwnerFirstname,
                    OwnerLastname = contactsList.ContactsList.OwnerLastname,
                    IsInCaller = true
                };
                await saveContactsListAsync(list, true, EContactsListAction.publicUpdated);
            }
            else if (contactsList.ContactsList.PublicIdentifier != null && contactsList.ContactsList.PublicIdentifier != contactsList.Guid)
            {
                onDeleteContactList(contactsList);
            }
        }

        /// <summary>
        /// Adds the target's Guid to the contact's memberships only if it is absent, so no
        /// duplicates appear. The contact is then saved and CONTACTS_UPDATE is broadcast. A null or
        /// non-editable target is ignored.
        /// </summary>
        public async void AddConcatExtToContactListExt(CContactExt contact, CContactsListExt target)
        {
            try
            {
                if (target == null || !target.CanEditAndAddContact) return;
                if (!contact.Contact.PersonalInfos.ContactsListsGuids.Contains(target.Guid))
                    contact.Contact.PersonalInfos.ContactsListsGuids.Add(target.Guid);
                await ViewModelLocator.Instance.ContactsManager.SetPersonInListAndRefreshMyPeople(contact);
                CMessengerManager.CONTACTS_UPDATE.Send();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Mirror of the add path: removes the target's Guid when present, then saves and
        /// broadcasts. A null or non-editable target is ignored.
        /// </summary>
        public async void RemoveConcatExtToContactListExt(CContactExt contact, CContactsListExt target)
        {
            try
            {
                if (target == null || !target.CanEditAndAddContact) return;
                if (contact.Contact.PersonalInfos.ContactsListsGuids.Contains(target.Guid))
                    contact.Contact.PersonalInfos.ContactsListsGuids.Remove(target.Guid);

                await ViewModelLocator.Instance.ContactsManager.SetPersonInListAndRefreshMyPeople(contact);
                CMessengerManager.CONTACTS_UPDATE.Send();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion thread
    }
}
