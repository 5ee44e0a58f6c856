/*
 * Keeps the user's presence menu in sync with messenger events and sends presence changes to the
 * web service. One shared instance is created by the static field initializer. Its constructor
 * subscribes to inactivity, presence, language, profile and Akio state channels. TWS menus are
 * rebuilt by initMenu and then setTwsPresences, which groups the default and custom entries by
 * status, trims dividers and marks the current presence. Akio menus are built from received state
 * arrays instead. Clicking an entry goes through onChangePresenceTWS, which posts a CPresenceInfo,
 * while custom messages can be saved or deleted and inactivity switches ONLINE to ABSENT and back.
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
using TWS_Localizing;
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
    public class CPresenceManager : ViewModelBase
    {
        /// <summary>
        /// Guards the Instance setter and its lazy re-creation; _locker is a separate lock used
        /// only by updatePresencesItems.
        /// </summary>
        private static readonly object _padlock = new object();

        /// <summary>
        /// Created eagerly, so the lazy branch in Instance runs only after the private setter has
        /// stored null.
        /// </summary>
        private static CPresenceManager _instance = new CPresenceManager();

        private static readonly object _locker = new object();

        /// <summary>
        /// Backing list that setTwsPresences fills and then assigns to PresencesMenu; from then on
        /// both fields hold the same collection, so clearing it in initMenu also empties the
        /// visible menu.
        /// </summary>
        private ObservableCollection<IMenuItem> _menuItems;

        private ObservableCollection<IMenuItem> _presencesMenu;

        private RelayCommand<string> _command_EditPresenceChanged;

        private RelayCommand<string> _command_SetPresence;

        /// <summary>
        /// The status and summary saved when inactivity turns ONLINE into ABSENT, restored when
        /// activity resumes.
        /// </summary>
        private string _tamponLastPresence;

        private string _tamponLastSummary;

        /// <summary>
        /// One permit, so inactivity updates run one at a time even though each is launched as its
        /// own task.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        public static CPresenceManager Instance
        {
            get
            {
                // Null check, then lock, then a second check, so concurrent callers create at most
                // one replacement.
                if (_instance == null)
                {
                    lock (_padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CPresenceManager();
                        }
                    }
                }
                return _instance;
            }
            private set
            {
                lock (_padlock)
                {
                    _instance = value;
                }
            }
        }

        public ObservableCollection<IMenuItem> PresencesMenu
        {
            get => _presencesMenu;
            set
            {
                // Raises the change even when the same collection is assigned again, which
                // setTwsPresences relies on after refilling _menuItems.
                _presencesMenu = value;
                RaisePropertyChanged(nameof(PresencesMenu));
            }
        }

        /// <summary>
        /// Created on first read and cached, so the view always binds to the same command object.
        /// </summary>
        public RelayCommand<string> Command_EditPresenceChanged => _command_EditPresenceChanged ?? (_command_EditPresenceChanged = new RelayCommand<string>(onEditPresenceChanged));

        public RelayCommand<string> Command_SetPresence => _command_SetPresence ?? (_command_SetPresence = new RelayCommand<string>(onSetPresence));

        /// <summary>
        /// Each subscription binds to this instance; presence events are filtered by the current
        /// user's UserGuid, so MyUser.Token must exist before the class is first used.
        /// </summary>
        public CPresenceManager()
        {
            CMessengerManager.INACTIVITY_TIME_UPDATED.Receive(this, onInactivityTimeUpdated);
            CMessengerManager.GENERICEVENT_PRESENCE.Receive(this, ViewModelLocator.Instance.Main.MyUser.Token.UserGuid, onPresenceChanged);
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
            CMessengerManager.CHANGE_PROFILE.Receive(this, onChangeProfile);
            CMessengerManager.AKIOCLIENT_STATE.Receive(this, onChangeAkioState);
            CMessengerManager.AKIOCLIENT_STATES.Receive(this, onChangeAkioStates);
        }


        /// <summary>
        /// Rebuilds the TWS menu synchronously and returns the collection PresencesMenu now holds,
        /// which callers assign to the main view model's Menu.
        /// </summary>
        public ObservableCollection<IMenuItem> GeneratePresenceItems()
        {
            updatePresencesItems();
            return PresencesMenu;
        }

        /// <summary>
        /// Replaces the menu with one entry per Akio state, on the UI thread because it changes the
        /// bound collection.
        /// </summary>
        private void onChangeAkioStates(NotificationMessage<AkioState[]> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(delegate
            {
                // initMenu empties _menuItems; the entries go into PresencesMenu, which is that
                // same collection once setTwsPresences has run.
                initMenu();
                AkioState[] content = obj.Content;
                foreach (AkioState akioState in content)
                {
                    ETwsPresences twsPresenceForAkio = getTwsPresenceForAkio(akioState);
                    // CustomGuid holds the state id as text, so onChangePresenceTWS can parse it
                    // back to an int for SetStateById.
                    CMenuItem cMenuItem2 = new CMenuItem
                    {
                        Style = (twsPresenceForAkio == ETwsPresences.BUSY) ? "TwsPresenceStyle.Busy" : "TwsPresenceStyle.Online",
                        Text = akioState.stateLabel,
                        Command = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                        Parameter = twsPresenceForAkio,
                        CustomGuid = akioState.stateId.ToString(),
                        Deletable = false,
                        IsSelected = akioState.selected,
                        PresenceType = EPresenceType.akio
                    };
                    PresencesMenu.Add(cMenuItem2);
                }
                // After all states are added, the first flagged one drives both the highlight and
                // a presence post; isInit true keeps that post from being sent back to Akio.
                CMenuItem cMenuItem = PresencesMenu.FirstOrDefault((IMenuItem u) => u.IsSelected) as CMenuItem;
                if (cMenuItem != null)
                {
                    setCurrentPresence(cMenuItem.Parameter.ToString(), cMenuItem.CustomGuid);
                    onChangePresenceTWS(cMenuItem, isInit: true);
                }
                RaisePropertyChanged("PresencesMenu");
            });
        }

        /// <summary>
        /// Maps Akio rights to a TWS status. Example: busy false and every other property false
        /// gives BUSY; busy false with any property true gives ONLINE. Every public property of
        /// rights must be bool, or the cast throws.
        /// </summary>
        private ETwsPresences getTwsPresenceForAkio(AkioState akioState)
        {
            if (akioState.rights.busy)
            {
                return ETwsPresences.BUSY;
            }
            if (!akioState.rights.GetType().GetProperties().Any((System.Reflection.PropertyInfo u) => (bool)u.GetValue(akioState.rights)))
            {
                return ETwsPresences.BUSY;
            }
            return ETwsPresences.ONLINE;
        }

        private void onChangeAkioState(NotificationMessage<AkioState> obj)
        {
            AkioState akioState = obj.Content;
            // The same rule as for the menu entries, where a state with no rights counts as Busy,
            // so the reported entry is selected and not pushed back to that system.
            string statusBusy = getTwsPresenceForAkio(akioState).ToString();
            string id = akioState.stateId.ToString();
            // The lookup is by state id; when no entry matches, item is null and the call below
            // fails inside its own try and is logged.
            CMenuItem item = (CMenuItem)PresencesMenu.FirstOrDefault((IMenuItem u) => u is CMenuItem && ((CMenuItem)u).CustomGuid == id);
            setCurrentPresence(statusBusy, id);
            onChangePresenceTWS(item);
        }

        private void onChangeProfile(NotificationMessage<CProfile> obj)
        {
            // Only a switch to a TWS profile rebuilds the menu and posts the first entry, normally
            // the ONLINE default, because removeDivide drops a leading divider.
            if (obj.Content.Type == EPresenceType.tws)
            {
                initMenu();
                setTwsPresences();
                onChangePresenceTWS((CMenuItem)PresencesMenu.First());
            }
            // Raised for every profile type, including Akio, where this handler leaves the menu
            // untouched.
            RaisePropertyChanged("PresencesMenu");
        }

        private void onLanguageChanged(string obj)
        {
            // Akio menus come from state arrays, so only TWS menus are rebuilt to pick up labels
            // from LangHelper in the new language.
            if (ViewModelLocator.Instance.Main.MyUser.SelectedProfile.Type == EPresenceType.akio)
            {
                return;
            }
            updatePresencesItems();
        }

        /// <summary>
        /// Only moves the selection for TWS notifications; nothing is posted back to the service.
        /// </summary>
        private void onPresenceChanged(NotificationMessage<CGenericPresence> obj)
        {
            try
            {
                if (obj.Content.PresenceType != EPresenceType.tws)
                {
                    return;
                }
                setCurrentPresence(obj.Content.StatusBusy, obj.Content.UserPresenceGuid);
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        /// <summary>
        /// Clears every selection, then marks the first entry whose Parameter equals the parsed
        /// status and whose CustomGuid equals the guid. Example: ("BUSY", "") turns the guid into
        /// null and so matches the default BUSY entry, which getItem creates without a CustomGuid;
        /// ("BUSY", "g1") matches the custom BUSY entry saved with guid g1.
        /// </summary>
        private void setCurrentPresence(string statusBusy, string userPresenceGuid)
        {
            lock (this)
            {
                try
                {
                    PresencesMenu?.ForEach(delegate (IMenuItem u)
                    {
                        u.IsSelected = false;
                    });
                    // An unparsable status leaves result at the enum's default value, so some
                    // entry may still be matched.
                    Enum.TryParse<ETwsPresences>(statusBusy, out var result);
                    string customGuid = ((!string.IsNullOrWhiteSpace(userPresenceGuid)) ? userPresenceGuid : null);
                    if (PresencesMenu != null)
                    {
                        // The cast requires each CMenuItem's Parameter to hold an ETwsPresences,
                        // which every builder in this class sets.
                        IMenuItem menuItem = PresencesMenu.FirstOrDefault((IMenuItem u) => u is CMenuItem && (ETwsPresences)((CMenuItem)u).Parameter == result && ((CMenuItem)u).CustomGuid == customGuid);
                        if (menuItem != null)
                        {
                            menuItem.IsSelected = true;
                        }
                    }
                }
                catch (Exception exception_)
                {
                    CLogger.Error(exception_);
                }
            }
        }

        private void updatePresencesItems()
        {
            // Serializes rebuilds; an exception is logged and the menu stays as far as the rebuild
            // got.
            lock (_locker)
            {
                try
                {
                    initMenu();
                    setTwsPresences();
                    RaisePropertyChanged("PresencesMenu");
                }
                catch (Exception exception_)
                {
                    CLogger.Error(exception_);
                }
            }
        }

        /// <summary>
        /// Reuses and empties the existing collection once it exists, rather than creating a new
        /// one on each rebuild.
        /// </summary>
        private void initMenu()
        {
            if (_menuItems == null)
            {
                _menuItems = new ObservableCollection<IMenuItem>();
            }
            try
            {
                _menuItems.Clear();
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        private void setTwsPresences()
        {
            // The order of these calls fixes the menu order: ONLINE, BUSY, ABSENT, OFFLINE.
            _menuItems.AddRange(getPresencesByStatus(ETwsPresences.ONLINE));
            _menuItems.AddRange(getPresencesByStatus(ETwsPresences.BUSY));
            _menuItems.AddRange(getPresencesByStatus(ETwsPresences.ABSENT));
            _menuItems.AddRange(getPresencesByStatus(ETwsPresences.OFFLINE));
            // Makes PresencesMenu and _menuItems the same collection and raises PropertyChanged.
            PresencesMenu = _menuItems;
            removeDivide();
            // With no TWS presence on the user, an ONLINE one is added to the contact's presence
            // list before the selection is read back through TwsPresence.
            if (ViewModelLocator.Instance.Main.MyUser.TwsPresence == null)
            {
                ViewModelLocator.Instance.Main.MyUser.Contact.Contact.Presences.Add(new CPresenceInfo
                {
                    Type = EPresenceType.tws,
                    StatusBusy = "ONLINE"
                });
            }
            setCurrentPresence(ViewModelLocator.Instance.Main.MyUser.TwsPresence.StatusBusy, ViewModelLocator.Instance.Main.MyUser.TwsPresence.UserPresenceGuid);
        }

        /// <summary>
        /// Strips dividers at either end and collapses adjacent ones. Example: ONLINE and BUSY
        /// groups that both have customs give [div, ON, a, div, div, BUSY, c, div], which becomes
        /// [ON, a, div, BUSY, c]. An empty menu makes First throw, which is caught and logged.
        /// </summary>
        private void removeDivide()
        {
            try
            {
                if (PresencesMenu.First() is CMenuDivide)
                {
                    PresencesMenu.Remove(PresencesMenu.First());
                }
                if (PresencesMenu.Last() is CMenuDivide)
                {
                    PresencesMenu.Remove(PresencesMenu.Last());
                }
                // Walks from the end so removing an item never shifts indices that are still to be
                // visited.
                for (int i = PresencesMenu.Count - 1; i > 0; i--)
                {
                    if (PresencesMenu[i] is CMenuDivide && PresencesMenu[i - 1] is CMenuDivide)
                    {
                        PresencesMenu.Remove(PresencesMenu[i]);
                    }
                }
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        /// <summary>
        /// Builds one status group. With no custom messages it is just the default entry; otherwise
        /// a divider, the default, the custom messages sorted by Message, then another divider.
        /// Custom entries copy the default style, are deletable and carry their Guid. Returns null
        /// after logging on error.
        /// </summary>
        private IMenuItem[] getPresencesByStatus(ETwsPresences twsPresence)
        {
            try
            {
                List<IMenuItem> list = new List<IMenuItem>();
                CMenuItem item = CDefaultTwsPresences.GetItem(twsPresence, onChangePresenceTWS);
                IOrderedEnumerable<CUserPresence> orderedEnumerable = from u in ViewModelLocator.Instance.Main.MyUser.UserPresences
                                                                      where u.Presence == twsPresence.ToString()
                                                                      orderby u.Message
                                                                      select u;
                // Count runs the query once, and the foreach below runs it again over the same
                // user presences.
                if (orderedEnumerable.Count() != 0)
                {
                    list.Add(new CMenuDivide());
                    list.Add(item);
                    foreach (CUserPresence item2 in orderedEnumerable)
                    {
                        CMenuItem item3 = new CMenuItem
                        {
                            Style = item.Style,
                            Text = item2.Message,
                            Command = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                            Parameter = twsPresence,
                            CustomGuid = item2.Guid,
                            Deletable = true,
                            CommandDelete = new RelayCommand<CMenuItem>(onDeleteCustomPresence),
                            PresenceType = EPresenceType.tws
                        };
                        list.Add(item3);
                    }
                    list.Add(new CMenuDivide());
                }
                else
                {
                    list.Add(item);
                }
                return list.ToArray();
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
                return null;
            }
        }

        /// <summary>
        /// Single-argument form matching the Action&lt;CMenuItem&gt; that RelayCommand and
        /// CDefaultTwsPresences expect.
        /// </summary>
        private void onChangePresenceTWS(CMenuItem item)
        {
            onChangePresenceTWS(item, isInit: false);
        }

        /// <summary>
        /// Posts first, then for Akio entries also asks Akio to switch state, unless initializing,
        /// the entry is already selected, or CustomGuid is not an integer. Example: custom BUSY
        /// entry "Meeting" with guid g posts StatusBusy "BUSY", Summary "Meeting" and
        /// UserPresenceGuid g, while a default entry posts an empty summary and guid.
        /// </summary>
        private void onChangePresenceTWS(CMenuItem item, bool isInit)
        {
            try
            {
                CPresenceInfo presence = new CPresenceInfo
                {
                    Type = EPresenceType.tws,
                    StatusBusy = item.Parameter.ToString(),
                    Status = item.PresenceType.ToString(),
                    Summary = (!string.IsNullOrWhiteSpace(item.CustomGuid) ? (item.Text ?? string.Empty) : string.Empty),
                    UserPresenceGuid = (item.CustomGuid ?? string.Empty)
                };
                onChangePresenceTWS(presence);
                if (item.PresenceType == EPresenceType.akio && !isInit && !item.IsSelected && int.TryParse(item.CustomGuid, out var result))
                {
                    SimpleIoc.Default.GetInstance<IAkioUnified>().SetStateById(result);
                }
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        private void onChangePresenceTWS(CPresenceInfo presence)
        {
            // The web call is started and not awaited, so its result and any fault are not seen by
            // callers' catch blocks.
            CWebServicesManager.Instance.User.TWS_SetUserPresenceAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, presence);
        }

        /// <summary>
        /// On success the deleted entry is removed from the local list and the menu is rebuilt on
        /// the UI thread. A web call that faulted removes nothing.
        /// </summary>
        private void onDeleteCustomPresence(CMenuItem obj)
        {
            CWebServicesManager.Instance.User.TWS_DeleteUserPresencesAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, new ObservableCollection<string>(new string[1] { obj.CustomGuid })).ContinueWith(delegate (Task<CResult> t)
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(delegate
                {
                    if (t.Status == TaskStatus.RanToCompletion && t.Result.Ok)
                    {
                        ObservableCollection<CUserPresence> userPresences = ViewModelLocator.Instance.Main.MyUser.UserPresences;
                        CUserPresence cUserPresence = userPresences.FirstOrDefault((CUserPresence u) => u.Guid == obj.CustomGuid);
                        if (cUserPresence != null)
                        {
                            ViewModelLocator.Instance.Main.MyUser.UserPresences.Remove(cUserPresence);
                            ViewModelLocator.Instance.Main.Menu = GeneratePresenceItems();
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Starts the save as a monitored task so the command returns at once.
        /// </summary>
        private void onEditPresenceChanged(string newSummary)
        {
            TaskMonitor.Create(async () => await onEditPresenceChangedAsync(newSummary));
        }

        /// <summary>
        /// Posts only a parsable status name, with no summary and no guid, like choosing a default
        /// entry; anything else does nothing.
        /// </summary>
        private void onSetPresence(string statusBusy)
        {
            try
            {
                if (Enum.TryParse<ETwsPresences>(statusBusy, out var result))
                {
                    onChangePresenceTWS(new CPresenceInfo
                    {
                        Type = EPresenceType.tws,
                        StatusBusy = result.ToString(),
                        Summary = string.Empty,
                        UserPresenceGuid = string.Empty
                    });
                }
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        private void onInactivityTimeUpdated(NotificationMessage<bool> obj)
        {
            // Runs as a monitored task; the semaphore in the async method keeps these runs in
            // sequence.
            TaskMonitor.Create(async () => await onInactivityTimeUpdatedAsync(obj));
        }

        /// <summary>
        /// Awaits the deletion and, on Ok, removes the local entry and rebuilds the menu. Unlike
        /// onDeleteCustomPresence it does not move to the UI thread itself, and any exception is
        /// logged.
        /// </summary>
        private async Task onDeleteCustomPresenceAsync(CMenuItem obj)
        {
            try
            {
                if ((await CWebServicesManager.Instance.User.TWS_DeleteUserPresencesAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, new ObservableCollection<string>(new string[1] { obj.CustomGuid }))).Ok)
                {
                    CUserPresence cUserPresence = ViewModelLocator.Instance.Main.MyUser.UserPresences.FirstOrDefault((CUserPresence u) => u.Guid == obj.CustomGuid);
                    if (cUserPresence != null)
                    {
                        ViewModelLocator.Instance.Main.MyUser.UserPresences.Remove(cUserPresence);
                        ViewModelLocator.Instance.Main.Menu = GeneratePresenceItems();
                    }
                }
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        /// <summary>
        /// Edits the message of the currently selected custom presence, or creates a new one for
        /// the user when the current guid matches none. The saved result replaces the local copy so
        /// the list holds the guid returned by the save. That guid and message are then posted as
        /// the active presence, and the menu is rebuilt 1500 ms later.
        /// </summary>
        private async Task onEditPresenceChangedAsync(string newSummary)
        {
            try
            {
                CUserPresence cUserPresence = ViewModelLocator.Instance.Main.MyUser.UserPresences.FirstOrDefault((CUserPresence u) => u.Guid == ViewModelLocator.Instance.Main.MyUser.TwsPresence.UserPresenceGuid);
                if (cUserPresence == null)
                {
                    cUserPresence = new CUserPresence
                    {
                        UserGuid = ViewModelLocator.Instance.Main.MyUser.Token.UserGuid
                    };
                }
                cUserPresence.Message = newSummary;
                cUserPresence.Presence = ViewModelLocator.Instance.Main.MyUser.TwsPresence.StatusBusy;
                CResult<CUserPresence> result = await CWebServicesManager.Instance.User.TWS_SaveUserPresenceAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, cUserPresence);
                if (result.Ok)
                {
                    cUserPresence = ViewModelLocator.Instance.Main.MyUser.UserPresences.FirstOrDefault((CUserPresence u) => u.Guid == result.Result.Guid);
                    if (cUserPresence != null)
                    {
                        ViewModelLocator.Instance.Main.MyUser.UserPresences.Remove(cUserPresence);
                    }
                    ViewModelLocator.Instance.Main.MyUser.UserPresences.Add(result.Result);
                    CPresenceInfo presence = new CPresenceInfo
                    {
                        Type = EPresenceType.tws,
                        StatusBusy = ViewModelLocator.Instance.Main.MyUser.TwsPresence.StatusBusy,
                        Summary = result.Result.Message,
                        UserPresenceGuid = result.Result.Guid
                    };
                    await CWebServicesManager.Instance.User.TWS_SetUserPresenceAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, presence);
                    await Task.Delay(1500);
                    updatePresencesItems();
                }
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
        }

        /// <summary>
        /// Example: inactivity while ONLINE with summary "x" saves both, then posts ABSENT with
        /// Status INACTIVITYUPDATE and an empty summary; activity then restores ONLINE and "x" with
        /// an empty Status. A user who is BUSY when inactivity arrives is left as is, and the later
        /// activity event does nothing. Fields are set on the object returned by TwsPresence before
        /// posting.
        /// </summary>
        private async Task onInactivityTimeUpdatedAsync(NotificationMessage<bool> obj)
        {
            await _semaphoreSlim.WaitAsync();
            try
            {
                // Akio profiles are skipped entirely, so inactivity never changes their presence
                // here.
                if (ViewModelLocator.Instance.Main.MyUser.SelectedProfile.Type == EPresenceType.akio)
                {
                    return;
                }
                CPresenceInfo twsPresence = ViewModelLocator.Instance.Main.MyUser.TwsPresence;
                if (obj.Content)
                {
                    if (twsPresence.StatusBusy == "ONLINE")
                    {
                        _tamponLastPresence = twsPresence.StatusBusy;
                        _tamponLastSummary = twsPresence.Summary;
                        twsPresence.StatusBusy = "ABSENT";
                        twsPresence.Status = "INACTIVITYUPDATE";
                        twsPresence.Summary = string.Empty;
                        await CWebServicesManager.Instance.User.TWS_SetUserPresenceAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, twsPresence);
                    }
                }
                else if (twsPresence.StatusBusy == "ABSENT" && twsPresence.Status == "INACTIVITYUPDATE" && twsPresence.StatusBusy != _tamponLastPresence)
                {
                    twsPresence.StatusBusy = _tamponLastPresence;
                    twsPresence.Status = string.Empty;
                    twsPresence.Summary = _tamponLastSummary;
                    await CWebServicesManager.Instance.User.TWS_SetUserPresenceAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, twsPresence);
                }
            }
            catch (Exception exception_)
            {
                CLogger.Error(exception_);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Builds the four default entries; any status other than ONLINE, BUSY or ABSENT maps to
        /// the OFFLINE entry.
        /// </summary>
        private class CDefaultTwsPresences
        {
            public static CMenuItem GetItem(ETwsPresences twsPresence, Action<CMenuItem> action)
            {
                switch (twsPresence)
                {
                    case ETwsPresences.ONLINE:
                        return getitemOnLine(action);
                    case ETwsPresences.BUSY:
                        return getItemBusy(action);
                    case ETwsPresences.ABSENT:
                        return getItemAbsent(action);
                    default:
                        return getItemOffline(action);
                }
            }

            /// <summary>
            /// The status name is the LangHelper key, so a rebuild after a language change
            /// refreshes the label. CustomGuid, Deletable and PresenceType are left unset.
            /// </summary>
            private static CMenuItem getItem(string name, string style, ETwsPresences twsPresence, Action<CMenuItem> action)
            {
                return new CMenuItem
                {
                    Text = LangHelper.GetString(name),
                    Style = style,
                    Command = new RelayCommand<CMenuItem>(action),
                    Parameter = twsPresence
                };
            }

            private static CMenuItem getitemOnLine(Action<CMenuItem> action)
            {
                return getItem("ONLINE", "TwsPresenceStyle.Online", ETwsPresences.ONLINE, action);
            }

            private static CMenuItem getItemBusy(Action<CMenuItem> action)
            {
                return getItem("BUSY", "TwsPresenceStyle.Busy", ETwsPresences.BUSY, action);
            }

            private static CMenuItem getItemAbsent(Action<CMenuItem> action)
            {
                return getItem("ABSENT", "TwsPresenceStyle.Absent", ETwsPresences.ABSENT, action);
            }

            private static CMenuItem getItemOffline(Action<CMenuItem> action)
            {
                return getItem("OFFLINE", "TwsPresenceStyle.Default", ETwsPresences.OFFLINE, action);
            }
        }

    }
}
