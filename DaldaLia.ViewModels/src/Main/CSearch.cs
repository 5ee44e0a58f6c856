/*
 * Debounces typed search text and runs a people, advanced-directory or rules-filter search,
 * publishing results through the messenger under the owner's name. Setting ValueToSearch restarts
 * a timer. When the timer fires, a background task cancels earlier searches, queries the web
 * service picked by the advanced-search flags and RuleFilterWhatType, and sends the results only
 * if that value's search was not cancelled in the meantime. A second timer raises Searching only
 * when a search runs longer than 250 ms. Call events update CanTransfer and CanDivert, and the
 * call commands act on the typed value. Init must run before any search, because it creates both
 * timers.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main.CallManager;
using BrideNor;

namespace DaldaLia.ViewModels.Main
{
    public class CSearch : ViewModelBase, ISearch
    {
        /// <summary>
        /// Debounce timer, created in Init. It is restarted on each text change and stopped once
        /// its search has begun.
        /// </summary>
        private Timer _timer = null;
        /// <summary>
        /// Delays raising Searching, so that searches finishing within 250 ms never show a busy
        /// state.
        /// </summary>
        private Timer _timerSearchingActivator = null;
        private string _valueToSearch = null;
        private bool _searching;
        private ESearchOwner _searchOwner;
        private bool _canTransfer;
        private bool _canDivert;

        /// <summary>
        /// Last trimmed text that scheduled a search. RunSearch compares against it, so changes
        /// that only add or remove outer spaces do not search again.
        /// </summary>
        private string _oldValueToSearch = null;
        private RelayCommand<string> _commandMakeCall = null;
        private RelayCommand _commandTransfer = null;
        private RelayCommand _commandDivert = null;
        private ERuleFilterWhatType _ruleFilterWhatType = ERuleFilterWhatType.ALL_Generic;
        private CSearchAdvanced _searchAdvanced;
        private bool _useAdvancedSearch;
        private bool _forceUseAdvancedSearch = false;
        private string _bisNumber;

        #region Properties
        /// <summary>
        /// Every assignment, including null, goes through RunSearch. Clearing the text by reset,
        /// transfer, divert or a held third party therefore schedules a blank search, which
        /// publishes null results.
        /// </summary>
        public string ValueToSearch { get { return _valueToSearch; } set { _valueToSearch = value; RunSearch(); } }
        public ESearchOwner SearchOwner { get { return _searchOwner; } private set { _searchOwner = value; RaisePropertyChanged(); } }
        public bool Searching { get { return _searching; } private set { _searching = value; RaisePropertyChanged(); } }
        public bool CanTransfer { get { return _canTransfer; } private set { _canTransfer = value; RaisePropertyChanged(); } }
        public bool CanDivert { get { return _canDivert; } private set { _canDivert = value; RaisePropertyChanged(); } }
        /// <summary>
        /// Created on first read. Its constructor reads
        /// ViewModelLocator.Instance.Main.MyUser.Directories, so a user must be loaded by then.
        /// </summary>
        public CSearchAdvanced SearchAdvanced { get { if (_searchAdvanced == null) { _searchAdvanced = new CSearchAdvanced(); } return _searchAdvanced; } }
        public RelayCommand<string> CommandMakeCall
        {
            get
            {
                // A null argument makes onMakeCallAsync dial ValueToSearch instead.
                return _commandMakeCall ?? (_commandMakeCall = new RelayCommand<string>(number => onMakeCall(number)));
            }
        }
        public RelayCommand CommandTransfer
        {
            get
            {
                return _commandTransfer ?? (_commandTransfer = new RelayCommand(onTransfer));
            }
        }
        public RelayCommand CommandDivert
        {
            get
            {
                return _commandDivert ?? (_commandDivert = new RelayCommand(onDivert));
            }
        }
        #endregion

        public ERuleFilterWhatType RuleFilterWhatType { get { return _ruleFilterWhatType; } set { _ruleFilterWhatType = value; RaisePropertyChanged(); } }

        public string BisNumber { get { return _bisNumber; } set { _bisNumber = value; RaisePropertyChanged(); } }

        //Search reset command
        private RelayCommand _commandSearchRest;
        public RelayCommand CommandSearchRest
        {
            get
            {
                return _commandSearchRest ?? (_commandSearchRest = new RelayCommand(searchReset));
            }
        }

        private void searchReset()
        {
            ValueToSearch = string.Empty;
        }

        #region Constructor
        /// <summary>
        /// Holds one token source per searched value. A source stays in the dictionary after it is
        /// cancelled, so isSearchCancelled can still look up the value of a stale result.
        /// </summary>
        private Dictionary<string, System.Threading.CancellationTokenSource> _cancellationTokenSources = new Dictionary<string, System.Threading.CancellationTokenSource>();
        /// <summary>
        /// _forceUseAdvancedSearch is set only when advanced search is allowed, so passing
        /// forceUseAdvSearch without canUseAdvSearch has no effect.
        /// </summary>
        public CSearch(ESearchOwner searchOwner, bool canUseAdvSearch = false, bool forceUseAdvSearch = false)
        {
            try
            {
                SearchOwner = searchOwner;
                _useAdvancedSearch = canUseAdvSearch;
                if (_useAdvancedSearch && forceUseAdvSearch)
                {
                    _forceUseAdvancedSearch = forceUseAdvSearch;
                }
            }
            catch (Exception error)
            {
                CLogger.Error(error);
            }
        }
        #endregion

        #region Method
        public void Init()
        {
            int interval = 300;
            if (ViewModelLocator.Parameters != null && ViewModelLocator.Parameters.WaitIntervalSearch != null)
                interval = ViewModelLocator.Parameters.WaitIntervalSearch.TypedValue;
            // The configured wait has a floor of 300 ms. For example, 100 becomes 300 and 500
            // stays 500; a missing parameter gives 300.
            interval = interval < 300 ? 300 : interval;
            _timer = new Timer(interval);
            _timer.Elapsed += onTimerSearching;

            _timerSearchingActivator = new Timer(250);
            _timerSearchingActivator.Elapsed += _timerSearchingActivator_Elapsed;

            // Only owners able to place calls (any owner but ADD, RULES_MANAGE and RULES_RECORD)
            // subscribe, and only when a user is loaded. Other owners never get CanTransfer or
            // CanDivert updates or preference-driven re-searches.
            if (ViewModelLocator.Instance.Main.MyUser != null && isTypeWithCall())
            {
                //Enregistrement pour les appels.
                CMessengerManager.GENERICEVENT_CALL.Receive(this, ViewModelLocator.Instance.Main.MyUser.User.Guid, (Action<NotificationMessage<CGenericCCo[]>>)onCallEvent);
                if (_useAdvancedSearch)
                {
                    //Enregistrement changement annuaire search advanced.
                    CMessengerManager.PREFERENCECHANGED.Receive(this, "UseAdvancedSearch", (Action<NotificationMessage<CMiniParameter>>)onUseAdvancedSearchChanged);
                    CMessengerManager.PREFERENCECHANGED.Receive(this, "SelectedDirectoriesAdvancedSearch", (Action<NotificationMessage<CMiniParameter>>)onUseAdvancedSearchChanged);
                }
            }

            //Get bis number
            GetBisNumber();
        }

        private bool isTypeWithCall()
        {
            return (SearchOwner != ESearchOwner.ADD && SearchOwner != ESearchOwner.RULES_MANAGE && SearchOwner != ESearchOwner.RULES_RECORD);
        }

        private void onUseAdvancedSearchChanged(NotificationMessage<CMiniParameter> obj)
        {
            RunSearch(true);
        }

        /// <summary>
        /// Stopping and then starting the timer restarts the full interval, so keystrokes arriving
        /// within the interval keep postponing the search. forceSearch re-runs unchanged text, as
        /// after a preference change.
        /// </summary>
        public void RunSearch(bool forceSearch = false)
        {
            if (_oldValueToSearch != ValueToSearch?.Trim() || forceSearch)
            {
                _oldValueToSearch = ValueToSearch?.Trim();
                _timer.Stop();
                _timer.Start();
            }
        }

        /// <summary>
        /// Runs on a timer thread. onSearching does not wait for the search task, so SEARCHING is
        /// sent while the search may still be running.
        /// </summary>
        private void onTimerSearching(object sender, ElapsedEventArgs e)
        {
            onSearching();
            CMessengerManager.SEARCHING.Send(ValueToSearch, SearchOwner.ToString());
        }

        private void onSearching()
        {
            TaskMonitor.Create(onSearchingAsync);
        }

        private async Task onSearchingAsync()
        {
            try
            {
                RaisePropertyChanged(() => ValueToSearch);
                _timerSearchingActivator.Start();
                // Nothing here turns off AutoReset, and System.Timers.Timer repeats by default.
                // Stopping the timer keeps it from starting the same search again every interval.
                _timer.Stop();

                if (!string.IsNullOrWhiteSpace(ValueToSearch))
                {
                    System.Threading.CancellationToken searchToken;
                    // Every pending search is cancelled, including searches for other values, and
                    // the current value then gets a fresh source. For example, typing "ab" and
                    // then "abc" cancels the "ab" source, so a late "ab" result is dropped.
                    // Searching "ab" again later replaces its cancelled source, so that search
                    // counts as live.
                    lock (_cancellationTokenSources)
                    {
                    foreach (var cancelSearch in _cancellationTokenSources)
                    {
                        cancelSearch.Value.Cancel();
                    }
                    if (!_cancellationTokenSources.ContainsKey(ValueToSearch))
                    {
                        _cancellationTokenSources.Add(ValueToSearch, new System.Threading.CancellationTokenSource());
                    }
                    else
                    {
                        _cancellationTokenSources[ValueToSearch] = new System.Threading.CancellationTokenSource();
                    }
                    searchToken = _cancellationTokenSources[ValueToSearch].Token;
                    }
                    await Task.Factory.StartNew(async () =>
                   {
                       try
                       {
                           // A cancelled token does not stop search itself. Cancellation only
                           // decides below whether the finished result is published.
                           var searchResult = await search();
                           // if param is True => Trie par priority
                           if (ViewModelLocator.Parameters.SearchOrderByPriority.TypedValue)
                           {
                               searchResult.SortByPriority();
                           }
                           //Send search results
                           if (searchResult != null && searchResult.SearchResult != null && !isSearchCancelled(searchResult.SearchResult.SearchValue))
                           {
                               CMessengerManager.SEARCH_RESULTS.Send(searchResult, SearchOwner.ToString());
                           }
                       }
                       catch (Exception error)
                       {
                           CLogger.Error(error);
                       }
                       finally
                       {
                           // Clears the busy state and stops the activator whether the search was
                           // published, dropped or threw.
                           Searching = false;
                           _timerSearchingActivator.Stop();
                       }
                   }, searchToken);
                }
                else
                {
                    // Blank text makes no web call. Null results are sent at once so that
                    // listeners clear their lists.
                    CMessengerManager.SEARCH_RESULTS.Send(null, SearchOwner.ToString());
                    Searching = false;
                    _timerSearchingActivator.Stop();
                }
            }
            catch (Exception error)
            {
                CLogger.Error(error);
            }
        }

        private async Task<CSearchResultExt> search()
        {
            CSearchResult searchResult = null;

            CSearchResultExt searchResultExt = null;
            ObservableCollection<CMiniData> ruleContactResults = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(ValueToSearch))
                {
                    // The advanced path is taken when the user preference and this instance's
                    // permission are both set, or when this instance was built with forcing.
                    if ((ViewModelLocator.Parameters.UseAdvancedSearch.TypedValue && _useAdvancedSearch) || (_useAdvancedSearch && _forceUseAdvancedSearch))
                    {
                        searchResult = await CWebServicesManager.Instance.User.TWS_SearchPeopleAdvancedAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, ValueToSearch, SearchAdvanced.SelectedDirectories);
                    }
                    else if (RuleFilterWhatType != ERuleFilterWhatType.Action_CallBack)
                    {
                        // These three types search people. Every other type except Action_CallBack
                        // searches rule-filter targets, with convertERuleFilterWhatTypeToEGuidType
                        // choosing the kind of target.
                        if (RuleFilterWhatType == ERuleFilterWhatType.Action_Transfert || RuleFilterWhatType == ERuleFilterWhatType.ALL_Generic || RuleFilterWhatType == ERuleFilterWhatType.Toolkit_ToGSM)
                        {
                            searchResult = await CWebServicesManager.Instance.User.TWS_SearchPeopleAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, ValueToSearch, false);
                        }
                        else // configuration des règles
                        {
                            ruleContactResults = await CWebServicesManager.Instance.Rules.TWS_SearchForRulesFilterAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, convertERuleFilterWhatTypeToEGuidType(RuleFilterWhatType), ValueToSearch);
                            searchResultExt = new CSearchResultExt(ruleContactResults, ViewModelLocator.Instance.Main.MyUser, ValueToSearch);
                        }
                    }
                    else //ajouter le numéro écrit par l'utilisateur
                    {
                        // Action_CallBack makes no web call: the typed text becomes a single entry
                        // labelled with the localized "Add" text.
                        CRuleFilterContact ruleFilterContact = new CRuleFilterContact()
                        {
                            WhatType = ERuleFilterWhatType.Action_CallBack,
                            Name = TWS_Localizing.Languages.Language.Add,
                            PhoneNumber = ValueToSearch

                        };
                        searchResultExt = new CSearchResultExt(ruleFilterContact, ViewModelLocator.Instance.Main.MyUser, ValueToSearch);
                    }
                }

                // Advanced and people searches, and blank text, reach this point without an
                // extended result. Wrapping searchResult here, even when it is null, means null is
                // returned only if an exception was logged first.
                if (searchResultExt == null)
                {
                    searchResultExt = new CSearchResultExt(searchResult, ViewModelLocator.Instance.Main.MyUser);
                }

                if (ViewModelLocator.Instance.Main.Communications.AllConversations.Count > 0 && searchResultExt.ResultContacts != null)
                {
                    // The first holding or ringing conversation decides the call actions shown on
                    // every result contact, using the connection of its first participant.
                    IConversation conversation = ViewModelLocator.Instance.Main.Communications.AllConversations.FirstOrDefault(u => u.CcoState == ECCoState.HOLDING || u.CcoState == ECCoState.RINGING);
                    if (conversation != null)
                    {
                        searchResultExt.ResultContacts.ForEach(u => u.DisplayCallActions(conversation.CcoState, conversation.CcoType, conversation.Participants[0].GenericConnection));
                    }
                }
            }
            catch (Exception error)
            {
                CLogger.Error(error);
            }
            return searchResultExt;
        }

        public void GetBisNumber()
        {
            // Fire-and-forget: BisNumber is assigned from a pool thread when the call completes.
            // It is refreshed in Init and again on every call event.
            Task.Run(async () => BisNumber = await CWebServicesManager.Instance.Toolkit.TWS_GetBisNumberAsync(ViewModelLocator.CurrentUser.Token.Guid, ViewModelLocator.CurrentUser.ServerInfos.SupervisedNumber));

        }
        #endregion

        #region PrivateMethod
        private bool isSearchCancelled(string searchValue)
        {
            lock (_cancellationTokenSources)
            {
                // The indexer throws for a value that has no entry. The exception is logged by the
                // caller's catch, and the result is not sent.
                return _cancellationTokenSources[searchValue].IsCancellationRequested;
            }
        }

        private EGuidType convertERuleFilterWhatTypeToEGuidType(ERuleFilterWhatType ruleFilterWhatType)
        {
            // search reaches this mapping only for types other than Action_CallBack,
            // Action_Transfert, ALL_Generic and Toolkit_ToGSM. Any type not listed here maps to
            // QUEUE.
            switch (ruleFilterWhatType)
            {
                case ERuleFilterWhatType.Action_Routing:
                    return EGuidType.CONTACT;
                case ERuleFilterWhatType.Condition_Calling_CallingNumber:
                    return EGuidType.USER;
                case ERuleFilterWhatType.Condition_CalledDDI_DDIBlock:
                    return EGuidType.FUNCTIONGROUP;
                default:
                    return EGuidType.QUEUE;
            }
        }

        private void onMakeCall(string number)
        {
            TaskMonitor.Create(async () => await onMakeCallAsync(number));
        }

        private async Task onMakeCallAsync(string number)
        {
            string numberToCall = number ?? ValueToSearch;
            await CActionCall.MakeCall.GoAsync(numberToCall);
        }

        private void onTransfer()
        {
            TaskMonitor.Create(onTransferAsync);
        }

        private async Task onTransferAsync()
        {
            // After the transfer, clearing the text schedules a blank search, which publishes null
            // results. onDivertAsync does the same after diverting.
            await CActionCall.SingleStepTransfer.GoAsync(ValueToSearch);
            ValueToSearch = null;
        }

        private void onDivert()
        {
            TaskMonitor.Create(onDivertAsync);
        }

        private async Task onDivertAsync()
        {
            await CActionCall.DivertCall.GoAsync(ValueToSearch);
            ValueToSearch = null;
        }

        private void _timerSearchingActivator_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stops itself so that Searching is raised once per search. The handler is reached
                // only if the search's finally block has not stopped this timer within 250 ms.
                _timerSearchingActivator.Stop();
                Searching = true;
            }
            catch (Exception error)
            {
                CLogger.Error(error);
            }
        }
        #endregion

        #region OnEvents
        private void onCallEvent(NotificationMessage<CGenericCCo[]> obj)
        {
            // Both flags are reset first, so an event with no CCo leaves them false. Only the
            // first CCo is examined.
            CanTransfer = false;
            CanDivert = false;

            if (obj.Content.Length > 0)
            {
                CGenericCCo cco = obj.Content[0];

                //On peut renvoyer si en sonnerie pour mon poste
                if (cco.m_ccoState == ECCoState.RINGING && cco.m_Connections[0].m_connectionDirection == EConnectionDirection.USER)
                {
                    CanDivert = true;
                }
                //A l'envers pour le transfert.
                if (cco.m_ccoState == ECCoState.HOLDING)
                {
                    if (cco.m_Connections.FirstOrDefault(u => u.m_currentState == EConnectionState.HELD) != null)
                    {
                        CanTransfer = true;
                    }
                }
                //On vide la recherche lorsque le correspondant est en attente.
                if (cco.m_Connections[0].m_currentState == EConnectionState.HELD && cco.m_Connections[0].m_connectionDirection == EConnectionDirection.THIRDPARTY)
                {
                    ValueToSearch = null;
                }

            }
            GetBisNumber();
        }
        #endregion
    }
}
