using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ZenvoTec;

using RaldaNo;
using System.Timers;
using Microsoft.AspNet.SignalR.Client.Hubs;
using DaldaLia.ViewModels.Conversation;
using System.Threading;
using ZenvoTec.Messenger;
using TWS_Logger;
using GalaSoft.MvvmLight.Command;
using DorsaLix;
using TWS_Localizing;
using ZenvoTec.Tools;
using TWS_Manager;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Extensions;
namespace DaldaLia.ViewModels.Contacts
{
    /// <summary>   CContacts manager view model. </summary>
    public class CContactsManagerViewModel : ViewModelBase
    {
        #region Properties and data members
        #region Layout
		/// <summary> The left column height. </summary>
		public int LeftColumnHeight { get {
				// The column takes 32 in smart attendant mode and collapses to 0 otherwise.
				if (!ViewModelLocator.IsSmartAttendant) return 0;
				else return 32;
			} }
		/// <summary> The height appelsen cours. </summary>
		public int HeightAppelsenCours { get { return ViewModelLocator.IsSmartAttendant ? 100 : 0; } }
        private int _heightRowTabs;

        /// <summary> Gets or sets the height row tabs. </summary>
        /// <value> The height row tabs. </value>
        public int HeightRowTabs { get { return  ViewModelLocator.IsSmartAttendant ? _heightRowTabs : 0; }
			set { _heightRowTabs =value; RaisePropertyChanged("HeightRowTabs");}
		}
		#endregion
		/// <summary> Gets or sets the tabs manager. </summary>
		/// <value> The tabs manager. </value>
		public CTabsManager TabsManager { get { if (_tabsManager == null) { _tabsManager = new CTabsManager(); } return _tabsManager; }
            set { _tabsManager = value; RaisePropertyChanged("TabsManager"); }
        }
        /// <summary> Gets or sets the lists manager. </summary>
        /// <value> The lists manager. </value>
        public CListsManager ListsManager { get { if (_listsManager == null) { _listsManager = new CListsManager(); } return _listsManager; }
            set { _listsManager = value; RaisePropertyChanged("ListsManager"); }
        }
        /// <summary> Gets or sets the contacts manager. </summary>
        /// <value> The contacts manager. </value>
        public CContactsManager ContactsManager { get { if (_contactsManager == null) { _contactsManager = new CContactsManager();} return _contactsManager; }
            set { _contactsManager = value; RaisePropertyChanged("ContactsManager"); }
        }
        /// <summary> Gets or sets the header manager. </summary>
        /// <value> The header manager. </value>
        public CHeaderManager HeaderManager { get { if (_headerManager == null) { _headerManager = new CHeaderManager();} return _headerManager; }
			set { _headerManager = value; RaisePropertyChanged("HeaderManager"); }
		}
        public CSettingsManager SettingsManager { get {
                if (_settingsManager == null) { _settingsManager = new CSettingsManager(); } return _settingsManager; }
            set { _settingsManager = value; RaisePropertyChanged("SettingsManager"); }
        }

        /// <summary> Gets or sets the manager of presences. </summary>
        /// <value> The presence manager. </value>
        public CPresencesManager PresenceManager { get { if (_presenceManager == null) { _presenceManager = new CPresencesManager();} return _presenceManager; }
			set { _presenceManager = value; RaisePropertyChanged("PresenceManager"); }
		}
		/// <summary> Gets or sets a value indicating whether this object is loading. </summary>
		/// <value> True if this object is loading, false if not. </value>
		public bool IsLoading { get { return _isLoading; }
            set {  _isLoading = value; RaisePropertyChanged("IsLoading"); }
        }
        /// <summary> Gets a value indicating whether this object can delete from list. </summary>
        /// <value> True if this object can delete from list, false if not. </value>
        public bool CanDeleteFromList {
			get {
				if (ListsManager.SelectedTwsViewListTabs == null) return true;
				// When no tab is selected, deleting is allowed. Otherwise deleting is allowed only
				// for a smart attendant, and never from the caller list.
				return (ViewModelLocator.Instance.Main.MyUser.IsSmartAttendant && !((ListsManager.SelectedTwsViewListTabs as CContactsListExt).ContactsList.Type== ETypeList.caller));
			}
        }
        /// <summary> Gets or sets the people. </summary>
        /// <value> The people. </value>
        /// People reprensent all persons(not regarding where they are )
        public ObservableCollection<CContactExt> MyPeople { get { if (_myPeople == null) { _myPeople = new ObservableCollection<CContactExt>(); } return _myPeople; }
			// The setter subscribes the new collection to the people manager's events. A replaced
			// collection is not unsubscribed here.
			set { _myPeople = value; CTwsManager.PeopleManager.SubscribeForEvents(MyPeople); RaisePropertyChanged("MyPeople"); }
		}
		/// <summary> Gets or sets list of contacts. </summary>
		/// <value> The contact list ext. </value>
		public ObservableCollection<CContactsListExt> MyContactsList { get {
                // The getter builds a new sorted collection on every read, ordered by Position
                // then Name. Adding, removing or inserting on the returned collection never
                // changes the stored list; only edits to _myContactsList persist.
                return _myContactsList.OrderBy(u => u.ContactsList.Position).ThenBy(u => u.ContactsList.Name).ToObservableCollection(); }
			set { _myContactsList = value;  RaisePropertyChanged("MyContactsList"); }
		}
        private ObservableCollection<CContactsListExt> _myContactsList = new ObservableCollection<CContactsListExt>();

        public ObservableCollection<CContactsListExt> PublicLists { get {
                if (_publicLists == null) {
                    _publicLists = getPublicContactsList();
                }
                return _publicLists; } }

        public CRulesActivationManager RulesManager { get {
                if (_rulesManager == null) {
                    _rulesManager = new CRulesActivationManager();
                }
                return _rulesManager; } 
        }

        public RelationsCallsManager RelationsCallsManager { get { if (_relationsCallsManager == null) { _relationsCallsManager = new RelationsCallsManager(); } return _relationsCallsManager; } set { _relationsCallsManager = value; RaisePropertyChanged("RelationsCallsManager"); } }
		public bool IsInit { get { return _isInit; }
            set { _isInit = value; RaisePropertyChanged("IsInit"); }
        }
        #endregion
        #region Data members
		private CTabsManager _tabsManager;
		private CListsManager _listsManager;
		private CContactsManager _contactsManager;
		private CHeaderManager _headerManager;
		private CSettingsManager _settingsManager;
		private CPresencesManager _presenceManager;
		private CRulesActivationManager _rulesManager;
		private RelationsCallsManager _relationsCallsManager;
		private System.Timers.Timer _timerToDisplay;
		private bool _isLoading;
		private bool _isInit;
		private ObservableCollection<CContactExt> _myPeople;
        private ObservableCollection<CContactsListExt> _publicLists;
        private RelayCommand<CConversation> _command_onUnHoldCall;
        #endregion
            #region Constructor
        /// <summary>   Constructor. </summary>
        public CContactsManagerViewModel()
        {
            // Setup runs on the UI thread because it builds the collections and timer that the
            // view binds to.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>       {
                TWS_Logger.CLogger.Debug("Instanciation de CContactsManagerViewModel");
                _timerToDisplay = new System.Timers.Timer(200);
                _timerToDisplay.Elapsed += new ElapsedEventHandler(_timerToDisplay_Tick);
                initDatas();
                initMessenger();
            });
        }
        #endregion

        /// <summary>
        /// Unholds a call. Command delegate as method because a relav command have to be an instance
        /// Return Handler that manage mouse down event for call grid. It create RelavCommand dynamically on call grid
        /// For allowing parameter find from tag.
        /// </summary>
        /// <value> The command onUnHoldCall. </value>
        public RelayCommand<CConversation> Command_onUnHoldCall {
            get
            {
                if (_command_onUnHoldCall == null)
                {
                    _command_onUnHoldCall = new RelayCommand<CConversation>(onUnHoldCall);
                }
                return _command_onUnHoldCall;
            }
        }

        /// <summary>
        /// Executes the hold call command --> Send to server
        /// </summary>
        /// <param name="conversation">  The CConversation to process. </param>
        private void onUnHoldCall(CConversation conversation)
        {
            conversation.Command_Call.Execute("UnHold");
        }

        #region Methods
        private void initMessenger()
        {
            CMessengerManager.PREFERENCECHANGED.Receive(this, "GlobalContactDisplays", onPreferenceChanged);
        }

        private void onPreferenceChanged(NotificationMessage<CMiniParameter> obj)
        {
            setContactDisplay();
        }

        private void setContactDisplay()
        {
            // With the global setting at "both", each list keeps its own display mode. Any other
            // value is forced onto every list, and each list that changes is saved.
            if (ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue != EDisplayContact.both)
            {
                foreach (CContactsListExt ccle in MyContactsList)
                {
                    if (ccle.ContactsList.DisplayContact != ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue)
                    {
                        ccle.ContactsList.DisplayContact = ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue;
                        // The save is fire-and-forget, so the loop carries on without waiting for
                        // the server.
                        saveListAsync(ccle);
                    }
                }
            }
        }

        private async Task saveListAsync(CContactsListExt ccle)
        {
            try
            {
                var result = await CTwsManager.PeopleManager.SaveListAsync(ccle);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>   Initialises the parameters. </summary>
        private async void initDatas()
        {
            try
            {
                // DisplayLoading is not awaited, so the loading state is queued on the UI thread
                // while the loads below start.
                DisplayLoading();
                Task retask = getMyContactsList();
                // The people load is not awaited, so MyPeople may still be filling after initDatas
                // completes.
                getMyPeopleAsync();
                if (_rulesManager == null)
                {
                    _rulesManager = new CRulesActivationManager();
                }
                
                if (ViewModelLocator.IsSmartAttendant)
                {
                    RelationsCallsManager.Init();
                }

                // Lists must be loaded before the refresh and the loaded message below, or
                // listeners would see an empty set.
                await retask;

                ListsManager.ContactsListsAction(EContactsListAction.refresh);

                CMessengerManager.CONTACTSLISTS_LOADED.Send();
                await HideLoading();
                IsInit = true;

            }
            catch (Exception ex)
            {
                // Any failure is only logged. IsInit then stays false and the loading state stays
                // on.
                CLogger.Error(ex);
            }

        }

        private async Task getMyContactsList()
        {
            _myContactsList = await CTwsManager.PeopleManager.GetAllMyListsAsync(ViewModelLocator.IsConnected);
            var callerList = _myContactsList.FirstOrDefault(u => u.ContactsList.Type == ETypeList.caller);
            // The caller list is shown in the caller area only in smart attendant mode.
            if (callerList != null) callerList.ContactsList.IsInCaller = ViewModelLocator.IsSmartAttendant;
            foreach (CDirectory Directory in ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories)
            {
                // A directory whose Guid matches an existing list is not added again. Only its
                // IsDirectory and IsPublic flags are updated, in the else branch.
                if (_myContactsList.FirstOrDefault(u => u != null && u.Guid == Directory.Guid) == null)
                {
                    CContactsListExt cle = new CContactsListExt(new CContactsList() { Name = LangHelper.GetString(Directory.Name.Replace("[", "").Replace("]", "")), Type = ETypeList.standard, OwnerGuid = ViewModelLocator.Instance.Main.MyUser.User.Guid, IsInCaller = false, Guid = Directory.Guid }, ViewModelLocator.Instance.Main.MyUser)
                    {
                        IsDirectory = true,
                        IsPublic = Directory.Type == EDirectoryType.Ldap,
                        CanAddContacts = false,
                        CanAddSelectedContact = false
                    };
                    // A directory that is not already one of the user's lists is inserted at index
                    // 1, directly after the first list, or at index 0 when there are no lists yet.
                    // The display order still comes from the Position sort in MyContactsList.
                    _myContactsList.Insert((_myContactsList.Count > 0) ? 1 : 0, cle);
                }
                else
                {
                    CContactsListExt cle = _myContactsList.FirstOrDefault(u => u != null && u.Guid == Directory.Guid);
                    if (cle != null)
                    {
                        cle.IsDirectory = true;
                        cle.IsPublic = Directory.Type == EDirectoryType.Ldap;
                    }
                }
            }
            setContactDisplay();

            if (ViewModelLocator.IsSmartAttendant)
            {
                // In smart attendant mode, when no standard list is marked IsInCaller and the
                // TabsView preference holds more than one ';'-separated entry, the caller flags
                // and sort orders are rebuilt from that preference.
                if ((from l1 in _myContactsList where l1.ContactsList.IsInCaller && l1.ContactsList.Type==ETypeList.standard select l1).ToArray().Length < 1 && ViewModelLocator.Parameters.TabsView.TypedValue.Split(';').Length > 1)
                {
                    // The saves are awaited together, so this method returns once they finish. A
                    // failed save is only logged and the lists still load.
                    await Task.WhenAll(_myContactsList.Select(async l =>
                    {
                        l.ContactsList.IsInCaller = ViewModelLocator.Parameters.TabsView.TypedValue.Contains(l.ContactsList.Guid);
                        l.ContactsList.SortContact = ViewModelLocator.Instance.ContactsManager.TabsManager.GetSortContactByPrefV4(l.ContactsList.Guid);
                        // A list is saved to the server only when it is shown in the caller area
                        // and its sort differs from the default.
                        if (l.ContactsList.IsInCaller && l.ContactsList.SortContact != ViewModelLocator.Instance.ContactsManager.ContactsManager.GetDefaultSort()) {
                            await saveListAsync(l);
                        }
                    }));

                }
            }
            // On the first load IsInit is still false, and initDatas raises the loaded message
            // itself once loading ends. On later reloads the view is told directly here, because
            // _myContactsList was replaced without going through the setter.
            if (IsInit)
            {
                RaisePropertyChanged("MyContactsList"); //Added because if keep in this case, the list is not displayed.
                CMessengerManager.CONTACTSLISTS_LOADED.Send();
            }
        }

        /// <summary> Gets my people. </summary>
        /// <returns> my people. </returns>
        private async Task getMyPeopleAsync()
        {
            MyPeople = await CTwsManager.PeopleManager.GetPeopleAsync(ViewModelLocator.IsConnected);
            if (ViewModelLocator.Parameters.UsersDirectoryVisible!=null && ViewModelLocator.Parameters.UsersDirectoryVisible.TypedValue)
            {
                var otherPeople = await CTwsManager.PeopleManager.GetAllUsersAsync();
                // Users already in MyPeople, matched by Guid, are skipped, so a person is never
                // added twice.
                MyPeople.AddRange(otherPeople.Where(contactExt => ! MyPeople.Select(people => people.Guid).Contains(contactExt.Guid)));
            }
            PresenceManager.Command_RefreshAvailabilityParameters.Execute(null); //Get all non direct presence from CTI server
        }

        /// <summary>   Time element time. </summary>
        /// <param name="sender">   Source of the event. </param>
        /// <param name="e">        Event information. </param>
        private void _timerToDisplay_Tick(object sender, EventArgs e)
        {
            CLogger.Trace("_timerToDisplay_Tick()");
            // The timer is stopped on its first tick, so it fires at most once for each start.
            _timerToDisplay.Stop();
        }

        private ObservableCollection<CContactsListExt> getPublicContactsList()
        {
            return CTwsManager.PeopleManager.GetAllPublicLists();
        }

        /// <summary>   Displays the loading.   DisplayLoading</summary>
        public async Task DisplayLoading()
        {
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                CLogger.Trace("DisplayLoading()");
                _timerToDisplay.Start();
                IsLoading = true;
            });
        }

        /// <summary>   Hides the loading.  HideLoading </summary>
        public async Task HideLoading()
        {
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                CLogger.Trace("HideLoading()");
                _timerToDisplay.Stop();
                IsLoading = false;
            });
        }

        /// <summary> Adds a person in my people list agains or not if not exist. </summary>
        /// <param name="person">   The person. </param>
        internal void AddOrUpdatePersonInMyPeople(CContactExt person)
        {
            if (person != null)
            {
                var exitperson = MyPeople.FirstOrDefault(c => (c.Contact.PersonGuid == person.Contact.PersonGuid));
                // The selection flag is taken from the current selection before the person is
                // stored, so a refreshed copy keeps its checked state.
                person.IsSelected = ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectionContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == person.Contact.PersonGuid) != null;
                // A new person is added only when both PersonalInfos and its ContactsListsGuids
                // are non-null. Otherwise the person is silently ignored.
                if (exitperson == null) { if (person.Contact.PersonalInfos!=null)
                {
                        if (person.Contact.PersonalInfos.ContactsListsGuids != null) //Pas safe peut etre a cause du DeepCopy --> peut etre null
                        {
                            MyPeople.Add(person); // Persons trouvées sur le serveur mais pas en local
                        }
                    }
                }
                else
                {
                    // The incoming values are copied onto the instance already held, so views
                    // bound to that instance see the update.
                    RaldaNo.CTools.CopyInstanceRecursive(exitperson, person); //Pb because not in same ref 
                }
                RaisePropertyChanged("MyPeople");
            }
        }

        /// <summary> Delete a person from my people list if not in any other lists or refresh. </summary>
        /// <param name="person">   The person. </param>
        internal async void DeleteContactExt(CContactExt contactExt)
        {
            #region on recupere tous les contacts de la meme personne depuis le serveur(position courante) et on les enregistre en local
            var dd = CTwsManager.PeopleManager.GetLocalPerson(contactExt.Contact.PersonGuid);
            #endregion
            var list = await CTwsManager.PeopleManager.GetContactsByPersonAsync(contactExt.Contact.PersonGuid);
            // An empty result means the person belongs to no list on the server any more, so they
            // are removed from every on-screen collection. Otherwise the person is fetched again
            // and refreshed in place.
            if (list.Count==0)
            {
                #region Retire de MyPeople
                // FirstOrDefault may return null when the person is absent. Remove then finds no
                // match and the collection stays unchanged.
                MyPeople.Remove(MyPeople.FirstOrDefault(u => u.Contact.PersonGuid == contactExt.Contact.PersonGuid));
                ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt.Remove(ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt.FirstOrDefault(c => c.Contact.PersonGuid == contactExt.Contact.PersonGuid));
                ViewModelLocator.Instance.Main.MainContact.Display.Remove(ViewModelLocator.Instance.Main.MainContact.Display.Where(c => c is CContactExt).FirstOrDefault(c => ((CContactExt)c).Contact.PersonGuid == contactExt.Contact.PersonGuid));
                CMessengerManager.CONTACTS_UPDATE.Send();
                #endregion
            }
            //non a cause que l'on deconnecte une partie des contacts d'un meme personne
            else AddOrUpdatePersonInMyPeople(await CTwsManager.PeopleManager.GetPersonAsync(contactExt.Contact.PersonGuid));
            RaisePropertyChanged("MyPeople");
        }

        internal async Task SetPeopleInListAndRefreshMyPeople(IEnumerable<CContactExt> people)
        {
            var modifiedPeople = await CTwsManager.PeopleManager.SetPeopleInListsAsync(MyContactsList, people);
            foreach (CContactExt item in modifiedPeople)
            {
                refreshPersonInMyPeople(item);
            }
        }

        /// <summary> Adds the people to my people collection. </summary>
        /// <param name="people">   The people. </param>
        private void addPeopleInMyPeople(ObservableCollection<CContactExt> people)
        {
            foreach (CContactExt item in people)
            {
                AddOrUpdatePersonInMyPeople(item);
            }
        }

        /// <summary> Remove the people from my people collection. </summary>
        /// <param name="people">   The people. </param>
        private void removePeopleFromMyPeople(ObservableCollection<CContactExt> people)
        {
            foreach (CContactExt item in people)
            {
                // DeleteContactExt is async void, so these removals run at the same time and are
                // not awaited.
                DeleteContactExt(item);
            }
        }

        /// <summary> Refresh a person in my people when changing ContactListsGuid. </summary>
        /// <param name="personChanged">    The person changed. </param>
        private void refreshPersonInMyPeople(CContactExt personChanged)
        {
            CContactExt person = MyPeople.FirstOrDefault(c => c.Contact.PersonGuid == personChanged.Contact.PersonGuid);
            if (person != null) person.Contact.PersonalInfos.ContactsListsGuids = personChanged.Contact.PersonalInfos.ContactsListsGuids;
            else AddOrUpdatePersonInMyPeople(personChanged);
        }

        public async Task<CContactExt> SetPersonInListAndRefreshMyPeople(CContactExt person)
        {
            foreach (CContactsListExt ccle in MyContactsList)
            {
                // Each list's flag records whether the person belonged to it before the guids are
                // cleared below. The server call then rebuilds membership from these flags.
                ccle.CanAddSelectedContact = person.Contact.PersonalInfos.ContactsListsGuids.Contains(ccle.ContactsList.Guid);
            }
            person.Contact.PersonalInfos.ContactsListsGuids.Clear();
            CContactExt result= await CTwsManager.PeopleManager.SetPersonInListAsync(MyContactsList, person);
            refreshPersonInMyPeople(result);
            return result;
        }

        /// <summary> Adds a contacts list ext in my contacts list. </summary>
        /// <param name="contactsListExt">  The contacts list ext. </param>
        /// <param name="updateContact">    True to update contact. </param>
        internal async Task AddContactsListExtInMyContactsList(CContactsListExt contactsListExt, bool updateContact = false)
        {
            if (contactsListExt != null)
            {
                // A Position of 0 means no position was set, so the list goes after the standard
                // lists. With 3 standard lists it gets Position 4, which places it last when
                // MyContactsList sorts by Position.
                if (contactsListExt.ContactsList.Position == 0) contactsListExt.ContactsList.Position = MyContactsList.Where(l => l.ContactsList.Type == ETypeList.standard).Count() + 1;
                // Any existing entry with the same Guid is dropped from _myContactsList before the
                // add, so re-adding a list replaces it instead of duplicating it. ToList() takes a
                // snapshot of the matches before removing.
                foreach (CContactsListExt item in MyContactsList.Where(l => l.Guid == contactsListExt.Guid).ToList()) _myContactsList.Remove(item);
                _myContactsList.Add(contactsListExt);

                if (updateContact)
                {
                    addPeopleInMyPeople(await CTwsManager.PeopleManager.GetPeopleAsync(true));
                }
            }
        }

        /// <summary> Deletes a contacts list from my contacts list.</summary>
        /// <param name="guidList"> The guid list. </param>
        internal async Task DeleteContactsList(string guidList, bool updatePublicsLists = false)
        {
            ObservableCollection<CContactExt> peopleToRefresh;
            ObservableCollection<CContactExt> peopleFromServer;

            // Local collections change only when the server confirms the delete, so a failed
            // delete leaves the screen as it was.
            if ((await CTwsManager.PeopleManager.DeleteListAsync(guidList)).Ok)
            {
                ListsManager.RemoveListFromTwsViewLists(guidList);
                _myContactsList.Remove(_myContactsList.FirstOrDefault(l => l.ContactsList.Guid == guidList));
                PublicLists.ClearAndAddRange(CTwsManager.PeopleManager.GetAllPublicLists());

                peopleFromServer = await CTwsManager.PeopleManager.GetPeopleAsync(true);

                // People no longer returned by the server are the ones to drop. DeleteContactExt
                // checks each with the server again before removing it.
                peopleToRefresh = MyPeople.Where(c => peopleFromServer.FirstOrDefault(u => u.Contact.PersonGuid == c.Contact.PersonGuid) == null).ToObservableCollection(); //People to remove because not in server
                removePeopleFromMyPeople(peopleToRefresh);
            }
        }

        /// <summary> Updates the my contacts list described by action and boolean. </summary>
        /// <param name="contactsList"> The contacts list. </param>
        /// <param name="update">       True to update. </param>
        /// <param name="action">       True to action. </param>
        internal async Task UpdateMyContactsList(CContactsList contactsList, bool update, EContactsListAction action)
        {
            // ContinueWith with an async lambda gives a nested task; Unwrap makes the await last
            // until the whole body has run and brings its exceptions back here. The body may run
            // off the UI thread while it changes bound collections.
            await CTwsManager.PeopleManager.SaveListAsync(contactsList).ContinueWith(async u =>
            {
                if (action == EContactsListAction.turnOffPublic)
                {
                    ListsManager.RemovePublicListFromTwsViewLists(contactsList.PublicIdentifier);
                    PublicLists.ClearAndAddRange(CTwsManager.PeopleManager.GetAllPublicLists());
                    ListsManager.RefreshContactsLists();
                    CMessengerManager.CONTACTSLISTS_LOADED.Send();
                }
                if (update && u.Result != null)
                {
                    CContactsListExt oldList = MyContactsList.FirstOrDefault(l => l.Guid == u.Result.Guid);
                    if (oldList != null)
                    {
                        int oldListIndex = MyContactsList.IndexOf(oldList);
                        // This removal and the Insert below act on a sorted copy returned by the
                        // getter, so the stored list is not reordered here. The in-place change to
                        // oldList's ContactsList and IsPublic is what reaches the stored list.
                        MyContactsList.Remove(oldList);
                        oldList.ContactsList = contactsList;
                        // A list is public when its public identifier equals its own Guid.
                        oldList.IsPublic = contactsList.PublicIdentifier == contactsList.Guid;
                        MyContactsList.Insert(oldListIndex, oldList);
                    }
                    else
                    {
                        CContactsListExt newList = new CContactsListExt(u.Result, ViewModelLocator.Instance.Main.MyUser);
                        await AddContactsListExtInMyContactsList(newList, update);
                    }
                }
                // The action is broadcast whether or not the save returned a result.
                CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction { Update = update, ActionName = action, ObjectGuid = contactsList.Guid });
            }).Unwrap();
        }

        internal async Task UpdateContact(CContact contact, bool isUpdate = true)
        {
            if (contact!=null)
            {
                CContactExt existPerson= MyPeople.FirstOrDefault(u => u.Contact.PersonGuid == contact.PersonGuid);
                if (existPerson != null)
                {
                    existPerson.Contact = contact;
                    existPerson.CurrentPicture = ZenvoTec.Tools.CTools.BuildUri(ViewModelLocator.CurrentUser.TWS_URI,contact.Picture);
                }
                else
                {
                    existPerson = new CContactExt(contact, ViewModelLocator.CurrentUser);
                }
                AddOrUpdatePersonInMyPeople(existPerson);
                if (isUpdate)
                {
                    int index = ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt.IndexOf(ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt.FirstOrDefault(c => (c.Contact.PersonGuid == existPerson.Contact.PersonGuid)));
                    if (index > -1)
                    {
                        ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt[index] = (CContactExt)existPerson;
                    }
                    index = ViewModelLocator.Instance.Main.MainContact.Display.IndexOf(ViewModelLocator.Instance.Main.MainContact.Display.Where(c => c is CContactExt).FirstOrDefault(c => ((CContactExt)c).Contact.PersonGuid == existPerson.Contact.PersonGuid));
                    if (index > -1)
                    {
                        ViewModelLocator.Instance.Main.MainContact.Display[index] = (ITwsDisplay)existPerson;
                    }
                    // When the selected list is a contacts list, it is saved and refreshed so its
                    // view shows the updated contact.
                    if (ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList is CContactsListExt temp) await ViewModelLocator.Instance.ContactsManager.UpdateMyContactsList(temp.ContactsList, true, EContactsListAction.refresh);
                }
            }
        }
        #endregion

        public double SearchWith
        {
            get { return _searchWidth; }
            set { _searchWidth =value; RaisePropertyChanged("SearchWith"); }
        }

        private double _searchWidth;
    }
}
