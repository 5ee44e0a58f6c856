/*
 * Keeps the ordered set of contact-list tabs that the view shows. The tabs are the contact
 * manager's lists marked IsInCaller, plus a relations-calls list that is added only while it has
 * entries. Messenger messages and two display parameters drive it: loading and list actions
 * rebuild or re-sort the tabs; call notifications add, select or remove the relations-calls tab; a
 * selection message marks one tab as selected in both tab sets and stores it in the TabsView
 * parameter. The backing field _myTabs holds the tabs, MyTabs builds it on first read, and every
 * change passes through refreshMyTabs to notify listeners. The two public methods parse TabsView
 * back into a preferred tab and a per-list sort order.
 */
namespace DaldaLia.ViewModels.Contacts
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using TWS_Localizing;
    using TWS_Logger;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using RaldaNo;
    using ZenvoTec;
    using ZenvoTec.Enums;
    using ZenvoTec.Extensions;
    using ZenvoTec.Interfaces;
    using ZenvoTec.Messenger;

    public class CTabsManager : ViewModelBase
    {
        #region members

        /// <summary>
        /// Backing list of tabs, null until the first build; adding, removing and re-sorting work
        /// on this field, not on the ordered result of MyTabs.
        /// </summary>
        private ObservableCollection<CContactsListExt> _myTabs;
        /// <summary>
        /// Holds the list that was selected just before the relations-calls tab was shown.
        /// deleteTab uses it to restore that selection, then clears it.
        /// </summary>
        private ITwsDisplay _lastTabSelected;
        /// <summary>
        /// Set only by the contacts-lists-loaded message, so an empty tab set before loading does
        /// not open the list display in refreshMyTabs.
        /// </summary>
        private bool _contactsListLoaded;

        #endregion

        #region properties

        public ObservableCollection<CContactsListExt> MyTabs
        {
            get
            {
                // The first read builds the tabs, so any caller of MyTabs can set off
                // onBuildMyTabs.
                if(_myTabs == null)
                {
                    onBuildMyTabs();
                }

                // Orders by ContactsList.Position on every read. Because onBuildMyTabs gives the
                // TwoConnect list a Position of -1000, that list comes ahead of any list with a
                // higher Position.
                return _myTabs.OrderBy(u => u.ContactsList.Position).ToObservableCollection();
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Only registers handlers; no tab is built until MyTabs is read or a message arrives.
        /// </summary>
        public CTabsManager()
        {
            initMessenger();
            initEvent();
        }

        #endregion

        #region methods

        private void initEvent()
        {
            ViewModelLocator.Parameters.IsDisplayRCOnAnswerCall.PropertyChanged += rcParameter_PropertyChanged;
            ViewModelLocator.Parameters.IsDisplayRCOnOutgoingCall.PropertyChanged += rcParameter_PropertyChanged;
        }

        /// <summary>
        /// Reacts when either display parameter for the relations-calls tab changes, but only while
        /// a conversation in the matching direction exists. Example: turning
        /// IsDisplayRCOnAnswerCall off during an incoming call removes the tab; turning it back on
        /// shows the tab again, selected when IsActivateRCOnAnswerCall is true.
        /// </summary>
        private void rcParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Senders of any other type are ignored.
            var miniBool = sender as CMiniParameterExt<bool>;

            if(miniBool != null)
            {
                if(!miniBool.TypedValue)
                {
                    if(miniBool.MiniParameter.Name == "IsDisplayRCOnAnswerCall" && ViewModelLocator.Instance.Main.Communications.ConversationEstablished != null && ViewModelLocator.Instance.Main.Communications.ConversationEstablished.IsIncoming)
                    {
                        deleteTab(ViewModelLocator.Instance.ContactsManager.ListsManager.RelationsCallsList.ContactsList.Guid);
                    }

                    if(miniBool.MiniParameter.Name == "IsDisplayRCOnOutgoingCall" && ViewModelLocator.Instance.Main.Communications.ConversationEstablished != null && !ViewModelLocator.Instance.Main.Communications.ConversationEstablished.IsIncoming)
                    {
                        deleteTab(ViewModelLocator.Instance.ContactsManager.ListsManager.RelationsCallsList.ContactsList.Guid);
                    }
                }
                else
                {
                    if(miniBool.MiniParameter.Name == "IsDisplayRCOnAnswerCall" && ViewModelLocator.Instance.Main.Communications.ConversationEstablished != null && ViewModelLocator.Instance.Main.Communications.ConversationEstablished.IsIncoming)
                    {
                        // The current relations-calls count is passed in, so a count of zero
                        // removes the tab rather than showing it.
                        displayRelationsCallsTab(ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls.Count, ViewModelLocator.Parameters.IsActivateRCOnAnswerCall.TypedValue);
                    }

                    if(miniBool.MiniParameter.Name == "IsDisplayRCOnOutgoingCall" && ViewModelLocator.Instance.Main.Communications.ConversationEstablished != null && !ViewModelLocator.Instance.Main.Communications.ConversationEstablished.IsIncoming)
                    {
                        displayRelationsCallsTab(ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls.Count, ViewModelLocator.Parameters.IsActivateRCOnOutgoingCall.TypedValue);
                    }
                }
            }
        }

        private void initMessenger()
        {
            // Loading, list actions and list selection all change which tabs exist or which one is
            // selected.
            CMessengerManager.CONTACTSLISTS_LOADED.Receive(this, onContactsListLoaded);
            CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Receive(this, onSelectedTab);
            CMessengerManager.CONTACTSLISTS_ACTION.Receive(this, onContactsListAction);

            // Each call direction passes its own activation parameter to displayRelationsCallsTab.
            CMessengerManager.SHOW_RELATIONSCALLS_LIST_INCOMING.Receive(this, onRelationsCallsIncoming);
            CMessengerManager.SHOW_RELATIONSCALLS_LIST_OUTGOING.Receive(this, onRelationsCallsOutgoing);
            CMessengerManager.SHOW_RELATIONSCALLS_LIST_DRAGANDROP.Receive(this, onRelationsCallsDragAndDrop);

            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
        }

        /// <summary>
        /// Renames the TwoConnect tab with the localized "AllContacts" text. Reading MyTabs builds
        /// the tabs if needed, and errors are logged rather than thrown.
        /// </summary>
        private void onLanguageChanged(string obj)
        {
            try
            {
                var allContactsTab = MyTabs.FirstOrDefault(tab => tab.ContactsList.Type == ETypeList.TwoConnect);

                if(allContactsTab != null)
                {
                    allContactsTab.ContactsList.Name = LangHelper.GetString("AllContacts");
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onContactsListLoaded(string obj)
        {
            _contactsListLoaded = true;
            onBuildMyTabs();
        }

        private void onRelationsCallsIncoming(NotificationMessage<int> obj)
        {
            displayRelationsCallsTab(obj.Content, ViewModelLocator.Parameters.IsActivateRCOnAnswerCall.TypedValue);
        }

        private void onRelationsCallsOutgoing(NotificationMessage<int> obj)
        {
            displayRelationsCallsTab(obj.Content, ViewModelLocator.Parameters.IsActivateRCOnOutgoingCall.TypedValue);
        }

        private void onRelationsCallsDragAndDrop(NotificationMessage<int> obj)
        {
            displayRelationsCallsTab(obj.Content, ViewModelLocator.Parameters.IsActivateRCOnDragAndDrop.TypedValue);
        }

        /// <summary>
        /// Handles the selection message, which displayRelationsCallsTab and deleteTab also send.
        /// Null messages, and content that is not a CContactsListExt, are ignored.
        /// </summary>
        private void onSelectedTab(NotificationMessage<ITwsDisplay> obj)
        {
            if(obj != null)
            {
                var list = obj.Content as CContactsListExt;

                if(list != null)
                {
                    selectList(list);
                }
            }
        }

        /// <summary>
        /// Matches on ContactsList.Guid, so exactly the tabs with that Guid become selected in both
        /// MyTabs and the contact manager's list, and all others are deselected.
        /// </summary>
        private void selectList(CContactsListExt list)
        {
            MyTabs.ForEach(tab =>
                           {
                               tab.IsSelected = tab.ContactsList.Guid == list.ContactsList.Guid;
                           });

            ViewModelLocator.Instance.ContactsManager.MyContactsList.ForEach(tab =>
                           {
                               tab.IsSelected = tab.ContactsList.Guid == list.ContactsList.Guid;
                           });

            // The list is assigned only when it differs from the current one.
            if(ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList != list)
            {
                ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList = list;
            }

            // Replaces the whole TabsView value with one entry: the Guid followed by "true", with
            // no '_' sort part. GetSelectedListByPref later reads "abctrue" back as the tab with
            // Guid "abc".
            ViewModelLocator.Parameters.TabsView.TypedValue = list.Guid + "true";
        }

        /// <summary>
        /// The Update flag takes priority over the action name. UpdateAfterCreationUpdate only
        /// re-sorts the existing tabs, and any other action without Update is ignored.
        /// </summary>
        private void onContactsListAction(NotificationMessage<CContactsListAction> obj)
        {
            if(obj.Content.Update)
            {
                onBuildMyTabs();
            }
            else if(obj.Content.ActionName == EContactsListAction.UpdateAfterCreationUpdate)
            {
                sortTabs();
            }
            else if(obj.Content.ActionName == EContactsListAction.DeletingOrLeaving)
            {
                onBuildMyTabs();
            }
        }

        /// <summary>
        /// Rebuilds the tabs from scratch. The TwoConnect list's Position is forced to -1000 before
        /// the in-caller lists are ordered by Position. The relations-calls list is added only when
        /// the manager holds at least one relation.
        /// </summary>
        private void onBuildMyTabs()
        {
            _myTabs = new ObservableCollection<CContactsListExt>();

            if(ViewModelLocator.Instance.ContactsManager.MyContactsList.FirstOrDefault(t => t.ContactsList.Type == ETypeList.TwoConnect) != null)
            {
                ViewModelLocator.Instance.ContactsManager.MyContactsList.FirstOrDefault(t => t.ContactsList.Type == ETypeList.TwoConnect).ContactsList.Position = -1000;
            }
            _myTabs.AddRange(ViewModelLocator.Instance.ContactsManager.MyContactsList.Where(u => u.ContactsList.IsInCaller).OrderBy(u => u.ContactsList.Position));

            if(ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls.Count > 0)
            {
                addTab(ViewModelLocator.Instance.ContactsManager.ListsManager.RelationsCallsList);
            }

            refreshMyTabs();
        }

        /// <summary>
        /// Notifies bindings and MYTABS_CHANGED listeners. Reading MyTabs here returns the freshly
        /// changed set.
        /// </summary>
        private void refreshMyTabs()
        {
            RaisePropertyChanged("MyTabs");
            CMessengerManager.MYTABS_CHANGED.Send();

            // Pour afficher la liste papillon
            if(MyTabs.Count == 0 && _contactsListLoaded)
            {
                ViewModelLocator.Parameters.DisplayLists.TypedValue = true;
            }
        }

        /// <summary>
        /// A count above zero shows the tab; a count of zero or below removes it. A new tab takes
        /// activeTab as its selection state, and the current selection is saved in _lastTabSelected
        /// even when the new tab is not activated.
        /// </summary>
        private void displayRelationsCallsTab(int rcCount, bool activeTab)
        {
            if(rcCount > 0)
            {
                // Reads the backing field directly, so the tabs must already have been built
                // through MyTabs or onBuildMyTabs.
                var tab = _myTabs.FirstOrDefault(u => u.ContactsList.Type == ETypeList.RelationsCalls);

                if(tab == null)
                {
                    tab = ViewModelLocator.Instance.ContactsManager.ListsManager.RelationsCallsList;
                    tab.IsSelected = activeTab;
                    addTab(tab);

                    _lastTabSelected = ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList;

                    if(activeTab)
                    {
                        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(tab);
                    }
                }
                else
                {
                    // Only a switch to this tab from another one saves the previous selection.
                    // An already selected tab is sent again; with activation off another tab
                    // stays selected.
                    if(!tab.IsSelected && activeTab)
                    {
                        _lastTabSelected = ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList;
                        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(tab);
                    }
                    else if(tab.IsSelected)
                    {
                        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(tab);
                    }
                }
            }
            else
            {
                // Removal runs on a thread-pool task that is not awaited, so the tab may still be
                // present when this method returns.
                Task.Run(() => { deleteTab(ViewModelLocator.Instance.ContactsManager.ListsManager.RelationsCallsList.Guid); });
            }
        }

        /// <summary>
        /// Duplicate adds are skipped, but listeners are notified either way.
        /// </summary>
        private void addTab(CContactsListExt list)
        {
            if(!_myTabs.Contains(list))
            {
                _myTabs.Add(list);
            }

            refreshMyTabs();
        }

        /// <summary>
        /// Looks the tab up through MyTabs, so the tabs are built first if needed. The match uses
        /// ContactsList.Guid against the given string, and an unknown Guid changes nothing.
        /// </summary>
        private void deleteTab(string listGuid)
        {
            var tabToDelete = MyTabs.FirstOrDefault(u => u.ContactsList.Guid == listGuid);

            if(tabToDelete != null)
            {
                _myTabs.Remove(tabToDelete);

                /* S'il l'été, on reselectionne le dernier onglet selectionné */
                if(tabToDelete.IsSelected && _myTabs.Count > 0)
                {
                    if(_lastTabSelected != null)
                    {
                        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(_lastTabSelected);
                    }
                    else
                    {
                        // With no saved selection, the first remaining entry of _myTabs is sent,
                        // in the field's own order.
                        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(_myTabs.First());
                    }

                    // The saved selection is used once; later deletions fall back to the first
                    // tab.
                    _lastTabSelected = null;
                }

                refreshMyTabs();
            }
        }

        /// <summary>
        /// Replaces the backing collection with a Position-ordered one, then notifies.
        /// </summary>
        private void sortTabs()
        {
            _myTabs = _myTabs.OrderBy(u => u.ContactsList.Position).ToObservableCollection();

            refreshMyTabs();
        }

        /// <summary>
        /// Parses TabsView as ';'-separated entries, each split on '_'. Only the part before the
        /// first '_' is used, and only entries containing "true". Example: "abctrue;def_0110"
        /// yields the tab with Guid "abc" if it exists. Otherwise, or on an error, it returns the
        /// lowest-Position tab, or null when there are no tabs.
        /// </summary>
        public ITwsDisplay GetSelectedListByPref()
        {
            try
            {
                var tabs = ViewModelLocator.Parameters.TabsView;

                if(tabs != null)
                {
                    var str = tabs.TypedValue;

                    if(!string.IsNullOrEmpty(str))
                    {
                        var strTabs = str.Split(';');

                        foreach(var strTab in strTabs)
                        {
                            if(!string.IsNullOrEmpty(strTab))
                            {
                                var strGuid = strTab.Split('_');

                                if(strGuid != null && strGuid.Length != 0)
                                {
                                    var tabGuid = strGuid[0];

                                    if(!string.IsNullOrEmpty(tabGuid) && tabGuid.Contains("true"))
                                    {
                                        // Replace strips every occurrence of "true" before the
                                        // comparison against tab.Guid.
                                        var selectedTab = MyTabs.FirstOrDefault(tab => tab.Guid == tabGuid.Replace("true", ""));

                                        if(selectedTab != null)
                                        {
                                            return selectedTab;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }

            return MyTabs.FirstOrDefault();
        }

        /// <summary>
        /// Returns the sort keys of the first entry whose Guid matches after "true" is stripped and
        /// whose part after '_' has at least four characters. Entries that do not match are
        /// skipped, and no match or an error gives an empty list.
        /// </summary>
        public List<ESortContact> GetSortContactByPrefV4(string guid)
        {
            try
            {
                var tabs = ViewModelLocator.Parameters.TabsView;

                if(tabs != null)
                {
                    var str = tabs.TypedValue;

                    if(!string.IsNullOrEmpty(str))
                    {
                        var strTabs = str.Split(';');

                        foreach(var strTab in strTabs)
                        {
                            if(!string.IsNullOrEmpty(strTab))
                            {
                                var strGuid = strTab.Split('_');

                                if(strGuid != null && strGuid.Length != 0)
                                {
                                    var tabGuid = strGuid[0];
                                    var sort = strGuid.Length > 1 ? strGuid[1] : null;

                                    if(!string.IsNullOrEmpty(tabGuid) && tabGuid.Replace("true", "") == guid && !string.IsNullOrEmpty(sort) && sort.Length >= 4)
                                    {
                                        var lst = new List<ESortContact>();

                                        // Example: sort "0111" gives Firstname because character 1
                                        // is '1', Available because character 2 is '1', and
                                        // OnlinePilot because character 3 is '1'.
                                        if(sort[0] == '1' || sort[1] == '1')
                                        {
                                            lst.Add(ESortContact.Firstname);
                                        }
                                        else
                                        {
                                            lst.Add(ESortContact.Lastname);
                                        }

                                        // Any character other than '0' or '1' here adds no second
                                        // key, so the list can hold two or three keys.
                                        if(sort[2] == '0')
                                        {
                                            lst.Add(ESortContact.TalkDescDate);
                                        }
                                        else if(sort[2] == '1')
                                        {
                                            lst.Add(ESortContact.Available);
                                        }

                                        if(sort[3] == '1')
                                        {
                                            lst.Add(ESortContact.OnlinePilot);
                                        }

                                        return lst;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }

            return new List<ESortContact>();
        }

        #endregion
    }
}
