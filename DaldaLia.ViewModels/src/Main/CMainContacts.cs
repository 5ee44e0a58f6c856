/*
 * Builds and maintains the flat, UI-bound contacts view. That view is one ordered sequence of
 * rows: contact-list headers, each followed by its contacts or by a placeholder, then an optional
 * search-results section. Messages subscribed in the constructor mostly lead to refresh. Refresh
 * hands onRefresh to the dispatcher helper, and onRefresh clears Display and rebuilds it under a
 * static lock. Folding a list and reordering a list edit Display in place at index positions, one
 * at a time under a static semaphore. After a rebuild, fold or list-type save, changeDisplayMode
 * walks the rows top-down to give each contact the display mode of the header above it. The
 * derived collections (DisplayDistinctContacts, AllMyLists) are recomputed on every read.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Contacts;
using TWS_Logger;
using BrideNor;

namespace DaldaLia.ViewModels.Main
{
    public class CMainContacts : ViewModelBase
    {
        /// <summary>
        /// Static with a count of 1, so onFoldContactsListsAsync and orderListAsync, in every
        /// instance, run their index-based edits of Display one at a time; onRefresh does not take
        /// it and uses _locker instead.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlimBlockFolding = new SemaphoreSlim(1,1);
        /// <summary>
        /// Static lock around onRefresh, so full rebuilds are serialized across all instances of
        /// this view model.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Set by onSearchResults; while non-null, onRefresh tags contacts with its search value
        /// and appends the search section after the lists.
        /// </summary>
        public CSearchResultExt SearchResults
        {
            get => _searchResults;

            set
            {
                _searchResults = value;
                RaisePropertyChanged(nameof(SearchResults));
            }
        }

        /// <summary>
        /// Created once and never replaced: onRefresh clears and refills it, so the instance passed
        /// to PeopleManager.SubscribeForEvents in the constructor remains the one shown.
        /// </summary>
        public ObservableCollection<ITwsDisplay> Display
        {
            get
            {
                if (_display == null)
                {
                    _display = new ObservableCollection<ITwsDisplay>();
                }
                return _display;
            }
        }

        /// <summary>
        /// Rebuilt on each read, so the result reflects Display at that moment and later changes to
        /// Display do not flow into it. A contact belonging to lists A and B appears twice in
        /// Display but once here. Rows whose contact is a group are left out.
        /// </summary>
        public ObservableCollection<CContactExt> DisplayDistinctContacts
        {
            get
            {
                List<CContactExt> contactsExt = new List<CContactExt>();

                //--- Add only distinct ITwsDisplay Contacts
                foreach (ITwsDisplay contact in Display.Where(u => u is CContactExt cExt && !cExt.Contact.IsGroup))
                {
                    // Only the first row with a given Guid is kept; later duplicates, including
                    // clones added by onRefresh, are skipped.
                    if ( !contactsExt.Any( u => u.Guid == contact.Guid ) )
                    {
                        contactsExt.Add(contact as CContactExt);
                    }
                }

                // Sorted with _sortForMobile, which starts as OneName then OrganizationName and is
                // replaced by CONTACTS_SORT_DISPLAY messages.
                return contactsExt.OrderBy(c => c, new ViewModels.Contacts.CompareContactExt(this._sortForMobile)).ToObservableCollection();
            }
        }

        /// <summary>
        /// Filled once, asynchronously, by initContactsListsAsync, so it may still be empty right
        /// after construction.
        /// </summary>
        public ObservableCollection<CContactsListExt> AllLists { get; } = new ObservableCollection<CContactsListExt>();

        /// <summary>
        /// Keeps lists whose PublicIdentifier is null or differs from their own Guid. Recomputed on
        /// each read.
        /// </summary>
        public ObservableCollection<CContactsListExt> AllMyLists =>
            AllLists.Where( u => u.ContactsList.PublicIdentifier == null || u.ContactsList.PublicIdentifier != u.Guid).ToObservableCollection();

        public RelayCommand<CContactExt> CommandSelectedContactForDisplayLists
        {
            get
            {
                if ( _commandSelectedContactForDisplayLists == null )
                {
                    _commandSelectedContactForDisplayLists = new RelayCommand<CContactExt>(onSelectedContactForDisplayLists);
                }
                return _commandSelectedContactForDisplayLists;
            }
        }

        /// <summary>
        /// Marks in AllLists exactly the lists whose Guid appears in the contact's
        /// ContactsListsGuids. Guids with no matching list in AllLists are ignored.
        /// </summary>
        private void onSelectedContactForDisplayLists(CContactExt contactExt)
        {
            // Clear IsSelected for all LIsts
            AllLists.ForEach( u => u.IsSelected = false );
            foreach( string guid in contactExt.Contact.PersonalInfos.ContactsListsGuids )
            {
                CContactsListExt list = AllLists.FirstOrDefault( u => u.Guid == guid );
                if ( list != null)
                {
                    list.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Created with the ContactsMainWindows owner; the constructor uses the same owner's name
        /// as the token for SEARCH_RESULTS, so results for this search reach onSearchResults.
        /// </summary>
        public CSearch Search
        {
            get
            {
                if (_search == null)
                {
                    _search = new CSearch(ESearchOwner.ContactsMainWindows);
                }
                return _search;
            }
        }

        /// <summary>
        /// Receives the header row the user acted on and toggles that list's rows in place, without
        /// a full rebuild.
        /// </summary>
        public RelayCommand<ITwsDisplay> CommandFold => _commandFold ?? ( _commandFold = new RelayCommand<ITwsDisplay>(onFoldContactsLists ));

        /// <summary>
        /// Starts true and is cleared in onRefresh's finally block; GetMyPeople raises it again
        /// while the server refresh runs.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;

            set
            {
                _isLoading = value;
                RaisePropertyChanged( nameof( IsLoading ) );
            }
        }
        private bool _isLoading = true;

        public RelayCommand<ELoadingAction> CommandLoadContacts
        {
            get
            {
                if (_commandLoadContacts == null)
                {
                    _commandLoadContacts = new RelayCommand<ELoadingAction>(onLoadContacts);
                }
                return _commandLoadContacts;
            }
        }

        /// <summary>
        /// Sort keys for DisplayDistinctContacts only; the per-list ordering in Display uses each
        /// list's own SortContact.
        /// </summary>
        private List<ESortContact> _sortForMobile = new List<ESortContact> { ESortContact.OneName, ESortContact.OrganizationName };

        /// <summary>
        /// When ViewModelLocator.IsSmartAttendant is true, nothing is subscribed or loaded and
        /// Display stays empty. Otherwise all handlers are registered before GetMyPeople starts
        /// loading.
        /// </summary>
        public CMainContacts()
        {
            if ( !ViewModelLocator.IsSmartAttendant )
            {
                CMessengerManager.CONTACTS_UPDATE.Receive(this, onUpdateContacts);
                CMessengerManager.SEARCH_RESULTS.Receive(this, ESearchOwner.ContactsMainWindows.ToString(), onSearchResults);
                // Both preference keys go to the same handler, which rebuilds the whole view.
                CMessengerManager.PREFERENCECHANGED.Receive(this, "IsLastNameFirst", onPreferenceChanged);
                CMessengerManager.PREFERENCECHANGED.Receive(this, "GlobalContactDisplays", onPreferenceChanged);
                CMessengerManager.CONTACTSLISTS_ACTION.Receive(this, onContactsListsAction);
                CMessengerManager.GENERICEVENT_CALL.Receive(this, onReceiveCall);
                CMessengerManager.SET_TOP_USER_RULE.Receive(this, onSetTopUserRule);
                CMessengerManager.CONTACTS_SORT_DISPLAY.Receive(this, onContactSortDisplay);
                CTwsManager.PeopleManager.SubscribeForEvents( Display );
                Search.Init();
                GetMyPeople();
                initContactsLists();
            }
        }

        /// <summary>
        /// Only the flat distinct view is resorted; Display and its per-list order are left as they
        /// are.
        /// </summary>
        private void onContactSortDisplay(NotificationMessage<List<ESortContact>> obj)
        {
            this._sortForMobile = obj.Content;
            RaisePropertyChanged(nameof(this.DisplayDistinctContacts));
        }

        /// <summary>
        /// Fire-and-forget through TaskMonitor; the constructor does not wait for the lists.
        /// </summary>
        private void initContactsLists()
        {
            TaskMonitor.Create( async () => await initContactsListsAsync() );
        }

        private async Task initContactsListsAsync()
        {
            // Appends to AllLists rather than replacing it, passing the current connection state
            // to the manager.
            AllLists.AddRange( await CTwsManager.PeopleManager.GetAllMyListsAsync( ViewModelLocator.IsConnected ) );
        }

        private void onSetTopUserRule(NotificationMessage<string> obj)
        {
            TaskMonitor.Create(async () => await onSetTopUserRuleAsync(obj));
        }

        /// <summary>
        /// Asks the rules service for the shared rule name, using the current user's token Guid and
        /// the contact Guid carried by the message. Only the first row in Display with that Guid
        /// receives the result in RulesInformation.
        /// </summary>
        private async Task onSetTopUserRuleAsync(NotificationMessage<string> obj)
        {
            CResult<string> r = await CWebServicesManager.Instance.Rules.TWS_GetTopUserRuleSharedNameAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, obj.Content);

            var contactExt = Display.FirstOrDefault(u => u is CContactExt cExt && cExt.Guid == obj.Content ) as CContactExt;
            if ( contactExt != null )
            {
                contactExt.RulesInformation = r.Result;
            }
        }

        /// <summary>
        /// Passes the same call array to every contact row in Display, so that each row can update
        /// its call actions.
        /// </summary>
        private void onReceiveCall(NotificationMessage<CGenericCCo[]> notification)
        {
            foreach (CContactExt contactExt in Display.Where(u => u is CContactExt))
            {
                if (contactExt is CContactExt contact)
                {
                    contact.DisplayCallActions(notification.Content);
                }
            }
        }

        /// <summary>
        /// The Update flag forces a full rebuild. Otherwise the action decides. TypeListSave only
        /// reapplies display modes. Favorite, affectation and display saves rebuild.
        /// ContactsListSave and ListUnaffectationSave reorder the affected lists in place. Any
        /// other action rebuilds. Every path ends by re-raising DisplayDistinctContacts.
        /// </summary>
        private void onContactsListsAction(NotificationMessage<CContactsListAction> obj)
        {
            if ( obj.Content.Update )
            {
                refresh();
            }
            else
            {
                switch (obj.Content.ActionName)
                {
                    case EContactsListAction.TypeListSave:
                        changeDisplayMode();
                        break;

                    case EContactsListAction.ContactFavoriteSave:
                    case EContactsListAction.ListAffectationSave:
                    case EContactsListAction.DisplayContactSave:
                        refresh();
                        break;

                    case EContactsListAction.ContactsListSave:
                    case EContactsListAction.ListUnaffectationSave:
                        // ObjectGuid is first matched against contact Guids. When no contact row
                        // has it, it is treated as a list Guid and only that list is reordered.
                        CContactExt contact = Display.FirstOrDefault(u => u is CContactExt && (u as CContactExt).Contact.Guid == obj.Content.ObjectGuid) as CContactExt;
                        if (contact == null)
                        {
                            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                            {
                                orderList(obj.Content.ObjectGuid);
                            });
                            break;
                        }
                        if (contact != null)
                        {
                            // For a contact that is shown, every list it belongs to is reordered.
                            // Each orderList call queues its own task, and those tasks wait on the
                            // shared semaphore, so they run one after another.
                            foreach (string guidList in contact.Contact.PersonalInfos.ContactsListsGuids)
                            {
                                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                                {
                                    orderList(guidList);
                                });
                            }
                        }
                        break;

                    default:
                        refresh();
                        break;
                }
            }

            // Runs after whichever branch was taken, so views of the distinct list re-read it even
            // when only the order of rows changed.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                RaisePropertyChanged(nameof(this.DisplayDistinctContacts));
            });
        }
            
        private void onLoadContacts(ELoadingAction loadingAction)
        {
        }

        /// <summary>
        /// Runs on the thread pool, and its result is not awaited, so errors are only logged by the
        /// catch below. It first rebuilds from what PeopleManager holds now. It then refreshes
        /// lists, then people, from the manager and rebuilds again.
        /// </summary>
        internal void GetMyPeople()
        {
            Task.Factory.StartNew(
                async () =>
                {
                    try
                    {
                        refresh();

                        await Task.Delay(500);

                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            // Raised on the UI thread after the first rebuild has been queued;
                            // onRefresh's finally block clears it again once the second rebuild
                            // completes.
                            IsLoading = true;
                        });

                        // Lists are refreshed before people; the second refresh call then rebuilds
                        // Display from both.
                        await CTwsManager.PeopleManager.RefreshListsAsync();

                        await CTwsManager.PeopleManager.RefreshPeopleAsync();

                        refresh();

                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }
            );
        }

        /// <summary>
        /// Any contacts update rebuilds the whole view; the message content is not used.
        /// </summary>
        private void onUpdateContacts(string obj)
        {
            refresh();
        }

        private void onPreferenceChanged(NotificationMessage<CMiniParameter> obj)
        {
            refresh();
        }

        /// <summary>
        /// The results are stored before refresh is queued, so onRefresh sees them. A message with
        /// null content removes the search section on the next rebuild.
        /// </summary>
        private void onSearchResults(NotificationMessage<CSearchResultExt> obj)
        {
            SearchResults = obj.Content;
            refresh();
        }


        /// <summary>
        /// Fire-and-forget; concurrent fold requests are ordered by the semaphore inside the async
        /// method.
        /// </summary>
        private void onFoldContactsLists( ITwsDisplay itwsDisplay )
        {
            TaskMonitor.Create(async () => await onFoldContactsListsAsync(itwsDisplay));
        }

        /// <summary>
        /// Toggles one list's rows in place. It reads the header's IsFold before saving the list,
        /// and that value chooses the branch: when true, the contact rows after the header are
        /// removed; otherwise the list's members are inserted back below it. Ends with
        /// changeDisplayMode so that inserted rows get the header's display mode.
        /// </summary>
        private async Task onFoldContactsListsAsync(ITwsDisplay itwsDisplay)
        {
            try
            {
                await _semaphoreSlimBlockFolding.WaitAsync();
                CContactsListExt groupExt = Display.FirstOrDefault(u => u.Guid == itwsDisplay.Guid) as CContactsListExt;
                if (groupExt != null)
                {
                    // First row after the header; rows are removed from, or inserted at, this
                    // position.
                    int index = this.Display.IndexOf(groupExt) + 1;
                    bool initialIsFold = groupExt.IsFold;
                    string contactsListGuid = groupExt.ContactsList.Guid;
                    await CTwsManager.PeopleManager.SaveListAsync( groupExt.ContactsList );

                    // Si le groupe était ouvert (phase de fermeture)
                    if ( initialIsFold )
                    {
                        // On supprime tous les contacts 
                        for ( int i = this.Display.Count, j = index; j < i; j++)
                        {
                            // The same index is removed repeatedly because each RemoveAt shifts
                            // the next row into it; the loop stops at the next list or search
                            // header, or after as many passes as rows followed the header at
                            // the start.
                            if ( this.Display[index] is CContactsListExt || this.Display[index] is CContactsSearchList)
                            {
                                break;
                            }
                            this.Display.RemoveAt(index);
                        }
                    }
                    else
                    {
                        // Sinon, on re-ajoute les contacts du groupe
                        ObservableCollection<CContactExt> people = CTwsManager.PeopleManager.GetPeopleByMyList(contactsListGuid);

                        // Looked up by the clicked row's Guid and used only for its SortContact
                        // order.
                        CContactsListExt contactsList = CTwsManager.PeopleManager.GetListByGuid(itwsDisplay.Guid);

                        // The current user is left out unless DisplayItsOwnContact is set. Rows
                        // are inserted in reverse sort order at the same index, so each insert
                        // pushes the previous ones down. Example: sorted A, B, C are inserted as
                        // C, then B, then A, leaving A, B, C under the header.
                        foreach (CContactExt contactExt in people.Where(u => u.Guid != ViewModelLocator.CurrentUser.User.Guid || ViewModelLocator.Parameters.DisplayItsOwnContact.TypedValue).OrderBy(c => c, new ViewModels.Contacts.CompareContactExt(contactsList.ContactsList.SortContact) ).ToObservableCollection().Reverse())
                        {
                            _display.Insert(index, contactExt );
                        }
                    }
                }
                // Runs whether or not the header was found, so display modes are reapplied after
                // every fold request.
                changeDisplayMode();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Released in finally, so a failed save or lookup does not block later fold and
                // reorder tasks.
                _semaphoreSlimBlockFolding.Release();
            }
        }

        /// <summary>
        /// Every full rebuild goes through the dispatcher helper's CheckBeginInvokeOnUi, the same
        /// path used for the other message-driven updates in this class.
        /// </summary>
        private void refresh()
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(onRefresh);
        }

        /// <summary>
        /// Full rebuild. Visible lists are walked in Position order. A list that is not IsInCaller,
        /// or whose type is Directory, is skipped. Each remaining list adds its header. A favorite
        /// directory adds its directory members. An unfolded list adds its matching, sorted members
        /// or an empty placeholder. A folded list adds only its header. During a search, a header
        /// is removed when none of its members match. The search section comes last.
        /// </summary>
        private void onRefresh()
        {
            lock (_locker)
            {
                try
                {
                    IsLoading = true;

                    Display.Clear();

                    ObservableCollection<CContactExt> contacts = CTwsManager.PeopleManager.GetMyPeople();
                    // Each contact's IsFold is reset to true on every rebuild.
                    contacts.ForEach(u => u.IsFold = true);

                    CLogger.Info($"Contacts chargés: {contacts.Count()}");

                    ObservableCollection<CContactsListExt> groups = CTwsManager.PeopleManager.GetMyVisibleLists();

                    // Lists whose Guid is among the favorite directories are flagged IsDirectory;
                    // those lists then show directory members instead of personal members.
                    groups.Where(ContactList => ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories.Select(Directory => Directory.Guid).Contains(ContactList.ContactsList.Guid)).ForEach(ContactListExt => ContactListExt.IsDirectory = true);

                    string valueToSearch = null;

                    if (SearchResults != null)
                    {
                        valueToSearch = SearchResults.SearchResult.SearchValue;
                        // The same search value is pushed to every contact so that their Search
                        // calls below and the result rows match against it.
                        contacts.ForEach(u => u.SearchValue = valueToSearch);
                    }

                    foreach (CContactsListExt group in groups.OrderBy(u => u.ContactsList.Position))
                    {
                        if (group.ContactsList.IsInCaller == false)
                        {
                            continue;
                        }

                        if (group.ContactsList.Type == ETypeList.Directory)
                        {
                            continue;
                        }

                        Display.Add(group);

                        if (group.IsDirectory)
                        {
                            // Directory members are chosen through MergedInfos.DirectoriesGuids
                            // compared with the header's Guid. They are neither filtered by the
                            // search value nor sorted here.
                            Display.AddRange( contacts.Where( Contact => Contact.Contact.MergedInfos.DirectoriesGuids.Contains(group.Guid)));
                            continue;
                        }

                        if (group.ContactsList.IsFold == false)
                        {
                            IEnumerable<CContactExt> contactsForGroup = contacts.Where(u => u.Contact.PersonalInfos != null && u.Contact.PersonalInfos.ContactsListsGuids.Contains(group.ContactsList.Guid));

                            // The empty placeholder is shown only when no search is active. With a
                            // search and no members, the else branch runs with nothing to add, and
                            // the header is removed below.
                            if (contactsForGroup.Count() == 0 && string.IsNullOrWhiteSpace(valueToSearch))
                            {
                                Display.Add(new CContactsListEmpty());
                            }
                            else
                            {
                                ObservableCollection<CContactExt> contactsDisplay = new ObservableCollection<CContactExt>();
                                foreach (ITwsDisplay twsDisplay in contactsForGroup)
                                {
                                    if ( !(twsDisplay is CContactExt contact) )
                                    {
                                        continue;
                                    }

                                    if ((twsDisplay as CContactExt).Search(valueToSearch))
                                    {
                                        // A contact already shown under an earlier list is added
                                        // as a clone, so the same object is not placed in Display
                                        // twice.
                                        if ( Display.Contains(contact) )
                                        {
                                            contactsDisplay.Add(contact.Clone() as CContactExt) ;
                                        }
                                        else
                                        {
                                            contactsDisplay.Add( contact );
                                        }
                                    }
                                }

                                if ( contactsDisplay.Count > 0)
                                {
                                    // The own-user filter and the list's SortContact order apply
                                    // after the search filter.
                                    contactsDisplay = contactsDisplay.Where(u => u.Guid != ViewModelLocator.CurrentUser.User.Guid || ViewModelLocator.Parameters.DisplayItsOwnContact.TypedValue).OrderBy(c => c, new ViewModels.Contacts.CompareContactExt(group.ContactsList.SortContact)).ToObservableCollection();
                                    Display.AddRange(contactsDisplay, true);
                                }
                                else
                                {
                                    // Nothing was added after this header in this branch, so the
                                    // last row is this list's header.
                                    Display.Remove(Display.Last(), true); // Remove ContactsListDisplay
                                }
                            }
                        }
                        else
                        {
                            // A folded list keeps its header during a search only if at least one
                            // member matches; with no search, every folded header stays.
                            if ( !string.IsNullOrWhiteSpace(valueToSearch) )
                            {
                                if (contacts.Any(u => u.Contact.PersonalInfos != null && u.Contact.PersonalInfos.ContactsListsGuids.Contains(group.ContactsList.Guid) && u.Search(valueToSearch)) == false)
                                {
                                    Display.Remove(Display.Last());
                                }
                            }
                        }
                    }

                    // The search section is a CContactsSearchList header followed by one of three
                    // things. It is a CContactsSearchManyResults row carrying Count when Results
                    // is null but Count > 0. Otherwise it is each result whose PersonGuid is not
                    // already shown above. An empty row is added when Count is 0 or nothing was
                    // added. Example: 3 results all already listed give no rows, so
                    // CContactsSearchEmpty is shown.
                    if (SearchResults != null)
                    {
                        Display.Add(new CContactsSearchList());
                        List<ITwsDisplay> displaysResults = new List<ITwsDisplay>();
                        if (SearchResults.SearchResult.Results == null && SearchResults.SearchResult.Count > 0)
                        {
                            displaysResults.Add(new CContactsSearchManyResults
                            {
                                Count = SearchResults.SearchResult.Count
                            });
                        }
                        else
                        {
                            foreach (CContactExt result in SearchResults.ResultContacts)
                            {
                                if (Display.Any(u => u is CContactExt && (u as CContactExt).Contact.PersonGuid == result.Contact.PersonGuid) == false)
                                {
                                    result.SearchValue = valueToSearch;
                                    displaysResults.Add(result);
                                }
                            }
                        }
                        if (SearchResults.SearchResult.Count == 0 || displaysResults.Count == 0)
                        {
                            displaysResults.Add(new CContactsSearchEmpty());
                        }
                        Display.AddRange(displaysResults);
                    }

                    CLogger.Info($"Display count: {Display.Count}");
                    // Applies each header's display mode to the rows just added.
                    changeDisplayMode();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    // Cleared even when the rebuild throws, so the loading indicator does not stay
                    // on.
                    IsLoading = false;
                }
            }
        }

        /// <summary>
        /// Fire-and-forget; the async method waits on the shared semaphore before touching Display.
        /// </summary>
        private void orderList(string GuidContactsList)
        {
            TaskMonitor.Create(async () => await orderListAsync(GuidContactsList));
        }

        /// <summary>
        /// Re-sorts one list's rows in place without rebuilding. It collects the contiguous contact
        /// rows after the header, stopping at the first row that is not a contact, and sorts them
        /// by the list's SortContact. It then moves each row to header index plus its rank.
        /// Example: header at 4 with B, A, C at 5 to 7: A moves from 6 to 5, and B and C are then
        /// already in place.
        /// </summary>
        private async Task orderListAsync(string GuidContactsList)
        {
            try
            {
                await _semaphoreSlimBlockFolding.WaitAsync();

                CContactsListExt group = Display.FirstOrDefault(u => u is CContactsListExt && ((CContactsListExt)u).ContactsList.Guid == GuidContactsList) as CContactsListExt;
                if (group != null)
                {
                    ObservableCollection<CContactExt> contacts = new ObservableCollection<CContactExt>();
                    int index = this.Display.IndexOf(group) + 1;

                    int nbUsers = Display.Count;
                    for (int i = index; i < nbUsers; i++)
                    {
                        if (!(Display[i] is CContactExt user))
                        {
                            break;
                        }
                        contacts.Add(user);
                    }

                    // Sort keys come from the manager's copy of the list, not from the header row
                    // in Display.
                    List<ESortContact> listSort = CTwsManager.PeopleManager.GetListByGuid(GuidContactsList).ContactsList.SortContact;
                    int p = 0;

                    foreach (CContactExt user in contacts.OrderBy(c => c, new ViewModels.Contacts.CompareContactExt(listSort)).ToArray())
                    {
                        int currentIndex = this.Display.IndexOf(user);
                        int newIndex = index + p++;
                        if (currentIndex != newIndex)
                        {
                            this.Display.Move(currentIndex, newIndex);
                        }
                    }
                }
            }
            finally
            {
                _semaphoreSlimBlockFolding.Release();
            }
        }

        /// <summary>
        /// Walks Display top-down, carrying the current mode. A list header sets the mode: its
        /// list's DisplayContact when the global setting is Automatic, otherwise the global value.
        /// The search header uses LastName under Automatic, otherwise the global value. Each
        /// contact row takes the mode in force. Contacts before any header get LastName.
        /// Placeholder rows are left unchanged.
        /// </summary>
        private void changeDisplayMode()
        {
            EDisplayContact displayMode = EDisplayContact.LastName;

            foreach (ITwsDisplay twsDisplay in Display)
            {
                if ( twsDisplay is CContactsListExt contactsListExt )
                {
                    if (ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue == EDisplayContact.Automatic)
                    {
                        try
                        {
                            // Re-reads the list from the manager to get its current
                            // DisplayContact; if the lookup throws, the error is logged and the
                            // header row's own instance is used.
                            contactsListExt = CTwsManager.PeopleManager.GetListByGuid(contactsListExt.Guid);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                        }

                        displayMode = contactsListExt.ContactsList.DisplayContact;
                    }
                    else
                    {
                        displayMode = ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue;
                    }
                }
                else if ( twsDisplay is CContactsSearchList )
                {
                    displayMode = (ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue == EDisplayContact.Automatic) ? EDisplayContact.LastName : ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue;
                }
                else
                {
                    if ( twsDisplay is CContactExt contactExt )
                    {
                        contactExt.DisplayMode = displayMode;
                    }
                }
            }

            // Raised after every mode pass, because DisplayDistinctContacts is built from these
            // same row objects.
            RaisePropertyChanged(nameof(DisplayDistinctContacts));
        }

        private CSearchResultExt _searchResults;
        private ObservableCollection<ITwsDisplay> _display;

        private RelayCommand<ITwsDisplay> _commandFold;
        private RelayCommand<ELoadingAction> _commandLoadContacts;
        private CSearch _search;
        private RelayCommand<CContactExt> _commandSelectedContactForDisplayLists;

        #region TEMPORARY

        private int _countContacts = 0;
        public int CountContacts 
        {
            get => _countContacts;
            set
            {
                _countContacts = value;
                RaisePropertyChanged(nameof(CountContacts));
            }
        }
        private long _memory = 0;
        public long Memory
        {
            get => _memory;
            set
            {
                _memory = value;
                RaisePropertyChanged(nameof(Memory));
            }
        }

        #endregion
    }
}
