/*
 * Loads the user's phone queues in their saved order, wraps each as a CPhoneQueueExt and lets the
 * view change per-queue flags, order and forwarding rules. Flag and order commands turn the
 * current list into separator-joined guid strings and store them in ViewModelLocator.Parameters.
 * Rules live on the web service: after construction each queue's profile is fetched, and every
 * save, delete or activation replaces the queue's whole profile with the one the service returns.
 * All such results go through SetProfileInQueue, which assigns the profile through the dispatcher
 * helper because these handlers resume after awaited calls. The commands are created lazily on
 * first read of their property.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using BrideNor;

namespace DaldaLia.ViewModels.Preferences.Queues
{
    /// <summary>
    /// View model for per-queue preferences: visibility, external, custom-info flags, order and
    /// forwarding rules held on the web service.
    /// </summary>
    public class CQueueParameter : ViewModelBase
    {
        /// <summary>
        /// Created on first read by the getter, so the constructor's Add calls never meet a null
        /// collection.
        /// </summary>
        private ObservableCollection<CPhoneQueueExt> _phonesQueuesExt;
        public ObservableCollection<CPhoneQueueExt> PhonesQueuesExt
        {
            get
            {
                if (_phonesQueuesExt == null)
                    _phonesQueuesExt = new ObservableCollection<CPhoneQueueExt>();

                return _phonesQueuesExt;
            }
            set
            {
                _phonesQueuesExt = value;
            }
        }

        #region command

        public RelayCommand<string> Command_DeleteRule
        {
            get
            {
                if (_command_DeleteRule == null)
                {
                    // The false argument is MvvmLight's keepTargetAlive, so the command refers to
                    // its handler through a weak reference; the other commands here pass the same
                    // value.
                    _command_DeleteRule = new RelayCommand<string>(onDeleteRule, false);
                }

                return _command_DeleteRule;
            }
        }
        private RelayCommand<string> _command_DeleteRule;

        public RelayCommand<object> Command_SaveQueuesRule
        {
            get
            {
                if (_command_SaveQueuesRule == null)
                {
                    // Typed as object so the view can pass the queue as the command parameter;
                    // onSaveQueuesRule does nothing for a parameter that is not a CPhoneQueueExt.
                    _command_SaveQueuesRule = new RelayCommand<object>(onSaveQueuesRule, false);
                }

                return _command_SaveQueuesRule;
            }
        }
        private RelayCommand<object> _command_SaveQueuesRule;

        public RelayCommand Command_SetVisible
        {
            get
            {
                // With queues A, B and C where only B and C are hidden, the stored value becomes
                // "B;C", using each queue's PhoneQueue.Guid.
                return _command_SetVisible ?? (_command_SetVisible = new RelayCommand(
                 () =>
                 {
                     string output = string.Empty;
                     // Only hidden queues are written, joined with ';', so an empty string means
                     // every queue is displayed.
                     foreach (string queue in (PhonesQueuesExt.Where(u => u.IsDisplay == false)).Select(u => u.PhoneQueue.Guid))
                     {
                         // The first guid is added bare and every later one is prefixed with ';',
                         // so the string never starts with a separator.
                         output += output.Length < 1 ? queue : ";" + queue;
                     }

                     ViewModelLocator.Parameters.DisplayCallQueues.TypedValue = output;
                 }, false));
            }
        }
        private RelayCommand _command_SetVisible = null;

        public RelayCommand Command_SetCustomInfos
        {
            get
            {
                return _command_SetCustomInfos ?? (_command_SetCustomInfos = new RelayCommand(
                 () =>
                 {
                     string output = string.Empty;

                     // Unlike the visibility list, this one stores the queues that have the flag
                     // set, so an empty string means no queue shows custom info.
                     foreach (string queue in (PhonesQueuesExt.Where(u => u.IsDisplayCustomInfo == true)).Select(u => u.PhoneQueue.Guid))
                     {
                         output += output.Length < 1 ? queue : ";" + queue;
                     }

                     ViewModelLocator.Parameters.DisplayCustomsInfosQueues.TypedValue = output;
                 }, false));
            }
        }
        private RelayCommand _command_SetCustomInfos = null;

        public RelayCommand Command_SetExternal
        {
            get
            {
                return _command_SetExternal ?? (_command_SetExternal = new RelayCommand(
                 () =>
                 {
                     string output = string.Empty;
                     // Likewise only queues flagged as external are written, joined with ';'.
                     foreach (string queue in (PhonesQueuesExt.Where(u => u.IsExternal == true)).Select(u => u.PhoneQueue.Guid))
                     {
                         output += output.Length < 1 ? queue : ";" + queue;
                     }

                     ViewModelLocator.Parameters.DisplayExternalCallQueues.TypedValue = output;
                 }, false));
            }
        }
        private RelayCommand _command_SetExternal = null;

        public RelayCommand Command_DisplayQueuesOnCall
        {
            get
            {
                return _command_DisplayQueuesOnCall ?? (_command_DisplayQueuesOnCall = new RelayCommand(
                 () =>
                 {
                     // Stores an empty string in Alerts without reading any queue.
                     ViewModelLocator.Parameters.Alerts.TypedValue = "";
                 }, false));
            }
        }
        private RelayCommand _command_DisplayQueuesOnCall = null;


        public RelayCommand Command_ChangePosition
        {
            get
            {
                if (_command_ChangePosition == null)
                {
                    // Runs after the view has reordered PhonesQueuesExt, so the list order at that
                    // moment is the order saved.
                    _command_ChangePosition = new RelayCommand(onChangePosition, false);
                }

                return _command_ChangePosition;
            }
        }
        private RelayCommand _command_ChangePosition;

        #endregion

        public CPhoneQueueExt SelectedPhonesQueuesExt
        {
            get
            {
                return _selectedPhonesQueuesExt;
            }
            set
            {
                // The previous selection is kept so a reorder can restore it.
                _lastSelectedPhonesQueuesExt = _selectedPhonesQueuesExt;
                _selectedPhonesQueuesExt = value;
                RaisePropertyChanged("SelectedPhonesQueuesExt");
            }
        }
        /// <summary>
        /// Set only by the SelectedPhonesQueuesExt setter; when onChangePosition assigns it back,
        /// the setter swaps the two, so with current X and previous W the result is current W and
        /// previous X.
        /// </summary>
        private CPhoneQueueExt _lastSelectedPhonesQueuesExt;
        private CPhoneQueueExt _selectedPhonesQueuesExt;


        public RelayCommand<CRulesExt> Command_ActiveRules
        {
            get
            {
                if (_command_ActiveRules == null)
                    _command_ActiveRules = new RelayCommand<CRulesExt>(onActivateRule, false);

                return _command_ActiveRules;
            }
        }
        private RelayCommand<CRulesExt> _command_ActiveRules;

        #region methods

        /// <summary>
        /// Restores the selection from before the reorder, then stores the new order as
        /// comma-joined guids and refreshes the main queue display.
        /// </summary>
        private void onChangePosition()
        {
            this.SelectedPhonesQueuesExt = _lastSelectedPhonesQueuesExt;

            // Queues g1, g2, g3 in list order give "g1,g2,g3"; this value uses ',' while the flag
            // lists use ';'.
            ViewModelLocator.Parameters.CallQueuesPosition.TypedValue = string.Join(",", PhonesQueuesExt.Select(u => u.PhoneQueue.Guid));

            // Refreshes the main window's queue display so it takes up the new stored order.
            ViewModelLocator.Instance.Main.CallQueues.UpdateDisplay();
        }

        public CQueueParameter()
        {
            // Queues are listed in the order saved in CallQueuesPosition, then rules are loaded
            // asynchronously after construction.
            foreach (var queue in ViewModelLocator.Instance.Main.MyUser.PhoneQueues.OrderBy(u => u, new ReOrderCallQueues(ZenvoTec.CParameters.Instance.CallQueuesPosition.TypedValue)))
            {
                PhonesQueuesExt.Add(queue.ToPhoneQueueExt());
            }

            // Starts on the first queue, or null when the user has no queues.
            SelectedPhonesQueuesExt = PhonesQueuesExt.FirstOrDefault();


            // Not awaited, so the constructor returns at once and each queue keeps its current
            // profile until its rules arrive through SetProfileInQueue.
            updateQueuesRules();
        }

        /// <summary>
        /// Copies the rule being edited, attaches it to the queue and saves it; on success the edit
        /// form is cleared and the queue profile replaced with the returned one.
        /// </summary>
        private async void onSaveQueuesRule(object obj)
        {
            CPhoneQueueExt phoneQueueExt = obj as CPhoneQueueExt;

            if (phoneQueueExt != null)
            {
                // The rule is built from the edit form's EditRuleExt, and UserGuid is set to the
                // queue guid, the same key updateQueuesRules uses to match profiles to queues.
                CRule rule = ViewModelLocator.Instance.Preferences.Profiles.EditRuleExt.CopyObject<CRule, CRulesExt>();
                rule.UserGuid = phoneQueueExt.Guid;

                // A media file with neither guid nor owner guid is sent as no file at all.
                if (rule.ForwardMediaFile != null && string.IsNullOrEmpty(rule.ForwardMediaFile.Guid) && string.IsNullOrEmpty(rule.ForwardMediaFile.OwnerGuid))
                {
                    rule.ForwardMediaFile = null;
                }

                // The rule counts as date filtered if any of the day, hour or date range filters
                // is checked.
                rule.IsDateFiltered = ViewModelLocator.Instance.Preferences.Profiles.EditRuleExt.IsCheckDayFiltered ||
                                      ViewModelLocator.Instance.Preferences.Profiles.IsCheckHourFiltered ||
                                      ViewModelLocator.Instance.Preferences.Profiles.IsCheckRangeDateFiltered;


                // The service returns the queue's updated profile in Result; "TWS-CAL" is the same
                // first argument every rule call here passes.
                var resultProfile = await CWebServicesManager.Instance.Rules.TWS_SaveRuleAsync("TWS-CAL", null, ViewModelLocator.Instance.Main.MyUser.Token.Guid, rule);

                if (resultProfile.Ok)
                {
                    // The form is cleared only on success, so after a failed save the user's input
                    // is still there.
                    ViewModelLocator.Instance.Preferences.Profiles.ClearEditRuleExt();

                    SetProfileInQueue(phoneQueueExt, resultProfile.Result);
                }
                else
                {
                    // On failure the error is only logged and the queue's profile is left
                    // unchanged.
                    CLogger.Warn($"Règle non enregistré : {resultProfile.ErrorMessage}");
                }
            }
        }

        /// <summary>
        /// Fetches all profiles once, then the rules of each queue that has a profile, one request
        /// at a time; queues without a profile keep their current state.
        /// </summary>
        private async void updateQueuesRules()
        {
            // One request returns the profiles of all queues; if it fails, no queue is touched.
            var resultProfile = await CWebServicesManager.Instance.Rules.TWS_GetProfilesAsync(ViewModelLocator.CurrentUser.Token.Guid);

            if (resultProfile.Ok)
            {
                foreach (var queue in PhonesQueuesExt)
                {
                    // A profile belongs to a queue when its UserGuid equals the queue guid.
                    var profile = resultProfile.Result.FirstOrDefault(u => u.UserGuid == queue.Guid);
                    if (profile != null)
                    {
                        // Awaited inside the loop, so queues are loaded one request at a time; a
                        // failed or null result skips only that queue.
                        var resultRule = await CWebServicesManager.Instance.Rules.TWS_GetUserRulesAsync("TWS-CAL", profile.Guid, ViewModelLocator.CurrentUser.Token.Guid);
                        if (resultRule.Ok && resultRule.Result != null)
                        {
                            SetProfileInQueue(queue, resultRule.Result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the queue profile on the UI thread since callers resume after awaited web
        /// calls. When an error tuple is given, its message is attached to the matching rule of the
        /// new profile.
        /// </summary>
        private static void SetProfileInQueue(CPhoneQueueExt queue, CProfile resProfil, (string RuleGuid, string ErrorMessage) error = default)
        {
            // The wrapper is built on the calling thread; only the assignment to the queue runs
            // through the dispatcher.
            CProfileExt profileExt = new CProfileExt()
            {
                Guid = resProfil.Guid,
                Name = resProfil.Name,
                Profile = resProfil
            };

            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(
                                                                   new Action(() =>
                                                                   {
                                                                       queue.ProfileExt = profileExt;

                                                                       // The default tuple has a null RuleGuid, so calls
                                                                       // without an error argument only replace the
                                                                       // profile.
                                                                       if (error.RuleGuid != null)
                                                                       {
                                                                           // The rule is looked up in the new profile's
                                                                           // RulesExtList by guid, since the assignment above
                                                                           // has replaced the previous rule objects.
                                                                           CRulesExt rule = queue.ProfileExt.RulesExtList.FirstOrDefault(u => u.Guid == error.RuleGuid);

                                                                           if (rule != null && error.ErrorMessage != null)
                                                                           {
                                                                               rule.SetActivationRuleInfo(error.ErrorMessage);
                                                                           }
                                                                       }
                                                                   }));
        }


        /// <summary>
        /// Receives the guid of the rule to delete as the command parameter.
        /// </summary>
        private async void onDeleteRule(string guidRule)
        {
            // The queue is found as the one whose profile contains the rule; no match leaves it
            // null and the next line throws.
            CPhoneQueueExt phoneQueueExt = PhonesQueuesExt.FirstOrDefault(u => u.ProfileExt != null && u.ProfileExt.RulesExtList != null && u.ProfileExt.RulesExtList.Any(v => v.Guid == guidRule));
            // The profile guid comes from the queue found above, and the returned profile, without
            // the deleted rule, replaces the queue's profile; on failure nothing changes.
            CResult<CProfile> resultProfile = await CWebServicesManager.Instance.Rules.TWS_DeleteRuleAsync("TWS-CAL", phoneQueueExt.ProfileExt.Guid, ViewModelLocator.Instance.Main.MyUser.Token.Guid, guidRule);
            if (resultProfile.Ok)
            {
                SetProfileInQueue(phoneQueueExt, resultProfile.Result);
            }
        }

        private async void onActivateRule(CRulesExt rule)
        {
            // Same lookup as in onDeleteRule: the queue is the one whose profile holds a rule with
            // this guid.
            CPhoneQueueExt phoneQueueExt = PhonesQueuesExt.FirstOrDefault(u => u.ProfileExt != null && u.ProfileExt.RulesExtList != null && u.ProfileExt.RulesExtList.Any(v => v.Guid == rule.Guid));
            // The requested state is the opposite of the current one.
            var state = rule.ActivationState == ERuleActivationState.Activate ? ERuleActivationState.Deactivate : ERuleActivationState.Activate;

            // The in-progress text is set on the rule before the request, so it shows while the
            // call is pending.
            rule.RuleActivationInfo = state == ERuleActivationState.Deactivate ? Language.RuleActivationInProgress : Language.RuleDeactivationInProgress;
            // Sends the requested state for this rule within the queue's profile.
            CResult<CProfile> resultProfile = await CWebServicesManager.Instance.Rules.TWS_SetActivationStateAsync("TWS-CAL", phoneQueueExt.ProfileExt.Guid, ViewModelLocator.Instance.Main.MyUser.Token.Guid, rule.Guid, state);

            if (resultProfile.Ok && resultProfile.Result != null)
            {
                // The service's ErrorMessage is passed with the rule guid so SetProfileInQueue can
                // attach it to the same rule in the new profile; when the call fails or Result is
                // null, the profile is left as it was.
                SetProfileInQueue(phoneQueueExt, resultProfile.Result, (rule.Guid, resultProfile.ErrorMessage));
            }
        }

        #endregion
    }
}
