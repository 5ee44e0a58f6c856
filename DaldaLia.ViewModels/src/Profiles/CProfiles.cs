/*
 * Backs the screen where a user manages profiles, each with an out number, a device set and a list
 * of forwarding rules. Init lists the user's profiles as light items plus a trailing add
 * placeholder. Selecting one fetches the full profile from the server into SelectedProfileExt, and
 * the rule, phone and profile commands call web services and then take the server's returned
 * profile. Rule editing works on EditRuleExt through string and date projections that check start
 * against end. Three CSearch instances feed the target and filter lists through messenger results
 * keyed by search owner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using DorsaLix;
using DorsaLix.RaldaNo;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main;
using BrideNor;

namespace DaldaLia.ViewModels.Profiles
{
    /// <summary>
    /// Most state is shared through ViewModelLocator.Instance.Main.MyUser and
    /// ViewModelLocator.Parameters rather than held here. Many command handlers are async void, so
    /// callers cannot await them. Their results reach the view only through the property-change
    /// notifications raised once the server calls return.
    /// </summary>
    public class CProfiles : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Set to true for the whole of setActiveProfile, and cleared in its finally block whether
        /// activation succeeds or throws.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Holds one light item per profile in MyUser.Profiles, followed by a single CProfileAdd
        /// placeholder. onAddProfile inserts new profiles at Count - 1, so the placeholder has to
        /// stay last.
        /// </summary>
        private ObservableCollection<IProfileLight> _myProfilesLight;
        /// <summary>
        /// Replaced as a whole on each selection by setSelectedProfile. Its inner Profile is
        /// replaced again with the server's copy after a rule is saved, deleted or toggled.
        /// </summary>
        private CProfileExt _selectedProfileExt;
        /// <summary>
        /// Stays null until OutNumberList is first read. onAddPhone, onDeletePhone, savePhone and
        /// onSelectOutNumber read this field directly, so they depend on that read having happened.
        /// </summary>
        private ObservableCollection<IPhone> _outNumberList;
        /// <summary>
        /// Set back to null by setSelectedProfile, so the next read of OutSetList rebuilds it for
        /// the newly selected profile.
        /// </summary>
        private ObservableCollection<CGenericDeviceSet> _outSetList;
        /// <summary>
        /// Null whenever no rule is being edited. onCreateOrEditRule sets it and ClearEditRuleExt
        /// clears it. Several setters below dereference it without a null check.
        /// </summary>
        private CRulesExt _editRuleExt;
        private ObservableCollection<EForwardTypeOrigin> _forwardTypeOriginList;
        /// <summary>
        /// Filled once by the TimeList getter and then reused for the lifetime of the view model.
        /// </summary>
        private ObservableCollection<string> _timeList;
        private ObservableCollection<ERuleDaysOfWeek> _dayList;
        private ObservableCollection<CSearchSimpleResult> _forwardList;
        private CSearchSimpleResult _selectedForwardList;
        /// <summary>
        /// Used only by rename. Each call cancels the current source and replaces it, so at most
        /// one pending delay is ever left uncancelled.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        /// <summary>
        /// Written directly in several places to change the shown search text without running the
        /// SearchForwardTo setter, which would start a search.
        /// </summary>
        private string _searchForwardTo;
        /// <summary>
        /// The rule-target search. goSearchForwardTo pushes both the rule and the alerter text into
        /// this one instance, so both fill ForwardToList.
        /// </summary>
        private CSearch _search;
        private CSearch _searchFilterInclusive;
        private CSearch _searchFilterExclusive;
        private ObservableCollection<CSearchSimpleResult> _forwardToList;
        private CSearchSimpleResult _selectedForwardTo;
        private bool _isDisplayRuleFilter;
        /// <summary>
        /// Created on first read by defaultFilter(true). The same instance is passed to
        /// EditRuleExt.AddRuleFilter each time an inclusive filter message arrives; nothing here
        /// replaces it afterwards.
        /// </summary>
        private CRuleFilterExt _addFiltersInclusive;
        private CRuleFilterExt _addFiltersExclusive;
        private ObservableCollection<CSearchSimpleResult> _rulesFilterContactInclusive;
        private ObservableCollection<CSearchSimpleResult> _rulesFilterContactExclusive;
        /// <summary>
        /// The only input to canSetActivationState. onSetActivationState clears it, and
        /// activeRuleState sets it again once its server call ends.
        /// </summary>
        private bool _canActivateRules = true;
        private RelayCommand _command_AddProfile;
        private RelayCommand<string> _command_DeleteProfile;
        private RelayCommand<string> _command_SelectedProfile;
        private RelayCommand _command_ActiveProfile;
        private RelayCommand<string> _command_AddPhone;
        private RelayCommand<string> _command_DeletePhone;
        private RelayCommand _command_SelectOutNumber;
        private RelayCommand _command_SelectOutSet;
        private RelayCommand<CRulesExt> _command_SetActivationState;
        private RelayCommand<string> _command_DeleteRule;
        private RelayCommand<CRulesExt> _command_CreateOrEditRule;
        private RelayCommand _command_CancelEditRule;
        private RelayCommand _command_SaveRule;
        private CSearchSimpleResult _selectedAlerterForwardList;
        private string _searchAleterForwardTo;
        private CSearchSimpleResult _selectedAlerterForwardTo;
        private RelayCommand<EPresenceType> _command_ChangeUnifiedType;

        #endregion

        #region public properties

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<IProfileLight> MyProfilesLight
        {
            get => _myProfilesLight;
            set
            {
                _myProfilesLight = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The setter raises only its own change. setSelectedProfile raises the dependent Name,
        /// IsOneNumber and OutSetList notifications itself once a new value is in place.
        /// </summary>
        public CProfileExt SelectedProfileExt
        {
            get => _selectedProfileExt;
            set
            {
                _selectedProfileExt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Setting the name also schedules a debounced save through rename.
        /// </summary>
        public string Name
        {
            // Returns null when no profile is selected, or when the selected entry has no loaded
            // Profile, such as the placeholder.
            get => SelectedProfileExt?.Profile?.Name;
            set
            {
                // The setter expects both SelectedProfileExt and its Profile to be non-null, and
                // throws otherwise.
                SelectedProfileExt.Profile.Name = value;
                RaisePropertyChanged();
                
                // rename is not awaited. It returns at its first await, so typing is not blocked
                // while the one-second delay runs.
                rename();
            }
        }



        public ObservableCollection<IPhone> OutNumberList
        {
            get
            {
                // The build is started but not awaited. Server phones appear after the getter
                // returns.
                if (_outNumberList == null)
                    buildOutNumberList();

                return _outNumberList;
            }
            set
            {
                _outNumberList = value;
                RaisePropertyChanged();
            }
        }


        public bool IsOneNumber
        {
            get
            {
                // True only for a WelvoniaIP device matching the out number that is flagged as
                // one-number. In that case, new profiles start with OutSet "CTI".
                if (SelectedProfileExt != null && SelectedProfileExt.Profile != null &&
                        SelectedProfileExt.Profile.OutNumber != null)
                {
                    var device = ViewModelLocator.Instance.Main.MyUser.User.Devices.FirstOrDefault(u => u.Number == SelectedProfileExt.Profile.OutNumber);
                    if (device != null)
                        return device.Protocole == EProtocol.WelvoniaIP && device.IsOneNumber;
                }

                return false;
            }
        }

        public ObservableCollection<CGenericDeviceSet> OutSetList
        {
            get
            {
                // An empty list also triggers a rebuild. The fill is asynchronous, so the first
                // read can return an empty list that fills later.
                if (_outSetList == null || _outSetList.Count == 0)
                    buildOutSetListAsync();

                return _outSetList;
            }
            set
            {
                _outSetList = value;
                RaisePropertyChanged();
            }
        }

        public CRulesExt EditRuleExt
        {
            get => _editRuleExt;
            set
            {
                _editRuleExt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A new collection is built on every read. Its order is None, an optional disabled header,
        /// then Online, Busy, Absent and Offline each followed by its matching user presence
        /// messages, and last the calendar block. Enabled items carry an object array with the
        /// presence type and the state in Parameter. Message items also carry the presence Guid in
        /// CustomGuid.
        /// </summary>
        public ObservableCollection<CMenuItem> RulesPresencesItems
        {
            get
            {
                ObservableCollection<CMenuItem> result = new ObservableCollection<CMenuItem>
                {
                    new CMenuItem
                    {
                        // The None entry's Parameter holds only EPresenceType.None, with no second
                        // state element.
                        Text = Language.None, Parameter = new object[] { EPresenceType.None }
                    }
                };
                
                if (ViewModelLocator.Parameters.AuthorizedForwardPresenceOnline.TypedValue ||
                    ViewModelLocator.Parameters.AuthorizedForwardPresenceBusy.TypedValue ||
                    ViewModelLocator.Parameters.AuthorizedForwardPresenceAsbsent.TypedValue)
                {
                    // A disabled header row is added only when at least one TWS presence option
                    // follows it.
                    result.Add(new CMenuItem
                    {
                        Text = "TWS", IsEnabled = false, IsSelected = false
                    });
                }

                if (ViewModelLocator.Parameters.AuthorizedForwardPresenceOnline.TypedValue)
                {
                    result.Add(new CMenuItem
                    {
                        Text = LangHelper.GetString("ONLINE"), Style = "TwsPresenceStyle.Online", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.TWS, ETWSState.Online }
                    });

                    if (ViewModelLocator.Instance.Main.MyUser.UserPresences != null &&
                        ViewModelLocator.Instance.Main.MyUser.UserPresences.Count > 0)
                    {
                        // Where never returns null, so this check always passes. The loops below
                        // still run over each matching presence.
                        if (ViewModelLocator.Instance.Main.MyUser.UserPresences.Where(u =>
                                u.Presence.ToLower() == ETWSState.Online.ToString().ToLower()) != null)
                        {
                            // Matching lowers both the stored presence text and the enum name, so
                            // a presence stored as "ONLINE" or "online" matches ETWSState.Online.
                            foreach (var item in ViewModelLocator.Instance.Main.MyUser.UserPresences.Where(u =>
                                u.Presence.ToLower() == ETWSState.Online.ToString().ToLower()))
                            {
                                if (item != null)
                                    result.Add(new CMenuItem
                                        {
                                            Text = item.Message, Style = "TwsPresenceStyle.Online", IsEnabled = true,
                                            CustomGuid = item.Guid, Parameter = new object[] { EPresenceType.TWS, ETWSState.Online }
                                        });
                            }
                        }
                    }
                }

                // The Busy entry is followed by one entry for each user presence whose lowered
                // text equals the lowered Busy enum name, each styled as Busy.
                if (ViewModelLocator.Parameters.AuthorizedForwardPresenceBusy.TypedValue)
                {
                    result.Add(new CMenuItem
                    {
                        Text = LangHelper.GetString("BUSY"), Style = "TwsPresenceStyle.Busy", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.TWS, ETWSState.Busy }
                    });

                    if (ViewModelLocator.Instance.Main.MyUser.UserPresences != null &&
                        ViewModelLocator.Instance.Main.MyUser.UserPresences.Count > 0)
                    {
                        if (ViewModelLocator.Instance.Main.MyUser.UserPresences.Where(u =>
                                u.Presence.ToLower() == ETWSState.Online.ToString().ToLower()) != null)
                        {
                            foreach (var item in ViewModelLocator.Instance.Main.MyUser.UserPresences.Where(u =>
                                u.Presence.ToLower() == ETWSState.Busy.ToString().ToLower()))
                            {
                                if (item != null)
                                    result.Add(new CMenuItem
                                    {
                                        Text = item.Message,
                                        Style = "TwsPresenceStyle.Busy",
                                        IsEnabled = true,
                                        CustomGuid = item.Guid,
                                        Parameter = new object[] { EPresenceType.TWS, ETWSState.Busy }
                                    });
                            }
                        }
                    }
                }
                
                if (ViewModelLocator.Parameters.AuthorizedForwardPresenceAsbsent.TypedValue)                
                {
                    result.Add(new CMenuItem
                    {
                        Text = LangHelper.GetString("ABSENT"), Style = "TwsPresenceStyle.Absent", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.TWS, ETWSState.Absent }
                    });

                    // These loops skip a null UserPresences, like the Online and Busy branches.
                    if (ViewModelLocator.Instance.Main.MyUser.UserPresences != null)
                    foreach (var item in ViewModelLocator.Instance.Main.MyUser.UserPresences.Where(u =>
                        u.Presence.ToLower() == ETWSState.Absent.ToString().ToLower()))
                    {
                        if (item != null)
                            result.Add(new CMenuItem
                            {
                                Text = item.Message, Style = "TwsPresenceStyle.Absent", IsEnabled = true,
                                CustomGuid = item.Guid, Parameter = new object[] { EPresenceType.TWS, ETWSState.Absent }
                            });
                    }
                }
                
                // Offline entries use the default presence style, not a state-specific one.
                if (ViewModelLocator.Parameters.AuthorizedForwardPresenceOffline.TypedValue)
                {
                    result.Add(new CMenuItem
                    {
                        Text = LangHelper.GetString("OFFLINE"), Style = "TwsPresenceStyle.Default", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.TWS, ETWSState.Offline }
                    });

                    if (ViewModelLocator.Instance.Main.MyUser.UserPresences != null)
                    foreach (var item in ViewModelLocator.Instance.Main.MyUser.UserPresences.Where(u =>
                        u.Presence.ToLower() == ETWSState.Offline.ToString().ToLower()))
                    {
                        if (item != null)
                            result.Add(new CMenuItem
                            {
                                Text = item.Message, Style = "TwsPresenceStyle.Default", IsEnabled = true,
                                CustomGuid = item.Guid, Parameter = new object[] { EPresenceType.TWS, ETWSState.Offline }
                            });
                    }
                }

                // The calendar block is a disabled header plus four fixed states. No user presence
                // messages are added under it.
                if (ViewModelLocator.Parameters.AuthorizedForwardPresenceCalendar.TypedValue)
                {
                    result.Add(new CMenuItem
                    {
                        Text = Language.Calendar, IsEnabled = false, IsSelected = false
                    });
                    result.Add(new CMenuItem
                    {
                        Text = Language.Calendar_Free, Style = "CalendarStyle.Free", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.Calendar, ECalendarState.Free }
                    });
                    result.Add(new CMenuItem
                    {
                        Text = Language.Calendar_Busy, Style = "CalendarStyle.Busy", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.Calendar, ECalendarState.Busy }
                    });
                    result.Add(new CMenuItem
                    {
                        Text = Language.Calendar_Tentative, Style = "CalendarStyle.Tentative", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.Calendar, ECalendarState.Tentative }
                    });
                    result.Add(new CMenuItem { Text = Language.Calendar_OutOfOffice, Style = "CalendarStyle.OutOfOffice", IsEnabled = true,
                        Parameter = new object[] { EPresenceType.Calendar, ECalendarState.OutOfOffice }
                    });
                }

                return result;
            }
        }

        /// <summary>
        /// For example, with RulesForbiddenPrefixNumber "00;+44" the text is the default message, a
        /// line break, the prohibited-prefix label and "00 ,+44". With no prefixes set, only the
        /// default message is shown.
        /// </summary>
        public string TooltipRuleForwardNumber
        {
            get
            {
                var result = Language.DefaultForwardNumber??"";
                // Prefixes are stored separated by ";" and are shown separated by commas.
                if (!string.IsNullOrEmpty(ViewModelLocator.Parameters.RulesForbiddenPrefixNumber.TypedValue))
                {
                    result += $"{Environment.NewLine}{Language.FollowingPrefixProhibited} {ViewModelLocator.Parameters.RulesForbiddenPrefixNumber.TypedValue.Replace(";", " ,")}";
                }

                return result;
            }
        }

        /// <summary>
        /// Unlike ForwardTypeOriginList, this list is not cached. It is computed again from the
        /// current authorizations and parameters on each read.
        /// </summary>
        public ObservableCollection<EForwardTypeShort> ForwardTypeShortList
        {
            get
            {
                // The empty collection is replaced in both branches below by the list returned
                // from CRuleForwardPBXLimit.
                var result = new ObservableCollection<EForwardTypeShort>();
                // Users with TWS_RUL are limited as if on an IP PBX; other users are limited by
                // their own PBX type.
                if (ViewModelLocator.Instance.Main.MyUser.Authorizations.TWS_RUL)
                {
                    result = CRuleForwardPBXLimit.ForwardTypeShortListByPBX( EPbxType.IP, ViewModelLocator.Parameters.AuthorizedForwardTypeImmediate.TypedValue,
                        ViewModelLocator.Parameters.AuthorizedForwardTypeBusy.TypedValue,
                        ViewModelLocator.Parameters.AuthorizedForwardTypeNoAnswer.TypedValue,
                        ViewModelLocator.Parameters.AuthorizedCurrentDevice.TypedValue);
                }
                else
                {
                    result = CRuleForwardPBXLimit.ForwardTypeShortListByPBX(
                        ViewModelLocator.Instance.Main.MyUser.UserProfile.PbxType,
                        ViewModelLocator.Parameters.AuthorizedForwardTypeImmediate.TypedValue,
                        ViewModelLocator.Parameters.AuthorizedForwardTypeBusy.TypedValue,
                        ViewModelLocator.Parameters.AuthorizedForwardTypeNoAnswer.TypedValue,
                        ViewModelLocator.Parameters.AuthorizedCurrentDevice.TypedValue);
                }

                return result;
            }
        }

        /// <summary>
        /// Cached after the first read. Parameter or authorization changes made later are not
        /// picked up unless the setter replaces the list.
        /// </summary>
        public ObservableCollection<EForwardTypeOrigin> ForwardTypeOriginList
        {
            get
            {
                if (_forwardTypeOriginList == null)
                {
                    _forwardTypeOriginList = new ObservableCollection<EForwardTypeOrigin>();
                    if (ViewModelLocator.Instance.Main.MyUser.Authorizations.TWS_RUL)
                    {
                        _forwardTypeOriginList = CRuleForwardPBXLimit.ForwardTypeOriginList(EPbxType.IP,
                            ViewModelLocator.Parameters.AuthorizedForwardOriginAll.TypedValue,
                            ViewModelLocator.Parameters.AuthorizedForwardOriginInternal.TypedValue,
                            ViewModelLocator.Parameters.AuthorizedForwardOriginExternal.TypedValue);
                    }
                    else
                    {
                        _forwardTypeOriginList = CRuleForwardPBXLimit.ForwardTypeOriginList(
                            ViewModelLocator.Instance.Main.MyUser.UserProfile.PbxType,
                            ViewModelLocator.Parameters.AuthorizedForwardOriginAll.TypedValue,
                            ViewModelLocator.Parameters.AuthorizedForwardOriginInternal.TypedValue,
                            ViewModelLocator.Parameters.AuthorizedForwardOriginExternal.TypedValue);
                    }
                }

                return _forwardTypeOriginList;
            }
            set
            {
                _forwardTypeOriginList = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<string> TimeList
        {
            get
            {
                if (_timeList == null)
                {
                    _timeList = new ObservableCollection<string>();
                    // Builds 96 entries from "00:00" to "23:45" in 15-minute steps. Inside the
                    // loop i is always below 24, so the inner test always passes.
                    for (int i = 0; i < 24; i++)
                    {
                        string hour = "";
                        string item = "";
                       
                            // m takes the values 0, 15, 30 and 45, so for i = 9 the entries are
                            // "09:00", "09:15", "09:30" and "09:45".
                            for (int m = 0; m < 60; m += 15)
                            {
                                if (m == 0 || i < 24)
                                {
                                    // Hours below 10 get a leading zero, so every entry is five
                                    // characters, which is the form convertHourMinStringToDatetime
                                    // splits on ":".
                                    if (i < 10)
                                        hour = "0" + i.ToString();
                                    else
                                        hour = i.ToString();
                                    if (m == 0)
                                        item = hour + ":00";
                                    else
                                        item = hour + ":" + m.ToString();
                                    _timeList.Add(item);
                                }
                            }
                        
                    }
                }

                return _timeList;
            }
        }

        /// <summary>
        /// With no rule being edited, the getter returns the first TimeList entry, "00:00".
        /// Otherwise it returns the start time rounded down to the quarter hour.
        /// </summary>
        public string TimeStartHour
        {
            get
            {
                if (EditRuleExt == null)
                    return TimeList.First();
       
                // A start of 08:07 is shown as "08:00", which matches a TimeList entry.
                return convertDateTimeToHourMinString(EditRuleExt.TimeStartDate);
            }
            // The time setters raise no change notification themselves. The rounded string is read
            // again only when another notification for the property is raised.
            set
            {
                
                // This setter assumes EditRuleExt is set. Only the getter guards against null.
                EditRuleExt.TimeStartDate = convertHourMinStringToDatetime(EditRuleExt.TimeStartDate, value);
            }
        }

        /// <summary>
        /// The end time is rounded up, so an end of 23:59:59 is shown as "24:00". That string is
        /// not one of the TimeList entries.
        /// </summary>
        public string TimeEndHour
        {
            get
            {
                if (EditRuleExt == null)
                    return TimeList.First();

                // Passing false selects round-up. For example, 17:52 becomes "18:00" and 17:30
                // stays "17:30".
                return convertDateTimeToHourMinString(EditRuleExt.TimeEndDate, false);
            }
            set
            {   
                EditRuleExt.TimeEndDate = convertHourMinStringToDatetime(EditRuleExt.TimeEndDate, value);
            }
        }

        /// <summary>
        /// With no rule being edited, the getter returns the current moment, so a bound date picker
        /// shows today.
        /// </summary>
        public DateTime DateStartDay
        {
            get
            {
                // DateStartDay and DateEndDay both return only the date part of the stored value.
                // The time of day is shown by the hour properties.
                if (EditRuleExt == null)
                    return DateTime.Now;

                return EditRuleExt.DateStart.Date;
            }
            set
            {
                if (EditRuleExt != null)
                {
                    // Only the calendar day changes; the existing time of day is kept.
                    var datestart = new DateTime(value.Year, value.Month, value.Day, EditRuleExt.DateStart.Hour, EditRuleExt.DateStart.Minute, EditRuleExt.DateStart.Second, EditRuleExt.DateStart.Millisecond, DateTimeKind.Local);
                    // The new start is applied only if it stays strictly before DateEnd. Otherwise
                    // the change is dropped, and RaisePropertyChanged makes the control fall back
                    // to the stored value.
                    if (EditRuleExt.DateEnd > datestart)
                        EditRuleExt.DateStart = datestart;
                    
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Returns an empty string, not "00:00", when no rule is being edited. The DateStartHour
        /// setter has no such guard.
        /// </summary>
        public string DateStartHour
        {
            get
            {
                if (EditRuleExt == null)
                    return String.Empty;

                return convertDateTimeToHourMinString(EditRuleExt.DateStart);
            }
            set
            {
                // The date part of DateStart is kept. For example, with DateStart on day D and
                // DateEnd at D 18:00, the value "19:00" gives D 19:00, which is not before
                // DateEnd, so it is dropped.
                var dateStart = convertHourMinStringToDatetime(EditRuleExt.DateStart, value);

                // The start hour follows the same rule as the start day: the value is dropped
                // unless it stays before DateEnd.
                if (EditRuleExt.DateEnd > dateStart)
                    EditRuleExt.DateStart = dateStart;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The end-day setter mirrors the start-day setter: only the calendar day of DateEnd
        /// changes, and only while DateEnd stays strictly after DateStart.
        /// </summary>
        public DateTime DateEndDay
        {
            get
            {
                if (EditRuleExt == null)
                    return DateTime.Now;

                return EditRuleExt.DateEnd.Date;
            }
            set
            {
                if (EditRuleExt != null)
                {
                    var dateEnd = new DateTime(value.Year, value.Month, value.Day, EditRuleExt.DateEnd.Hour, EditRuleExt.DateEnd.Minute, EditRuleExt.DateEnd.Second, EditRuleExt.DateEnd.Millisecond, DateTimeKind.Local);
                    // The end is accepted only when it is after DateStart. Otherwise DateEnd is
                    // assigned back to itself and the property is re-raised, so the picker returns
                    // to the stored value.
                    if (EditRuleExt.DateStart < dateEnd)
                        EditRuleExt.DateEnd = dateEnd;
                    else
                        EditRuleExt.DateEnd = EditRuleExt.DateEnd;

                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Shows DateEnd rounded up to the quarter hour, so an end of 17:52 shows as "18:00".
        /// </summary>
        public string DateEndHour
        {
            get
            {
                if (EditRuleExt == null)
                    return String.Empty;

                return convertDateTimeToHourMinString(EditRuleExt.DateEnd, false);
            }
            set
            {
                // The value "24:00" becomes 23:59:59.999 on DateEnd's own date, so picking 24:00
                // keeps the range inside that day.
                var dateEnd = convertHourMinStringToDatetime(EditRuleExt.DateEnd, value);

                // The end hour is ignored unless it is after DateStart.
                if (EditRuleExt.DateStart < dateEnd)
                    EditRuleExt.DateEnd = dateEnd;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty collection on first read. The setter replaces it without raising a
        /// change notification.
        /// </summary>
        public ObservableCollection<ERuleDaysOfWeek> DayList
        {
            get
            {
                if (_dayList == null)
                    _dayList = new ObservableCollection<ERuleDaysOfWeek>();

                return _dayList;
            }
            set => _dayList = value;
        }

        /// <summary>
        /// Built once with fixed token entries: the voice mail entry first, the simple voice mail
        /// entry only for TWS_RUL users, and the out number entry last. Authorization changes made
        /// later are not reflected.
        /// </summary>
        public ObservableCollection<CSearchSimpleResult> ForwardList
        {
            get
            {
                if (_forwardList == null)
                {
                    _forwardList = new ObservableCollection<CSearchSimpleResult>();
                    _forwardList.Add(new CSearchSimpleResult
                    {
                        DisplayName = Language.VoiceMail,
                        Number = "vmNumber"
                    });
                    if (ViewModelLocator.Instance.Main.MyUser.Authorizations.TWS_RUL)
                    {
                        _forwardList.Add(new CSearchSimpleResult
                        {
                            DisplayName = Language.SimpleVoiceMail,
                            Number = "noFwdNbrSoClear"
                        });
                    }
                    _forwardList.Add(new CSearchSimpleResult
                    {
                        DisplayName = Language.OutNumber,
                        Number = "outNumber"
                    });
                }

                return _forwardList;
            }
        }


        public CSearchSimpleResult SelectedAlerterForwardList
        {
            get => _selectedAlerterForwardList;
            set
            {
                _selectedAlerterForwardList = value;
				// These setters assume a non-null value. Passing null throws before any field is
				// changed.
				_searchAleterForwardTo = value.DisplayName;
				RaisePropertyChanged("SearchAlerterForwardTo");
				// The chosen number is written into the shared parameter. Init reads that
				// parameter back to seed SelectedAlerterForwardTo.
				ViewModelLocator.Parameters.AlerterForwardNumber.TypedValue = value.Number;
            }
        }

         /// <summary>
         /// Besides a non-null value, this setter also needs EditRuleExt to be set, because it
         /// writes the token into the rule under edit.
         /// </summary>
         public CSearchSimpleResult SelectedForwardList
        {
            get => _selectedForwardList;
            set
            {
                
                _selectedForwardList = value;
				_searchForwardTo = value.DisplayName;
				// Picking a fixed target stores its token, such as "vmNumber", as the forward
				// number.
				EditRuleExt.ForwardNumber = value.Number;
				// ForwardNumber is one of the inputs of canSaveRule, so the Save button's enabled
				// state is refreshed after it changes.
				Command_SaveRule.RaiseCanExecuteChanged();
				RaisePropertyChanged("SearchForwardTo");
            }
        }



        #endregion

        #region public commandes

        /// <summary>
        /// Rebuilt on each read and raised again after a profile is added, deleted or activated.
        /// Each item gets a new RelayCommand, and the profile Guid travels as the command
        /// parameter.
        /// </summary>
        public ObservableCollection<IMenuItem> ProfilesMenuItems
        {
            get
            {
                ObservableCollection<IMenuItem> list = new ObservableCollection<IMenuItem>();
                // The CProfileAdd placeholder is left out by its blank Guid.
                foreach (var item in MyProfilesLight.Where(u => !string.IsNullOrWhiteSpace(u.Guid)))
                {
                    // IsSelected on a menu item mirrors the profile's IsActive flag, so the menu
                    // marks the active profile, not the one open for editing.
                    list.Add(new CMenuItem
                    {
                        Text = item.Name,
                        Parameter = item.Guid,
                        IsSelected = item.IsActive,
                        Command = new RelayCommand<CMenuItem>(onActiveProfileByMenu)
                    });
                }

                return list;
            }
        }

        public string SearchForwardTo
        {
            get => _searchForwardTo;
            set
            {
                _searchForwardTo = value;
                // The text is sent to Search.ValueToSearch. Matches come back later through the
                // SEARCH_RESULTS message for the Rule owner and land in ForwardToList.
                goSearchForwardTo(_searchForwardTo);

                // Only a purely numeric entry is taken as the forward number. Any other text only
                // drives the search.
                if (value.IsNumber())
                {
                    EditRuleExt.ForwardNumber = value;
                    Command_SaveRule.RaiseCanExecuteChanged();
                }

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Uses the same Search instance as SearchForwardTo, so alerter lookups also fill
        /// ForwardToList. Typing here does not change the alerter parameter; only a picked result
        /// does.
        /// </summary>
        public string SearchAlerterForwardTo
        {
            get => _searchAleterForwardTo;
            set
            {
                _searchAleterForwardTo = value;
                // Unlike SearchForwardTo, numeric text typed here is not stored directly as a
                // number.
                goSearchForwardTo(_searchAleterForwardTo);

                RaisePropertyChanged();
            }
        }



        /// <summary>
        /// Created on first read with the Rule owner. The constructor calls Init on it once, after
        /// Init of the view model has run.
        /// </summary>
        public CSearch Search
        {
            get
            {
                if (_search == null)
                    _search = new CSearch(ESearchOwner.Rule, false, false);
                return _search;
            }
            set
            {
				_search = value;


				RaisePropertyChanged();
            }
        }

        public CSearch SearchFilterInclusive
        {
            get
            {
                if (_searchFilterInclusive == null) _searchFilterInclusive = new CSearch(ESearchOwner.RuleFilter, false, false);
                return _searchFilterInclusive;
            }
            set
            {
                _searchFilterInclusive = value;
                RaisePropertyChanged();
            }
        }

        public CSearch SearchFilterExclusive
        {
            get
            {
                if (_searchFilterExclusive == null) _searchFilterExclusive = new CSearch(ESearchOwner.RuleExcludeFilter, false, false);
                return _searchFilterExclusive;
            }
            set
            {
                _searchFilterExclusive = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Returns an empty string when no rule is being edited, but the setter expects EditRuleExt
        /// to be set.
        /// </summary>
        public string EditRuleNameExt
        {
            get
            {
                if (EditRuleExt != null)
                    return EditRuleExt.Name;
                return String.Empty;
            }
            set
            {
                // The name is one of the inputs of canSaveRule, so Save is re-evaluated after each
                // change.
                EditRuleExt.Name = value;
                Command_SaveRule.RaiseCanExecuteChanged();
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<CSearchSimpleResult> ForwardToList
        {
            get
            {
                if (_forwardToList == null)
                    _forwardToList = new ObservableCollection<CSearchSimpleResult>();
                return _forwardToList;
            }
            set
            {
                _forwardToList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// When the value is null or a NotUseful row, the setter does nothing and raises nothing,
        /// so the previous selection and forward number stay as they were.
        /// </summary>
        public CSearchSimpleResult SelectedForwardTo
        {
            get => _selectedForwardTo;
            set
            {
                // NotUseful rows are message rows and are never applied as a target.
                if (value != null && value.Type != ERuleFilterWhatType.NotUseful)
                {
                    _selectedForwardTo = value;
                    setInForwardNumber(value);
                    RaisePropertyChanged();
                }
            }
        }


        public CSearchSimpleResult SelectedAlerterForwardTo
        {
            get => _selectedAlerterForwardTo;
            set
            {
                if (value != null && value.Type != ERuleFilterWhatType.NotUseful)
                {
                    _selectedAlerterForwardTo = value;
                    setInAlerterForwardNumber(value);
                    RaisePropertyChanged();
                }
            }
        }


        /// <summary>
        /// Returns false when no rule is being edited. The setter, however, dereferences
        /// EditRuleExt directly.
        /// </summary>
        public bool IsCheckHourFiltered
        {
            get
            {
                if (EditRuleExt == null)
                    return false;

                return EditRuleExt.IsHourFiltered;
            }
            set
            {
                // True only when hour filtering goes from off to on. Only then is an all-day
                // window (00:00:00 to 23:59:59) replaced with a default of 08:00 to 18:00.
                bool change = EditRuleExt.IsHourFiltered != value && !EditRuleExt.IsHourFiltered;
                EditRuleExt.IsHourFiltered = value;
				if (change)
				{
					if (EditRuleExt.TimeEndDate.Hour == 23 &&
					    EditRuleExt.TimeEndDate.Minute == 59 &&
					    EditRuleExt.TimeEndDate.Second == 59 &&
					    EditRuleExt.TimeStartDate.Hour == 0 &&
					    EditRuleExt.TimeStartDate.Minute == 0 &&
					    EditRuleExt.TimeStartDate.Second == 0)
					{
						// These two values are built with DateTimeKind.Unspecified.
						// convertDateTimeToHourMinString converts only Utc values, so they are
						// shown as 18:00 and 08:00 unchanged.
						EditRuleExt.TimeEndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 18, 0, 0);
						EditRuleExt.TimeStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
						// RaiseTimes lets the rule object notify its own bindings. The two calls
						// below refresh the string projections held on this view model.
						EditRuleExt.RaiseTimes();
			
						RaisePropertyChanged(nameof(TimeEndHour));
						RaisePropertyChanged(nameof(TimeStartHour));
					}
				}

				RaisePropertyChanged();
            }
        }

        public bool IsCheckRangeDateFiltered
        {
            get
            {
                if (EditRuleExt == null)
                    return false;

                return EditRuleExt.IsRangeDateFiltered;
            }
            set
            {
                // The flag is stored first. The unset-date check below does not look at value, so
                // it seeds the range whether the box is being checked or unchecked.
                EditRuleExt.IsRangeDateFiltered = value;

                // A DateStart within 24 hours of 1901-01-01 (local time) is treated as unset. In
                // that case the range is seeded with today 08:00 to 18:00 before the user edits
                // it.
                var timeOfEpoch = new DateTime(1901, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // A DateStart left at DateTime.MinValue is far more than 24 hours from this
                // reference point, so it is treated as set and is not seeded.
                var epoch = timeOfEpoch.ToLocalTime();
                long tick = this.EditRuleExt.DateStart.Ticks - epoch.Ticks;
                // The absolute difference is taken so that a DateStart slightly before the
                // reference point, caused by the local offset, also counts as unset.
                tick = tick < 0 ? -tick : tick;
                var ts = new TimeSpan(tick);
                if (ts.TotalHours < 24)
                {
                    var now = DateTime.Now;

                    EditRuleExt.DateEnd = new DateTime(now.Year, now.Month, now.Day, 18, 0, 0, DateTimeKind.Local);
                    EditRuleExt.DateStart = new DateTime(now.Year, now.Month, now.Day, 8, 0, 0, DateTimeKind.Local);
                    EditRuleExt.RaiseDates();

                    RaisePropertyChanged(nameof(DateEndDay));
                    RaisePropertyChanged(nameof(DateStartHour));
                    RaisePropertyChanged(nameof(DateEndHour));
                    RaisePropertyChanged(nameof(DateStartDay));
                }

                RaisePropertyChanged();
            }
        }

        public bool IsDisplayRuleFilter
        {
            get => _isDisplayRuleFilter;
            set
            {
                _isDisplayRuleFilter = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Lists the localized name of every ERuleFilterWhatType except NotUseful and Contact,
        /// looked up with LangHelper by enum name. A new collection is built on each read.
        /// </summary>
        public ObservableCollection<string> RuleWhatType
        {
            get
            {
                var result = new ObservableCollection<string>();

                // Enum.GetValues returns the values in ascending numeric order, which gives the
                // order of the list.
                foreach (var whatType in Enum.GetValues(typeof(ERuleFilterWhatType)))
                {
                    if ((ERuleFilterWhatType)whatType != ERuleFilterWhatType.NotUseful &&
                        (ERuleFilterWhatType)whatType != ERuleFilterWhatType.Contact)
                        result.Add(LangHelper.GetString(whatType.ToString()));
                }

                return result;
            }
        }
        
        /// <summary>
        /// Created on first read as an include filter. A null assigned through the setter is
        /// replaced by a new default filter on the next read.
        /// </summary>
        public CRuleFilterExt AddFiltersInclusive
        {
            get
            {
                if (_addFiltersInclusive == null)
                    _addFiltersInclusive = defaultFilter(true);

                return _addFiltersInclusive;
            }
            set
            {
                _addFiltersInclusive = value;
                RaisePropertyChanged();
            }
        }

        public CRuleFilterExt AddFiltersExclusive
        {
            get
            {
                if (_addFiltersExclusive == null)
                    _addFiltersExclusive = defaultFilter(false);
                return _addFiltersExclusive;
            }
            set
            {
                _addFiltersExclusive = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reads as null only if AddFiltersInclusive is null, which the lazy getter prevents.
        /// </summary>
        public string RuleFilterInclusiveWhatType
        {
            get => AddFiltersInclusive?.WhatTypeExt;
            set
            {
                // WhatType is read after WhatTypeExt has been assigned, so the inclusive search is
                // pointed at the filter's type as it stands after this assignment.
                AddFiltersInclusive.WhatTypeExt = value;

                // The search text is cleared so that the results of the old type do not remain
                // listed under the new one.
                SearchFilterInclusive.RuleFilterWhatType = AddFiltersInclusive.WhatType;
                SearchFilterInclusive.ValueToSearch = String.Empty;
                RaisePropertyChanged();
            }
        }

        public string RuleFilterExclusiveWhatType
        {
            get => AddFiltersExclusive?.WhatTypeExt;
            set
            {
                AddFiltersExclusive.WhatTypeExt = value;

                SearchFilterExclusive.RuleFilterWhatType = AddFiltersExclusive.WhatType;
                SearchFilterExclusive.ValueToSearch = String.Empty;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Filled on the UI thread by setFilterContactsToSearchResult, which clears it before each
        /// fill.
        /// </summary>
        public ObservableCollection<CSearchSimpleResult> RulesFilterContactInclusive
        {
            get
            {
                if (_rulesFilterContactInclusive == null)
                    _rulesFilterContactInclusive = new ObservableCollection<CSearchSimpleResult>();
                return _rulesFilterContactInclusive;
            }
            set
            {
                _rulesFilterContactInclusive = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<CSearchSimpleResult> RulesFilterContactExclusive
        {
            get
            {
                if (_rulesFilterContactExclusive == null)
                    _rulesFilterContactExclusive = new ObservableCollection<CSearchSimpleResult>();
                return _rulesFilterContactExclusive;
            }
            set
            {
                _rulesFilterContactExclusive = value;
                RaisePropertyChanged();
            }
        }

        #region RelayCommand

        /// <summary>
        /// Each command is created on first access and then cached in its field, so bindings keep
        /// getting the same instance.
        /// </summary>
        public RelayCommand Command_AddProfile =>
            _command_AddProfile ?? (_command_AddProfile = new RelayCommand(onAddProfile));

        /// <summary>
        /// For example, with two profiles and the placeholder, the count is 3, so the first
        /// candidate name is the Profile label followed by 3. If the save fails, the list is left
        /// as it was.
        /// </summary>
        private async void onAddProfile()
        {
            // The count of MyProfilesLight includes the placeholder. getProfilName steps upward
            // past names already taken, compared case-insensitively.
            var profileName = getProfilName(MyProfilesLight.Count);

            // IsOneNumber is computed from the profile currently selected, not from the profile
            // being created.
            var resProfile = await CWebServicesManager.Instance.Rules.TWS_SaveProfileAsync(
                ViewModelLocator.Instance.Main.MyUser.Token.Guid, new CProfile
                {
                    Name = profileName,
                    OutSet = IsOneNumber ? "CTI" : null
                });
            // Only a successful save changes the local list. The Guid and Name come from the
            // server's result.
            if (resProfile.Ok)
            {
                // All items are cleared first so that setSelectedProfile, which takes the first
                // item with IsSelected, loads the new profile.
                MyProfilesLight.ForEach(p => p.IsSelected = false);
                // The new profile is inserted before the last item, because Init always appends
                // the CProfileAdd placeholder at the end of the list.
                MyProfilesLight.Insert(MyProfilesLight.Count - 1, new CProfileLight
                {
                    Guid = resProfile.Result.Guid,
                    Name = resProfile.Result.Name,
                    IsDefault = false,
                    IsSelected = true
                });

                setSelectedProfile();
                RaisePropertyChanged(nameof(ProfilesMenuItems));
            }
        }

        /// <summary>
        /// Names are compared case-insensitively, so an existing profile named with the same
        /// letters in other case blocks the candidate. On any exception the bare Profile label is
        /// returned.
        /// </summary>
        private string getProfilName(int count)
        {
            try
            {
                // The candidate is the localized Profile label with the number appended directly,
                // with no space.
                string name = $"{Language.Profile}{count}";
                // Only real profiles are compared; the add placeholder is excluded.
                if (MyProfilesLight.Where(u => u is CProfileLight).Any(u => u.Name.ToLower() == name.ToLower()))
                {
                    // Recursion continues until a free index is found. With names 2 and 3 already
                    // used and a starting count of 2, the result is Profile4.
                    name = getProfilName(count += 1);
                }

                return name;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return Language.Profile;
            }
        }
        

        public RelayCommand<string> Command_DeleteProfile =>
            _command_DeleteProfile ?? (_command_DeleteProfile = new RelayCommand<string>(onDeleteProfile));

        /// <summary>
        /// The server delete runs first. Only after it succeeds are the light item and the cached
        /// profile removed locally, inside deleteProfile.
        /// </summary>
        private async void onDeleteProfile(string guid)
        {
            try
            {
                // Profiles are looked up by Guid equality, so the first light item with that Guid
                // is the one deleted.
                var profileLight = MyProfilesLight.FirstOrDefault(p => p.Guid == guid);
                if (profileLight != null)
                {
                    await deleteProfile(guid, profileLight);
                }

                // This runs after the delete even when the profile was not found. If the delete
                // succeeded, the instance has already been removed from the list but is still in
                // scope.
                if (profileLight.IsActive)
                {
                    // When the active profile is deleted, the default profile is reactivated. If
                    // it was also selected, it is selected too.
                    var profile = MyProfilesLight.FirstOrDefault(p => p.IsDefault);
                    // The default profile is read after the deletion. Its Guid is copied onto the
                    // CProfileExt, and the server fetch made here is used only to get that Guid.
                    var profileExt = await getProfileExtByProfileLight(profile);

                    // Passing IsSelected as thenSelected moves the selection to the default
                    // profile only when the deleted profile was also selected.
                    setActiveProfile(profileExt.Guid, profileLight.IsSelected);
                }
                else if (profileLight.IsSelected)
                {
                    // Only the selection moves to the default profile. Activation is left
                    // unchanged because the deleted profile was not active.
                    MyProfilesLight.ForEach(p => p.IsSelected = p.IsDefault);
                    setSelectedProfile();
                }
                RaisePropertyChanged(nameof(ProfilesMenuItems));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public RelayCommand<string> Command_SelectedProfile =>
            _command_SelectedProfile ?? (_command_SelectedProfile = new RelayCommand<string>(onSelectedProfile));

        /// <summary>
        /// Selection is made by Guid equality, so each item whose Guid matches is marked selected
        /// and every other item is cleared.
        /// </summary>
        private void onSelectedProfile(string guidProfile)
        {
            // setSelectedProfile then loads the first selected item from the server.
            MyProfilesLight.ForEach(p => p.IsSelected = p.Guid == guidProfile);
            setSelectedProfile();
        }

        public RelayCommand Command_ActiveProfile =>
            _command_ActiveProfile ?? (_command_ActiveProfile = new RelayCommand(onActiveProfile));

        /// <summary>
        /// IsActive is set on the selected entry before the server answers. setActiveProfile then
        /// sets IsActive on the light items from the server result.
        /// </summary>
        private void onActiveProfile()
        {
            // false is passed because the profile is already the selected one.
            SelectedProfileExt.IsActive = true;

            // A CProfileExt built from a light item carries its Guid; otherwise the Guid of the
            // loaded profile is used.
            setActiveProfile(
                string.IsNullOrWhiteSpace(SelectedProfileExt.Guid)
                    ? SelectedProfileExt.Profile.Guid
                    : SelectedProfileExt.Guid,
                false);
        }

        /// <summary>
        /// Activating from the menu also selects the profile, so the editor opens on the profile
        /// that was just activated.
        /// </summary>
        private void onActiveProfileByMenu(CMenuItem item)
        {
            setActiveProfile(item.Parameter.ToString(), true);
        }

        public RelayCommand<string> Command_AddPhone =>
            _command_AddPhone ?? (_command_AddPhone = new RelayCommand<string>(onAddPhone));

        /// <summary>
        /// Rejected input is only logged, with no message shown here. A number already in the list
        /// is refused before any format check.
        /// </summary>
        private async void onAddPhone(string phoneNumber)
        {
            // Duplicates are checked before the digit validation. The list must already have been
            // built through OutNumberList, because _outNumberList is read directly here.
            if (_outNumberList.FirstOrDefault(p => p.PhoneNumber == phoneNumber) == null)
            {
                var countDigit = phoneNumber.Length;
                // The allowed characters are digits, plus, star, hash, round and square brackets,
                // dot, hyphen, slash, comma and space. For example, "+33 (0)1" passes and "12a"
                // fails.
                if (Regex.IsMatch(phoneNumber, @"^[0-9\+\*\#\(\)\[\]\.\-\/\, ]+$"))
                {
                    // When only the internal current device is allowed, numbers of 7 or more
                    // characters are accepted only if their length equals that of the monitored
                    // device number. Shorter input is saved without this check.
                    if (ViewModelLocator.Parameters.AuthorizedOnlyInterneCurrentDevice.TypedValue &&
                        phoneNumber.Length >= 7)
                    {
                        if (ViewModelLocator.Instance.Main.MyUser.MonitoredDevice.Number.Length == countDigit)
                        {
                            await savePhone(phoneNumber);
                        }
                        else
                        {
                            CLogger.Warn("Le numéro n'est pas un numéro interne");
                        }
                    }
                    else
                    {
                        await savePhone(phoneNumber);
                    }
                }
                else
                {
                    CLogger.Warn("Ceci n'est pas un numéro valide");
                }
            }
            else
            {
                CLogger.Warn("Numéro déjà existant");
            }
        }

        /// <summary>
        /// The new entry takes the Guid returned by the server, so onDeletePhone can later find it
        /// by that Guid.
        /// </summary>
        private async Task savePhone(string phoneNumber)
        {
            var resPhone = await CWebServicesManager.Instance.User.TWS_SaveUserPhoneAsync(
                ViewModelLocator.Instance.Main.MyUser.Token.Guid,
                new CUserPhone
                {
                    Phone = phoneNumber,
                    UserGuid = ViewModelLocator.Instance.Main.MyUser.User.Guid
                });
            if (resPhone.Ok)
            {
                // The entry is added as a UserPhone, which is the same type buildOutNumberList
                // gives to phones loaded from the server.
                _outNumberList.Add(new CPhone
                {
                    Guid = resPhone.Result.Guid,
                    OutSet = "",
                    PhoneNumber = resPhone.Result.Phone,
                    PhoneType = EPhoneType.UserPhone
                });
            }
            else
            {
                CLogger.Warn("Pb SaveUserPhone : " + resPhone.ErrorMessage);
            }
        }

        public RelayCommand<string> Command_DeletePhone =>
            _command_DeletePhone ?? (_command_DeletePhone = new RelayCommand<string>(onDeletePhone));

        /// <summary>
        /// The server delete runs first, and the local entry is removed only after it succeeds.
        /// </summary>
        private async void onDeletePhone(string phoneGuid)
        {
            // Entries built from User.Phones have an empty Guid, so this check refuses them.
            if (!string.IsNullOrWhiteSpace(phoneGuid))
            {
                var result = await CWebServicesManager.Instance.User.TWS_DeleteUserPhoneAsync(
                    ViewModelLocator.Instance.Main.MyUser.Token.Guid, phoneGuid);
                if (result.Ok)
                {
                    IPhone phoneElementToRemove =
                        _outNumberList.FirstOrDefault(u => u.Guid == phoneGuid);
                    if (phoneElementToRemove != null)
                    {
                        // Removing the entry from the bound collection removes it from the out
                        // number picker.
                        _outNumberList.Remove(phoneElementToRemove);
                    }
                    else
                    {
                        CLogger.Warn("onDeletePhone -> phoneGuid non présent dans la liste des postes (OutNumberList)");
                    }
                }
                else
                {
                    CLogger.Warn("Web service TWS_DeleteUserPhone error : " + result.ErrorMessage);
                }
            }
            else
            {
                CLogger.Warn("onDeletePhone -> phoneGuid empty");
            }
        }


        public RelayCommand Command_SelectOutNumber =>
            _command_SelectOutNumber ?? (_command_SelectOutNumber =
                new RelayCommand(onSelectOutNumber, canSelectOutNumber));

        /// <summary>
        /// The command is disabled while Communications.IsOnLine is true. It is re-evaluated only
        /// when RelayCommand's CanExecute is queried again.
        /// </summary>
        private bool canSelectOutNumber()
        {
            return !ViewModelLocator.Instance.Main.Communications.IsOnLine;
        }

        private void onSelectOutNumber()
        {
            // The second pass is requested only when the profile has no out number yet, so that
            // the first available phone can be chosen and then saved.
            onSelectOutNumber(SelectedProfileExt.Profile.OutNumber == null);
        }

        /// <summary>
        /// The update pass runs after the save pass, so a profile that already has an out number is
        /// saved once and is not given a new default.
        /// </summary>
        private async void onSelectOutNumber(bool update = false)
        {
            // With no out number, nothing is sent to the server in this pass.
            if (SelectedProfileExt.Profile.OutNumber != null)
            {
                var resProfil = await CWebServicesManager.Instance.Rules.TWS_SetOutNumberInProfileAsync(
                    ViewModelLocator.Instance.Main.MyUser.Token.Guid,
                    SelectedProfileExt.Profile.Guid, SelectedProfileExt.Profile.OutNumber);

                if (resProfil.Ok)
                {
                    // The monitored device and supervised number are changed only for the active
                    // profile. An inactive profile is only saved on the server.
                    if (SelectedProfileExt.IsActive)
                    {
                        // changeMonitoredDevice uses the OutNumber returned by the server and
                        // changes MonitoredDevice only when that number matches one of the user's
                        // devices. Unlike ChangeMonitoredDevice, it does not touch softphone
                        // registration.
                        changeMonitoredDevice(resProfil);
                        // The supervised number is taken from the local profile, not from the
                        // server's result.
                        setSuperviseNumber();
                    }
                }
                else
                {
                    CLogger.Warn("Pb enregistrement OutNumber dans ce profil : " + resProfil.ErrorMessage);
                }
            }

            if (update)
            {
                // The first entry of _outNumberList becomes the default, and the method calls
                // itself with update=false so it saves once and does not loop.
                if (SelectedProfileExt.Profile.OutNumber == null && _outNumberList.Count > 0)
                {
                    SelectedProfileExt.Profile.OutNumber = _outNumberList.FirstOrDefault()?.PhoneNumber;

                    onSelectOutNumber(false);
                }
            }
        }

        public RelayCommand Command_SelectOutSet =>
            _command_SelectOutSet ?? (_command_SelectOutSet = new RelayCommand(onSelectOutSet));

        /// <summary>
        /// Saves the whole profile, not just the out set. For the active profile,
        /// ChangeMonitoredDevice is then applied, which may register or unregister the softphone.
        /// </summary>
        private async void onSelectOutSet()
        {
            try
            {
                // A blank OutSet is refused before any call and only logged.
                if (SelectedProfileExt != null && SelectedProfileExt.Profile != null &&
                    !String.IsNullOrWhiteSpace(SelectedProfileExt.Profile.OutSet))
                {
                    var resProfil =
                        await CWebServicesManager.Instance.Rules.TWS_SaveProfileAsync(
                            ViewModelLocator.Instance.Main.MyUser.Token.Guid, SelectedProfileExt.Profile);
                    if (resProfil.Ok)
                    {
                        if (SelectedProfileExt.IsActive)
                        {
                            // Only the active profile updates the shared SelectedProfile. An
                            // inactive profile is only saved on the server.
                            ViewModelLocator.Instance.Main.MyUser.SelectedProfile = resProfil.Result;
                            ChangeMonitoredDevice(resProfil.Result.OutNumber, SelectedProfileExt.Profile.OutSet);
                        }
                    }
                    else
                        CLogger.Error("impossible d'enregistrer le profile : " + resProfil.ErrorMessage);
                }
                else
                    CLogger.Warn(
                        "SelectedProfileExt is null or SelectedProfileExt.Profile is null or SelectedProfileExt.Profile.OutSet is null");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public RelayCommand<CRulesExt> Command_SetActivationState =>
            _command_SetActivationState ?? (_command_SetActivationState =
                new RelayCommand<CRulesExt>(onSetActivationState, canSetActivationState));

        /// <summary>
        /// The rule argument is not read. Every rule's toggle shares this one gate.
        /// </summary>
        private bool canSetActivationState(CRulesExt ruleExt)
        {
            return _canActivateRules;
        }

        /// <summary>
        /// The label is set before the call so the rule shows the in-progress text at once, and the
        /// server's text replaces it later.
        /// </summary>
        private void onSetActivationState(CRulesExt ruleExt)
        {
            try
            {
                ERuleActivationState newState;
                // Any state other than Deactivated, including NeedToActivate, is treated as on and
                // leads to Deactivated.
                if (ruleExt.ActivationState == ERuleActivationState.Deactivated)
                {
                    // A deactivated rule moves to NeedToActivate rather than straight to active.
                    // The server reports the final state through the returned profile and
                    // rule-activation events.
                    newState = ERuleActivationState.NeedToActivate;
                }
                else
                {
                    newState = ERuleActivationState.Deactivated;
                }

                ruleExt.RuleActivationInfo = newState == ERuleActivationState.NeedToActivate
                    ? Language.RuleActivationInProgress
                    : Language.RuleDeactivationInProgress;

                // Activation toggles are blocked until activeRuleState finishes. Its trailing
                // assignment re-enables them even after an exception.
                _canActivateRules = false;
                activeRuleState(ruleExt, newState);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Runs as async void from onSetActivationState, so the gate is reopened here at its end
        /// rather than by the caller.
        /// </summary>
        private async void activeRuleState(CRulesExt ruleExt, ERuleActivationState newState)
        {
            try
            {
                CLogger.Debug("activeRuleState : " + newState.ToString());
                // The target state is sent with the profile Guid, the session token and the rule
                // Guid, plus a fixed first argument.
                var resProfil = await CWebServicesManager.Instance.Rules.TWS_SetActivationStateAsync("TWS-CAL",
                    SelectedProfileExt.Profile.Guid, ViewModelLocator.Instance.Main.MyUser.Token.Guid, ruleExt.Guid,
                    newState);

                if (resProfil != null)
                {
                    CLogger.Debug("activeRuleState -> resProfil.Ok " + resProfil.Ok.ToString());
                    // The server returns the whole profile. The matching rule is then looked up
                    // again by Guid, because the ruleExt that was passed in may no longer belong
                    // to RulesExtList.
                    SelectedProfileExt.Profile = resProfil.Result;
                    var rule =
                        SelectedProfileExt.RulesExtList.FirstOrDefault(u => u.Guid == ruleExt.Guid);
                    CLogger.Debug("activeRuleState -> rulesExt.ActivationState : " +
                                  rule.ActivationState);
                    // The ErrorMessage is passed along even on success, because it carries the
                    // status text shown for the rule.
                    rule.SetActivationRuleInfo(resProfil.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            _canActivateRules = true;
        }

        public RelayCommand<string> Command_DeleteRule =>
            _command_DeleteRule ?? (_command_DeleteRule = new RelayCommand<string>(onDeleteRule));

        /// <summary>
        /// Nothing is removed locally. The rule disappears only because the profile returned by the
        /// server replaces SelectedProfileExt.Profile.
        /// </summary>
        private async void onDeleteRule(string guidRule)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(guidRule))
                {
                    var resProfil = await CWebServicesManager.Instance.Rules.TWS_DeleteRuleAsync("TWS-CAL",
                        SelectedProfileExt.Profile.Guid,
                        ViewModelLocator.Instance.Main.MyUser.Token.Guid, guidRule);

                    if (resProfil.Ok)
                    {
                        // After this replacement, rule objects held from before may no longer
                        // belong to RulesExtList.
                        SelectedProfileExt.Profile = resProfil.Result;
                    }
                    else
                    {
                        CLogger.Warn("la règle n'a pas été supprimé : " + resProfil.ErrorMessage);
                    }
                }
                else
                {
                    CLogger.Warn("Impossible de supprimer la règle car le guid est null");
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public RelayCommand<CRulesExt> Command_CreateOrEditRule =>
            _command_CreateOrEditRule ?? (_command_CreateOrEditRule =
                new RelayCommand<CRulesExt>(onCreateOrEditRule, canCreateOrEditRule));

        /// <summary>
        /// Always enabled. A null argument is valid and means a new rule.
        /// </summary>
        private bool canCreateOrEditRule(CRulesExt ruleExt)
        {
            return true;
        }

        /// <summary>
        /// EditRuleExt is set from the argument first, and the dependent projections are refreshed
        /// after it so they read the new rule.
        /// </summary>
        private void onCreateOrEditRule(CRulesExt ruleExt)
        {
            try
            {
                // Without an argument a new rule is built. It is given the first announcement, or
                // null when the announcement list is null or empty.
                if (ruleExt == null)
                {
                    // Presence type None with enum 0 makes the new rule start with no presence
                    // condition.
                    EditRuleExt = new CRulesExt
                    {
                        ForwardMediaFile = ViewModelLocator.Instance.Preferences.Audio.MyAnnouncementList?.FirstOrDefault(),
                        InstantType = EPresenceType.None,
                        InstantEnum = 0,
                        RulesPresencesItems = RulesPresencesItems,
                        InstantTypeExt = RulesPresencesItems.First(),
                        UserGuid = ViewModelLocator.Instance.Main.MyUser.User.Guid,
                        DomainGuid = ViewModelLocator.Instance.Main.MyUser.User.DomainGuid
                    };


                    // An empty name keeps Save disabled until a name is typed, since canSaveRule
                    // needs a non-blank name.
                    EditRuleNameExt = String.Empty;
                }
                else
                {
                    // Presence items are filled only when missing, so a rule that already has a
                    // list keeps it.
                    if (ruleExt.RulesPresencesItems == null || ruleExt.RulesPresencesItems.Count == 0)
                    {
                        ruleExt.RulesPresencesItems = RulesPresencesItems;
                    }

                    // An existing rule's media file is swapped for the matching instance from
                    // MyAnnouncementList, so the picker can select it by reference. First throws
                    // if the Guid is not in that list.
                    if (ruleExt.ForwardMediaFile == null &&
                        ViewModelLocator.Instance.Preferences.Audio.MyAnnouncementList != null &&
                        ViewModelLocator.Instance.Preferences.Audio.MyAnnouncementList.Count > 0)
                    {
                        ruleExt.ForwardMediaFile =
                            ViewModelLocator.Instance.Preferences.Audio.MyAnnouncementList.First();
                    }
                    else if (ruleExt.ForwardMediaFile != null)
                    {
                        ruleExt.ForwardMediaFile = ViewModelLocator.Instance.Preferences.Audio.MyAnnouncementList
                            .First(mf => mf.Guid == ruleExt.ForwardMediaFile.Guid);
                    }

                    // The passed instance itself becomes EditRuleExt, with no copy taken, so edits
                    // change that object directly.
                    EditRuleExt = ruleExt;

                    EditRuleNameExt = ruleExt.Name;

                    // Special forward targets are stored as tokens; the same tokens are defined in
                    // ForwardList. The search box shows their localized labels instead of the raw
                    // token.
                    if (ruleExt.ForwardNumber == "vmNumber")
                        _searchForwardTo = Language.VoiceMail;
                    else if (ruleExt.ForwardNumber == "noFwdNbrSoClear")
                        _searchForwardTo = Language.SimpleVoiceMail;
                    else if (ruleExt.ForwardNumber == "outNumber")
                        _searchForwardTo = Language.OutNumber;
                    else
                        _searchForwardTo = ruleExt.ForwardNumber;

					// The backing field is set directly, because the SearchForwardTo setter would
					// start a search and overwrite ForwardNumber.
					RaisePropertyChanged("SearchForwardTo");
                }

                RaisePropertyChanged(nameof(onCreateOrEditRule));

                // The string and checkbox projections are raised so the editor shows the values of
                // the rule that was just loaded.
                RaisePropertyChanged(nameof(TimeStartHour));
                RaisePropertyChanged(nameof(TimeEndHour));
                RaisePropertyChanged(nameof(IsCheckHourFiltered));
                RaisePropertyChanged(nameof(IsCheckRangeDateFiltered));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }


        public RelayCommand Command_CancelEditRule =>
            _command_CancelEditRule ?? (_command_CancelEditRule = new RelayCommand(onCancelEditRule));

        /// <summary>
        /// Cancelling only clears the editing state. It sends nothing to the server.
        /// </summary>
        private void onCancelEditRule()
        {
            try
            {
                ClearEditRuleExt();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public RelayCommand Command_SaveRule =>
            _command_SaveRule ?? (_command_SaveRule =
                new RelayCommand(onSaveRule, canSaveRule));

        /// <summary>
        /// For example, with prefixes "00;;+44;" the blank segments are dropped and "00" and "+44"
        /// are tested, so "0044123" is refused and "0612" is allowed. This property dereferences
        /// EditRuleExt.
        /// </summary>
        public bool IsPrefixNumberOk
        {
            get
            {
                if (String.IsNullOrWhiteSpace(EditRuleExt.ForwardNumber))
                    return true;
                // Blank segments are skipped, so a trailing ";" in RulesForbiddenPrefixNumber does
                // not forbid every number. An empty forward number passes here and is rejected by
                // canSaveRule.
                return ViewModelLocator.Parameters.RulesForbiddenPrefixNumber.TypedValue
                    .Split(';').Where(pref => !String.IsNullOrWhiteSpace(pref)).All(s =>
                        !EditRuleExt.ForwardNumber.StartsWith(s));
            }
        }

        /// <summary>
        /// All conditions must hold: a rule being edited, a non-blank forward number, a non-blank
        /// name and no forbidden prefix.
        /// </summary>
        private bool canSaveRule()
        {
            return EditRuleExt != null &&
                    !String.IsNullOrWhiteSpace(EditRuleExt.ForwardNumber) &&
                    !String.IsNullOrWhiteSpace(EditRuleExt.Name) && IsPrefixNumberOk;
        }

        /// <summary>
        /// A failed save leaves EditRuleExt in place so the user can try again. Only a successful
        /// save closes the editor.
        /// </summary>
        private async void onSaveRule()
        {
            try
            {
                // The server receives a CRule built from EditRuleExt by CTools.CopyObject, not the
                // CRulesExt itself.
                var rule = CTools.CopyObject<CRule, CRulesExt>(EditRuleExt);
                // A media file with neither Guid nor OwnerGuid is treated as no announcement and
                // sent as null.
                if (rule.ForwardMediaFile != null && string.IsNullOrEmpty(rule.ForwardMediaFile.Guid) &&
                    string.IsNullOrEmpty(rule.ForwardMediaFile.OwnerGuid))
                {
                    rule.ForwardMediaFile = null;
                }

                // The server needs one combined flag: the rule is date-filtered if any of the day,
                // hour or date-range filters is on.
                rule.IsDateFiltered = EditRuleExt.IsCheckDayFiltered || IsCheckHourFiltered || IsCheckRangeDateFiltered;

                // The rule is saved inside the selected profile, and the server answers with the
                // whole updated profile.
                var resProfil = await CWebServicesManager.Instance.Rules.TWS_SaveRuleAsync("TWS-CAL",
                    SelectedProfileExt.Profile.Guid,
                    ViewModelLocator.Instance.Main.MyUser.Token.Guid,
                    rule);
                // Only on success is the profile replaced and the editor cleared.
                if (resProfil.Ok)
                {
                    SelectedProfileExt.Profile = resProfil.Result;

                    ClearEditRuleExt();
                }
                else
                {
                    CLogger.Warn("Règle non enregistré : " + resProfil.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
        
        
        public RelayCommand<EPresenceType> Command_ChangeUnifiedType =>
            _command_ChangeUnifiedType ?? (_command_ChangeUnifiedType =
                new RelayCommand<EPresenceType>(onChangeUnifiedType));

        /// <summary>
        /// The profile is saved from its bound state. For the active profile, activation then runs
        /// again so that the unified presence manager is started or stopped according to
        /// profile.Type.
        /// </summary>
        private async void onChangeUnifiedType(EPresenceType obj)
        {
            try
            {
                // The save is awaited, so activation runs after the profile is saved.
                var resProfil = await CWebServicesManager.Instance.Rules.TWS_SaveProfileAsync(
                    ViewModelLocator.Instance.Main.MyUser.Token.Guid, SelectedProfileExt.Profile);

                // An inactive profile is only saved, with no change to the shared user state.
                if (SelectedProfileExt.IsActive)
                {
                    setActiveProfile(SelectedProfileExt.Profile.Guid, false);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
        #endregion
        
        #endregion

        public CProfiles()
        {
            // Init must run before the searches start, because it selects the active profile and
            // seeds the alerter number.
            Init();
            // The handlers are registered with this view model as recipient, after Init has built
            // the profile list they use.
            initMessenger();

            Search.Init();
            SearchFilterInclusive.Init();
            SearchFilterExclusive.Init();
        }

        #region private methods

        /// <summary>
        /// Rule activation events cause a full reload of the selected profile. Each search owner's
        /// results go to its own handler, and the filter messages add the current include or
        /// exclude template to the rule.
        /// </summary>
        private void initMessenger()
        {
            // The event content is not read. onUpdateStateRule only fetches the selected profile
            // again.
            CMessengerManager.GENERICEVENT_RULEACTIVATIONEVENT.Receive(this, onUpdateStateRule);
            // Search results are routed by ESearchOwner token, so the three CSearch instances each
            // fill their own list.
            CMessengerManager.SEARCH_RESULTS.Receive(this, ESearchOwner.Rule.ToString(), onSearchResults);
            CMessengerManager.SEARCH_RESULTS.Receive(this, ESearchOwner.RuleFilter.ToString(),
                onSearchFilterInclusiveResults);
            CMessengerManager.SEARCH_RESULTS.Receive(this, ESearchOwner.RuleExcludeFilter.ToString(), onSearchFilterExclusiveResults);
            CMessengerManager.SET_EXCLUSIVE_FILTER_RULE.Receive(this, onAddFiltersExclusive);
            CMessengerManager.SET_INCLUSIVE_FILTER_RULE.Receive(this, onAddFiltersInclusive);
        }

        /// <summary>
        /// The message text is not read. The current AddFiltersInclusive template is added to
        /// EditRuleExt, which must be set.
        /// </summary>
        private void onAddFiltersInclusive(string obj)
        {
            // The getter creates a filter when none is held, so this check passes on every call.
            if (AddFiltersInclusive != null)
            {
                // After the filter is added, the search text is cleared so the next filter starts
                // from an empty search.
                EditRuleExt.AddRuleFilter(AddFiltersInclusive);
                SearchFilterInclusive.ValueToSearch = String.Empty;
            }
        }

        private void onAddFiltersExclusive(string obj)
        {
            if (AddFiltersExclusive != null)
            {
                EditRuleExt.AddRuleFilter(AddFiltersExclusive);
                SearchFilterExclusive.ValueToSearch = String.Empty;
            }
        }

        /// <summary>
        /// Every result for the Rule owner replaces ForwardToList, whichever of the two forward
        /// search boxes sent it.
        /// </summary>
        private void onSearchResults(NotificationMessage<CSearchResultExt> obj)
        {
            // Results can arrive off the UI thread. The bound collections are changed only through
            // the dispatcher.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                // The list is cleared even when the message or its content is null, so an empty
                // answer empties the suggestions.
                ForwardToList.Clear();

                if (obj != null && obj.Content != null)
                {
                    if (obj.Content.ResultContacts != null && obj.Content.ResultContacts.Count > 0)
                    {
                        ForwardToList.AddRange(contactToForwardTo(obj.Content.ResultContacts));
                    }
                    else
                    {
                        // A NotUseful item is shown as a message row and is ignored by the
                        // SelectedForwardTo and SelectedAlerterForwardTo setters. With many
                        // results, Number holds the count.
                        var item = new CSearchSimpleResult();
                        item.Type = ERuleFilterWhatType.NotUseful;
                        // If neither branch matches, for example a Count of 3 with a non-null
                        // Results array and no contacts, the row is still added but has no display
                        // name.
                        if (obj.Content.SearchResult.Count == 0 && (obj.Content.SearchResult.Results == null || obj.Content.SearchResult.Results.Length == 0))
                        {
                            item.DisplayName = Language.NoResult;
                            CLogger.Debug("Pas de résultat");
                        }
                        else if (obj.Content.SearchResult.Count > 0 && obj.Content.SearchResult.Results == null)
                        {
                            item.DisplayName = Language.ManyResult;
                            item.Number = obj.Content.SearchResult.Count.ToString();
                            CLogger.Debug("Trop de résultat");
                        }

                        ForwardToList.Add(item);
                    }

                    RaisePropertyChanged("ForwardToList");
                }
                CLogger.Info("onSearchResults");
            });
        }

        /// <summary>
        /// Both handlers pass only the message content, so a null message would fail here before
        /// reaching the null check inside.
        /// </summary>
        private void onSearchFilterInclusiveResults(NotificationMessage<CSearchResultExt> obj)
        {
            setFilterContactsToSearchResult(obj.Content, RulesFilterContactInclusive);
        }
        private void onSearchFilterExclusiveResults(NotificationMessage<CSearchResultExt> obj)
        {
            setFilterContactsToSearchResult(obj.Content, RulesFilterContactExclusive);
        }

        /// <summary>
        /// Shared by the inclusive and exclusive searches. The target list passed in decides which
        /// of the two collections is refilled.
        /// </summary>
        private void setFilterContactsToSearchResult(CSearchResultExt content, 
            ObservableCollection<CSearchSimpleResult> rulesFilterContact)
        {
            try
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                {
                    // The list is cleared before the null check, so a null content still empties
                    // it.
                    rulesFilterContact.Clear();

                    // Null content leaves the list empty, with no NotUseful row.
                    if (content == null)
                    {
                        CLogger.Warn("searchResultExt content null");
                        return;
                    }
                    
                    // Rule-filter contacts, when present, replace the contact expansion entirely.
                    if (content.ResultRuleFilterContacts != null)
                    {
                        // For example, three rule-filter contacts become three rows, one for each,
                        // whatever contacts are also in the result.
                        rulesFilterContact.AddRange(ruleFilterContactsTosearchSimpleResult(content.ResultRuleFilterContacts));
                        return;    
                    }
                    
                    if (content.ResultContacts != null && content.ResultContacts.Count > 0)
                    {
                        foreach (var contactExt in content.ResultContacts)
                        {
                            // For example, a contact Ann with two phones gives one Ann row for all
                            // numbers plus two number rows. A second result named " ann " adds no
                            // second all-numbers row.
                            var searchSimpleResult = contactToSearchSimple(contactExt, null, ERuleFilterWhatType.NumberOrNotKnown);
                            // One "all numbers" row is added per contact, deduplicated by trimmed,
                            // case-insensitive display name. Each phone is deduplicated by name
                            // and number together.
                            if (rulesFilterContact.FirstOrDefault(u =>
                                u.DisplayName.Trim().ToLower() ==
                                searchSimpleResult.DisplayName.Trim().ToLower()) == null)
                            {
                                rulesFilterContact.Add(searchSimpleResult);
                            }

                            // Phones are read without a null check, unlike in contactToForwardTo.
                            foreach (var contactInfo in contactExt.Contact.Phones)
                            {
                                // The Contact type passed here is replaced by ContactNumber inside
                                // contactToSearchSimple, because a phone is supplied.
                                var searchSimpleResultPhone = contactToSearchSimple(contactExt, contactInfo, ERuleFilterWhatType.Contact);
                                if (rulesFilterContact.FirstOrDefault(u =>
                                        u.DisplayName.Trim().ToLower() ==
                                        searchSimpleResultPhone.DisplayName.Trim().ToLower() &&
                                        u.Number == searchSimpleResultPhone.Number) == null)
                                {
                                    rulesFilterContact.Add(searchSimpleResultPhone);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same message row rule as in onSearchResults: no results, too many
                        // results with the count in Number, or otherwise a row with no text.
                        var item = new CSearchSimpleResult();
                        item.Type = ERuleFilterWhatType.NotUseful;
                        if (content.SearchResult.Count == 0 && (content.SearchResult.Results == null || content.SearchResult.Results.Length == 0))
                        {
                            item.DisplayName = Language.NoResult;
                        }
                        else if (content.SearchResult.Count > 0 && content.SearchResult.Results == null)
                        {
                            item.DisplayName = Language.ManyResult;
                            item.Number = content.SearchResult.Count.ToString();
                        }
                        
                        rulesFilterContact.Add(item);
                    }
                });
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Each rule-filter contact maps to one row, field by field. PersonGuid is null when the
        /// contact has no Person.
        /// </summary>
        private static ObservableCollection<CSearchSimpleResult> ruleFilterContactsTosearchSimpleResult(ObservableCollection<CRuleFilterContact> ruleFilterContacts)
        {
            ObservableCollection<CSearchSimpleResult> searchSimpleResults = new ObservableCollection<CSearchSimpleResult>();
            foreach (var ruleFilterContact in ruleFilterContacts)
            {
                var searchSimpleResult = new CSearchSimpleResult();
                searchSimpleResult.PersonGuid = ruleFilterContact.Person?.Contact.PersonGuid;
                searchSimpleResult.DisplayName = ruleFilterContact.Name;
                searchSimpleResult.Number = ruleFilterContact.PhoneNumber;
                searchSimpleResult.Type = ruleFilterContact.WhatType;
                searchSimpleResult.PhoneTypeKey = ruleFilterContact.PhoneType;
                searchSimpleResult.Person = ruleFilterContact.Person;
                searchSimpleResults.Add(searchSimpleResult);
            }

            return searchSimpleResults;
        }
        
        /// <summary>
        /// whatType is kept only when cci is null. With a phone, the type becomes ContactNumber and
        /// Number holds the phone value.
        /// </summary>
        private CSearchSimpleResult contactToSearchSimple(CContactExt contactExt, CContactInfo cci,
            ERuleFilterWhatType whatType)
        {
            try
            {
                var searchSimpleResult = new CSearchSimpleResult();

                searchSimpleResult.PersonGuid = contactExt.Contact.PersonGuid;
                searchSimpleResult.Person = contactExt;
                searchSimpleResult.DisplayName = contactExt.DisplayName;
                // With no contact info, the row stands for every number of the contact. Passing a
                // phone turns it into a ContactNumber row.
                searchSimpleResult.Number = Language.AllNumbers;
                searchSimpleResult.Type = whatType;

                // The phone's key is stored as text in PhoneTypeKey, so rows can show which kind
                // of number it is.
                if (cci != null)
                {
                    searchSimpleResult.Type = ERuleFilterWhatType.ContactNumber;
                    searchSimpleResult.Number = cci.Value;
                    searchSimpleResult.PhoneTypeKey = cci.Key.ToString();
                    searchSimpleResult.DisplayName = contactExt.DisplayName;
                }

                return searchSimpleResult;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            // Returned only after an exception: an empty result rather than null.
            return new CSearchSimpleResult();
        }

        /// <summary>
        /// For example, a contact with two phones and a contact with none give two rows, both under
        /// the first contact's name. Each row gets a new random Guid.
        /// </summary>
        private ObservableCollection<CSearchSimpleResult> contactToForwardTo(ObservableCollection<CContactExt> contactsExt)
        {
            ObservableCollection<CSearchSimpleResult> result = new ObservableCollection<CSearchSimpleResult>();
            try
            {
                if (contactsExt != null && contactsExt.Count > 0)
                {
                    foreach (var item in contactsExt)
                    {
                        // Null contacts and contacts with a null or empty phone list are skipped.
                        if (item != null && item.Contact.Phones != null && item.Contact.Phones.Count > 0)
                        {
                            foreach (var phone in item.Contact.Phones)
                            {
                                // Every row is typed Contact, so the SelectedForwardTo setter
                                // accepts it.
                                result.Add(new CSearchSimpleResult
                                {
                                    Guid = Guid.NewGuid().ToString(),
                                    DisplayName = item.DisplayName,
                                    Number = phone.Value,
                                    PersonGuid = item.Contact.PersonGuid,
                                    Type = ERuleFilterWhatType.Contact
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// The event content is not used. The activation state shown after the reload comes from
        /// the server's copy of the profile.
        /// </summary>
        private void onUpdateStateRule(NotificationMessage<CGenericRuleEvent> obj)
        {
            CLogger.Trace("onUpdateStateRule");
            // This also replaces SelectedProfileExt, so a rule object being edited may no longer
            // belong to the reloaded profile.
            setSelectedProfile();
        }

        private CProfileLight profileToProfileLight(CProfile profile)
        {
            // IsSelected is not set here. Init selects an item afterwards, and only when nothing
            // is selected yet.
            return new CProfileLight
            {
                Guid = profile.Guid,
                IsDefault = profile.IsDefault,
                Name = profile.Name,
                IsActive = ViewModelLocator.Instance.Main.MyUser.SelectedProfile.Guid == profile.Guid
            };
        }

        /// <summary>
        /// If two calls overlap, whichever fetch finishes last sets SelectedProfileExt.
        /// </summary>
        private async void setSelectedProfile()
        {
            // With no selected item, getProfileExtByProfileLight returns a CProfileExt without a
            // Profile.
            var selectedLight = MyProfilesLight.FirstOrDefault(p => p.IsSelected);
            // The profile is fetched from the server on every selection. The dependent properties
            // are raised only after that fetch returns.
            SelectedProfileExt = await getProfileExtByProfileLight(selectedLight);

            RaisePropertyChanged(nameof(Name));
            RaisePropertyChanged(nameof(IsOneNumber));
            // The cached list is dropped so that raising OutSetList after a new profile is set
            // makes the view fetch that profile's device sets.
            _outSetList = null;
            RaisePropertyChanged(nameof(OutSetList));
        }

        /// <summary>
        /// thenSelected also moves the selection to the activated profile. Without it, the profile
        /// being edited stays open.
        /// </summary>
        private async void setActiveProfile(string profileGuid, bool thenSelected = false)
        {
            // IsLoading is raised before the server call so the view can show progress for the
            // whole activation.
            IsLoading = true;
            try
            {
                var resProfil = await CWebServicesManager.Instance.Rules.TWS_SetActiveProfileAsync(
                    ViewModelLocator.Instance.Main.MyUser.Token.Guid, profileGuid);

                // A null response skips all updates but still raises ProfilesMenuItems.
                if (resProfil != null)
                {
                    if (resProfil.Ok)
                    {
                        var profile = resProfil.Result;

                        if (profile != null)
                        {
                            // Exactly one light item is marked active: the one whose Guid matches
                            // the profile returned by the server.
                            MyProfilesLight.ForEach(p => p.IsActive = p.Guid == profile.Guid);

                            ViewModelLocator.Instance.Main.MyUser.SelectedProfile = profile;
                            ViewModelLocator.Instance.Main.MyUser.User.UserInfos.ActiveProfileGuid = profile.Guid;
                            // The active Guid is written in two user copies so that both stay
                            // consistent with SelectedProfile.
                            ViewModelLocator.Instance.Main.MyUser.UserProfile.User.UserInfos.ActiveProfileGuid =
                                profile.Guid;
                            
                            // Switches the monitored device, and may register or unregister the
                            // softphone, to match the new active profile's out number and out set.
                            ChangeMonitoredDevice(profile.OutNumber, profile.OutSet);

                            if (thenSelected)
                            {
                                // Selection is applied after the shared state is updated, so the
                                // reload sees the new active profile.
                                onSelectedProfile(profile.Guid);
                            }

                            // A UnifiedPresence profile starts the unified manager; any other type
                            // stops it.
                            if (profile.Type == EPresenceType.UnifiedPresence)
                            {
                                CWelvoniaUnifiedManager.Init();
                            }
                            else
                            {
                                CWelvoniaUnifiedManager.UnInit();
                            }

                            // Other parts of the program learn of the change through this message
                            // carrying the server's profile.
                            CMessengerManager.CHANGE_PROFILE.Send(profile);
                        }
                        else
                        {
                            // The errors thrown here are only logged by the catch below; finally
                            // still clears IsLoading.
                            throw new Exception("Not result for profile");
                        }
                    }
                    else
                    {
                        throw new Exception(resProfil.ErrorMessage);
                    }
                }

                // Raised after success and after a null response. A thrown error jumps past it to
                // the catch.
                RaisePropertyChanged(nameof(ProfilesMenuItems));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Light fields are copied first, so even the placeholder or a failed fetch yields an
        /// object with Guid and flags set.
        /// </summary>
        private async Task<CProfileExt> getProfileExtByProfileLight(IProfileLight selectedLight)
        {
            var profileExt = new CProfileExt();

            // A null light item leaves every field at its default, so Guid is null and Profile
            // stays unset.
            if (selectedLight != null)
            {
                profileExt.Guid = selectedLight.Guid;
                profileExt.IsActive = selectedLight.IsActive;
                profileExt.IsDefault = selectedLight.IsDefault;
                profileExt.IsSelected = selectedLight.IsSelected;
                profileExt.Name = selectedLight.Name;
            }
            
            // The placeholder entry has an empty Guid. For it, only the light fields are copied
            // and no server call is made.
            if (selectedLight != null && !string.IsNullOrWhiteSpace(selectedLight.Guid))
            {
                profileExt.RulesPresencesItems = RulesPresencesItems;

                var resProfil = await CWebServicesManager.Instance.Rules.TWS_GetUserRulesAsync("TWS-CAL",
                    selectedLight.Guid, ViewModelLocator.Instance.Main.MyUser.Token.Guid);
                if (resProfil.Ok)
                {
                    profileExt.Profile = resProfil.Result;
                }
                else
                {
                    CLogger.Warn("TWS_GetUserRules Error : " + resProfil.ErrorMessage);
                    // If the server call fails, the locally cached profile with the same Guid is
                    // used instead. It may be null.
                    profileExt.Profile =
                        ViewModelLocator.Instance.Main.MyUser.Profiles.FirstOrDefault(p => p.Guid == selectedLight.Guid);
                }
            }
            
            // A profile without an out number defaults to the first phone in the list. This is
            // only set locally; it is not saved here.
            if (profileExt.Profile != null && String.IsNullOrWhiteSpace(profileExt.Profile.OutNumber))
            {
                // Reading OutNumberList may start buildOutNumberList. That method adds devices and
                // User.Phones before its first await, so those entries are present here even on
                // the first read; server phones may not be yet.
                var firstOutNumber = OutNumberList.FirstOrDefault();
                if (firstOutNumber != null)
                {
                    profileExt.Profile.OutNumber = firstOutNumber.PhoneNumber;
                }
            }

            return profileExt;
        }

        /// <summary>
        /// Both removals happen only after the server confirms. A failure is logged and the lists
        /// are left unchanged.
        /// </summary>
        private async Task deleteProfile(string guid, IProfileLight profileLight)
        {
            var resProf = await CWebServicesManager.Instance.Rules.TWS_DeleteProfileAsync(
                ViewModelLocator.Instance.Main.MyUser.Token.Guid, guid);

            if (resProf != null && resProf.Ok)
            {
                CLogger.Debug("TWS_DeleteProfile(guidProfile=" + guid + ") OK : " + resProf.ErrorMessage);

                // The entry is removed from MyUser.Profiles by Guid. With no match, FirstOrDefault
                // gives null and that is what is passed to Remove.
                MyProfilesLight.Remove(profileLight);
                ViewModelLocator.Instance.Main.MyUser.Profiles.Remove(
                    ViewModelLocator.Instance.Main.MyUser.Profiles.FirstOrDefault(u =>
                        u.Guid == guid));
            }
            else
            {
                CLogger.Warn("TWS_DeleteProfile(guidProfile=" + guid + ") KO : " + resProf?.ErrorMessage);
            }
        }

        /// <summary>
        /// Called from the Name setter on every change. Only a save that survives the delay sends
        /// the profile's current name.
        /// </summary>
        private async void rename()
        {
            try
            {
                // Cancel must run before the source is replaced; the earlier call holds the old
                // token, and only that token is cancelled.
                _tokenSource.Cancel();
                _tokenSource = new CancellationTokenSource();

                // Debounce for renames: each keystroke through Name cancels the pending delay and
                // starts a new one, so only the last edit within 1000 ms reaches
                // TWS_SaveProfileAsync. A cancelled Task.Delay throws, and the outer empty catch
                // absorbs it.
                await Task.Delay(1000, _tokenSource.Token);
                if (!_tokenSource.IsCancellationRequested)
                {
                    try
                    {
                        var resProfil = await CWebServicesManager.Instance.Rules.TWS_SaveProfileAsync(
                            ViewModelLocator.Instance.Main.MyUser.Token.Guid, SelectedProfileExt.Profile);

                        if (resProfil.Ok)
                        {
                            // SelectedProfileExt is read when the delay ends, not when the name
                            // was typed, so the light item of the profile selected at that moment
                            // is renamed.
                            MyProfilesLight.ForEach(u =>
                            {
                                if (u.Guid == SelectedProfileExt.Guid)
                                {
                                    u.Name = SelectedProfileExt.Profile.Name;
                                }
                            });
                        }
                        else
                        {
                            CLogger.Warn("impossible d'enregistrer le profile : " + resProfil.ErrorMessage);
                        }
                    }
                    catch (Exception e)
                    {
                        CLogger.Error(e);
                    }
                }
            }
            catch
            {
                // task is cancelled
            }
        }

        /// <summary>
        /// Runs as async void from the OutNumberList getter. Devices and User.Phones are added at
        /// once, and the server's user phones are appended after the await.
        /// </summary>
        private async void buildOutNumberList()
        {
            // The collection instance is kept and cleared rather than replaced, so views already
            // bound to it see the new entries.
            if (_outNumberList == null)
                _outNumberList = new ObservableCollection<IPhone>();

            if (_outNumberList.Count > 0)
                _outNumberList.Clear();

            // Order matters for deduplication: devices first, then user phones, then phones from
            // the server. A number already present is not added again.
            foreach (var device in ViewModelLocator.Instance.Main.MyUser.User.Devices)
            {
                // Devices are added without checking for duplicates, so two devices with the same
                // number both appear.
                _outNumberList.Add(new CPhone
                {
                    Guid = device.Guid,
                    OutSet = "",
                    PhoneNumber = device.Number,
                    PhoneType = EPhoneType.Device
                });
            }

            foreach (var phone in ViewModelLocator.Instance.Main.MyUser.User.Phones)
            {
                // For example, a device 201 and a user phone 201 give a single Device row, because
                // the device was added first.
                if (_outNumberList.FirstOrDefault(uv => uv.PhoneNumber == phone.Value) == null)
                {
                    _outNumberList.Add(new CPhone
                    {
                        Guid = "",
                        OutSet = "",
                        PhoneNumber = phone.Value,
                        PhoneType = EPhoneType.UserSCD
                    });
                }
            }

            // MyUser.Phones is shared user state. It is created when missing and then cleared, so
            // it ends up holding only the server's phones kept by the filter below.
            if (ViewModelLocator.Instance.Main.MyUser.Phones == null)
                ViewModelLocator.Instance.Main.MyUser.Phones = new ObservableCollection<CUserPhone>();

            // MyUser.Phones is rebuilt from the server each time. When only the internal current
            // device is allowed, only numbers as long as the monitored device number are kept.
            if (ViewModelLocator.Instance.Main.MyUser.Phones.Count > 0)
                ViewModelLocator.Instance.Main.MyUser.Phones.Clear();

            // A null or empty answer leaves MyUser.Phones empty, and no server phones are added to
            // the list.
            var userPhones =
                await CWebServicesManager.Instance.User.TWS_GetUserPhonesAsync(ViewModelLocator.Instance.Main.MyUser
                    .Token.Guid);
            if (userPhones != null && userPhones.Count > 0)
            {
                foreach (var userPhone in userPhones)
                {
                    if (ViewModelLocator.Parameters.AuthorizedOnlyInterneCurrentDevice.TypedValue)
                    {
                        // For example, with monitored device number 201, the phone 305 is kept and
                        // 0612345678 is dropped, because only the length is compared.
                        if (userPhone.Phone.Length == ViewModelLocator.Instance.Main.MyUser.MonitoredDevice.Number.Length)
                            ViewModelLocator.Instance.Main.MyUser.Phones.Add(userPhone);
                    }
                    else
                    {
                        ViewModelLocator.Instance.Main.MyUser.Phones.Add(userPhone);
                    }
                }
            }

            // Server phones whose number is already listed, from a device or user phone, are
            // skipped.
            foreach (var userPhone in ViewModelLocator.Instance.Main.MyUser.Phones)
            {
                if (_outNumberList.FirstOrDefault(uv => uv.PhoneNumber == userPhone.Phone) == null)
                {
                    _outNumberList.Add(new CPhone
                    {
                        Guid = userPhone.Guid,
                        OutSet = "",
                        PhoneNumber = userPhone.Phone,
                        PhoneType = EPhoneType.UserPhone
                    });
                }
            }
        }

        /// <summary>
        /// Device sets are fetched only when the selected profile's out number matches one of the
        /// user's devices. Every other case only logs the reason and leaves the list empty.
        /// </summary>
        private async void buildOutSetListAsync()
        {
            try
            {
                if (_outSetList == null)
                    _outSetList = new ObservableCollection<CGenericDeviceSet>();

                if (_outSetList.Count > 0)
                    _outSetList.Clear();

                if (SelectedProfileExt != null)
                {
                    if (SelectedProfileExt.Profile != null)
                    {
                        if (!String.IsNullOrWhiteSpace(SelectedProfileExt.Profile.OutNumber))
                        {
                            // A number that came from a user phone rather than a device stops
                            // here, and gets no device sets.
                            var device = ViewModelLocator.Instance.Main.MyUser.User.Devices.FirstOrDefault(u =>
                                u.Number == SelectedProfileExt.Profile.OutNumber);
                            if (device != null)
                            {
                                // The OutSetList getter rebuilds on an empty list, so a device
                                // with no sets is queried again on each read.
                                var deviceSets =
                                    await CWebServicesManager.Instance.Toolkit.TWS_GetMyDeviceSetListAsync(
                                        ViewModelLocator.Instance.Main.MyUser.Token.Guid, device.Number);
                                if (deviceSets != null && deviceSets.Length > 0)
                                {
                                    _outSetList.AddRange(deviceSets);
                                }
                                else
                                {
                                    CLogger.Warn(
                                        "can't build OutSetList because result of TWS_GetMyDeviceSetListAsync is empty for this deviceNumber : " +
                                        device.Number);
                                }
                            }
                            else
                            {
                                CLogger.Warn(
                                    "can't build OutSetList because SelectedProfileExt.Profile.OutNumber is not a device");
                            }
                        }
                        else
                            CLogger.Warn(
                                "can't build OutSetList because SelectedProfileExt.Profile.OutNumber is null");
                    }
                    else
                        CLogger.Warn("can't build OutSetList because SelectedProfileExt.Profile is null");
                }
                else
                    CLogger.Warn("can't build OutSetList because SelectedProfileExt is null");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The supervised number is taken from the selected profile's OutNumber.
        /// </summary>
        private void setSuperviseNumber()
        {
            ViewModelLocator.Instance.Main.MyUser.ServerInfos.SupervisedNumber =
                SelectedProfileExt.Profile.OutNumber;
        }

        /// <summary>
        /// Only MonitoredDevice changes. Device type and softphone registration are left as they
        /// are, unlike in ChangeMonitoredDevice.
        /// </summary>
        private void changeMonitoredDevice(CResult<CProfile> resProfil)
        {
            var device = ViewModelLocator.Instance.Main.MyUser.User.Devices.FirstOrDefault(u =>
                u.Number == resProfil.Result.OutNumber);

            if (device != null)
                ViewModelLocator.Instance.Main.MyUser.MonitoredDevice = device;
        }

        /// <summary>
        /// Only the Rule search instance is driven, by both the rule and the alerter search boxes.
        /// </summary>
        private void goSearchForwardTo(string searchForwardTo)
        {
            Search.ValueToSearch = searchForwardTo;
        }

        /// <summary>
        /// The picked number becomes the rule's forward number, and the search box text is replaced
        /// without starting a new search.
        /// </summary>
        private void setInForwardNumber(CSearchSimpleResult value)
        {
            try
            {
                if (value == null)
                {
                    EditRuleExt.ForwardNumber = null;
                }
                else
                {
                    EditRuleExt.ForwardNumber = value.Number;

                    // For example, Ann with 0612 shows "Ann - 0612", and a row with no name shows
                    // only "0612".
                    _searchForwardTo = String.IsNullOrWhiteSpace(value.DisplayName)
                        ? value.Number
                        : $"{value.DisplayName} - {value.Number}";


                    Command_SaveRule.RaiseCanExecuteChanged();
					RaisePropertyChanged("SearchForwardTo");
				}
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The number goes straight into the shared parameter, so choosing a result changes the
        /// alerter target with no save step.
        /// </summary>
        private void setInAlerterForwardNumber(CSearchSimpleResult value)
        {
            try
            {
                ViewModelLocator.Parameters.AlerterForwardNumber.TypedValue = value.Number;

                // Init passes a result that holds only a number, so on start the box shows just
                // that number.
                _searchAleterForwardTo = String.IsNullOrWhiteSpace(value.DisplayName)
                    ? value.Number
                    : $"{value.DisplayName} - {value.Number}";


                RaisePropertyChanged("SearchAlerterForwardTo");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Closes the rule editor and resets the three search boxes, so no suggestions from the
        /// closed edit remain.
        /// </summary>
        public void ClearEditRuleExt()
        {
            EditRuleExt = null;

            // Setting SearchForwardTo after EditRuleExt is null runs a search. The IsNumber branch
            // is skipped, since an empty string is not expected to match.
            SearchForwardTo = String.Empty;
            // The filter searches are cleared as well, so their contact lists are refilled only on
            // the next search.
            SearchFilterInclusive.ValueToSearch = String.Empty;
            SearchFilterExclusive.ValueToSearch = String.Empty;
            IsDisplayRuleFilter = false;
        }

        /// <summary>
        /// For example, "08:30" gives hour 8, minute 30, and "24:00" gives 23:59:59.999. Text
        /// without exactly one colon gives 00:00, and non-numeric parts make Convert.ToInt32 throw
        /// to the caller.
        /// </summary>
        private DateTime convertHourMinStringToDatetime(DateTime useDateTime, string hourMin)
        {
            var hour = 0;
            var min = 0;
            var sec = 0;
            var mil = 0;
            // result keeps the date of useDateTime; only the time of day is rebuilt below.
            var result = useDateTime;

            // Empty or blank input skips parsing, so the time of day becomes midnight.
            if (!String.IsNullOrWhiteSpace(hourMin))
            {
                var val = hourMin.Split(':');
                // Only two parts are accepted, so "08:30:00" is treated like an empty string.
                if (val != null && val.Length == 2)
                {
                    // A blank minute part, as in "08:", leaves the minute at 0.
                    if (!String.IsNullOrWhiteSpace(val[1]))
                        min = Convert.ToInt32(val[1]);

                    // A leading zero is dropped before the hour is parsed, so "08" is read as "8".
                    // Convert.ToInt32 also accepts "08".
                    if (val[0].Length == 2 && val[0][0] == '0')
                        val[0] = val[0].Substring(1);

                    // "24" cannot be a DateTime hour, so it stands for the last instant of the
                    // same day rather than midnight of the next day.
                    if (val[0] == "24")
                    {
                        hour = 23;
                        min = 59;
                        sec = 59;
                        mil = 999;
                    }
                    else
                        hour = Convert.ToInt32(val[0]);
                }
            }

            // The date part of useDateTime is kept and only the time of day is replaced. If
            // hourMin is empty or has no single colon, the time becomes 00:00:00.000.
            result = new DateTime(result.Year, result.Month, result.Day, hour, min, sec, mil, DateTimeKind.Local);
            return result;
        }

        /// <summary>
        /// isStartDate picks the rounding: down for starts, up for ends. The result uses the same
        /// "HH:mm" form as TimeList.
        /// </summary>
        private string convertDateTimeToHourMinString(DateTime datetime, bool isStartDate = true)
        {
            // Only Utc values are converted. Local and Unspecified values are shown as they are
            // stored.
            if (datetime.Kind == DateTimeKind.Utc)
                datetime = datetime.ToLocalTime();

            string Hour = "00";
            string Min = "00";
            string Res = Hour + ":" + Min;

            var h = datetime.Hour;
            // Start times round down to the quarter hour and end times round up, so the shown
            // range never shrinks. For example, 08:07 as a start gives "08:00", and 17:52 as an
            // end gives Ceiling(52/15)=4, so m=60.
            var m = (isStartDate)
                ? datetime.Minute / 15
                : Convert.ToInt32(Math.Ceiling(Convert.ToDouble(datetime.Minute) / 15d));

            m *= 15;
            // A rounded-up minute of 60 carries into the hour. An end of 23:59:59 becomes hour 24
            // and shows "24:00", which convertHourMinStringToDatetime maps back to 23:59:59.999.
            if (m == 60)
            {
                h++;
                m = 0;
            }

            // Hours below 10 get a leading zero. Hour 24 from the carry is kept as "24".
            Hour = (h < 10) ? "0" + h.ToString() : h.ToString();
            // Minutes below 10 cannot occur here, because m is always 0, 15, 30 or 45, so no zero
            // padding is needed.
            Res = (m != 0) ? Hour + ":" + m.ToString() : Hour + ":" + Min;


            return Res;
        }

        /// <summary>
        /// The two flags are set as a pair, so a filter is exactly one of include or exclude.
        /// </summary>
        private CRuleFilterExt defaultFilter(bool isInclusifFilter)
        {
            var filter = new CRuleFilterExt();

            if (isInclusifFilter)
            {
                filter.IsInclude = true;
                filter.IsExclude = false;
            }
            else
            {
                filter.IsInclude = false;
                filter.IsExclude = true;
            }

            return filter;
        }

        /// <summary>
        /// Called by the constructor and public for a later reload. A reload rebuilds the light
        /// list but leaves the selected profile in place.
        /// </summary>
        public void Init()
        {
            try
            {
                if (_myProfilesLight == null)
                    _myProfilesLight = new ObservableCollection<IProfileLight>();

                // The existing collection is cleared rather than replaced, so bindings to
                // MyProfilesLight stay attached.
                if (_myProfilesLight.Count > 0)
                    _myProfilesLight.Clear();

                // Each light item's IsActive is computed against MyUser.SelectedProfile, so that
                // profile has to be set before Init runs.
                foreach (var p in ViewModelLocator.Instance.Main.MyUser.Profiles)
                {
                    _myProfilesLight.Add(profileToProfileLight(p));
                }

                // The placeholder goes last, which is where onAddProfile expects it.
                _myProfilesLight.Add(new CProfileAdd());

                // Only the first run selects the active profile. Later runs keep
                // SelectedProfileExt, but the rebuilt items carry no IsSelected flag.
                if (SelectedProfileExt == null)
                {
                    // Throws, and is logged, if no profile is active. The alerter seeding below is
                    // then skipped.
                    onSelectedProfile(_myProfilesLight.FirstOrDefault(p => p.IsActive).Guid);
                }

                // A result with only a number shows that number as the alerter target.
                SelectedAlerterForwardTo = new CSearchSimpleResult(){Number = ViewModelLocator.Parameters.AlerterForwardNumber.TypedValue};
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// A number that matches none of the user's devices changes nothing.
        /// </summary>
        public void ChangeMonitoredDevice(string outNumber, string outSet)
        {
            try
            {
                var device =
                    ViewModelLocator.Instance.Main.MyUser.User.Devices.FirstOrDefault(u => u.Number == outNumber);
                // Both branches end by making the found device the monitored one. They differ only
                // in the device type set and in whether the softphone is registered or
                // unregistered.
                if (device != null)
                {
                    // For a one-number device, the out set decides the mode: "Softphone" registers
                    // the softphone, and anything else unregisters it. Other devices decide by
                    // protocol instead.
                    if (device.IsOneNumber)
                    {
                        if (outSet == "Softphone")
                        {
                            device.Type = (int)EDeviceType.SoftPhone;

                            CSoftphoneManager.Init();
                            ViewModelLocator.Instance.Main.MyUser.RaisePropertyChanged(nameof(ZenvoTec.CUser.ServerInfos));
                        }
                        else
                        {
                            device.Type = (int)EDeviceType.DeskPhone;
                            CSoftphoneManager.Unregister();
                            ViewModelLocator.Instance.Main.MyUser.RaisePropertyChanged(nameof(ZenvoTec.CUser.ServerInfos));
                        }

                        // A one-number device is switched by its out set, even when its protocol
                        // would choose otherwise.
                        ViewModelLocator.Instance.Main.MyUser.MonitoredDevice = device;
                    }
                    else
                    {
                        // For devices without one number, the protocol checked in IsOneNumber
                        // makes the device a softphone; any other protocol makes it a desk phone.
                        if (device.Protocole == EProtocol.WelvoniaIP)
                        {
                            device.Type = (int)EDeviceType.SoftPhone;

                            CSoftphoneManager.Init();
                            ViewModelLocator.Instance.Main.MyUser.RaisePropertyChanged(nameof(ZenvoTec.CUser.ServerInfos));
                        }
                        else
                        {
                            device.Type = (int)EDeviceType.DeskPhone;
                            CSoftphoneManager.Unregister();
                            ViewModelLocator.Instance.Main.MyUser.RaisePropertyChanged(nameof(ZenvoTec.CUser.ServerInfos));
                        }

                        ViewModelLocator.Instance.Main.MyUser.MonitoredDevice = device;
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
        #endregion
    }
}
