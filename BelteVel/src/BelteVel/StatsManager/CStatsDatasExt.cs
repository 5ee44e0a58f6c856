/*
 * Holds one statistics query (date range, call, user and stats types, grouping and the owners to
 * report on) as a bindable view model, and loads per-owner results into StatsDatasByOwner.
 * UpdateDatas starts updateDatasAsync in the background. That method picks a grouping from the
 * date span and compares the settings with a snapshot taken after the last load. If something
 * changed, or the update is forced, it queries CStatsManager once per owner and then takes a new
 * snapshot. Date presets come from the static range methods and are applied through SetDates, and
 * CStatsDatasByOwner wraps one owner's rows and flags results that hold only an error.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ObbeLia;
using DaldaLia;
using static BelteVel.StatsManager.SCallType;
using static BelteVel.StatsManager.SUserType;
using static BelteVel.StatsManager.SStatsType;

namespace BelteVel.StatsManager
{
    public class CStatsDatasExt : GalaSoft.MvvmLight.ViewModelBase, ICloneable
    {
        /// <summary>
        /// Maps each owner guid to its runtime type name and is filled by setGuid when OwnersStats
        /// is set; unlike the results and flags it has no JsonIgnore, so it is serialized with the
        /// dates and filters.
        /// </summary>
        public Dictionary<string, string> Guids { get; set; } = new Dictionary<string, string>();
        [JsonIgnore]
        public Stack<CStatsDatasExt> PreviousData { get; private set; } = new Stack<CStatsDatasExt>();
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private ETimeIndicators _timeIndicator;
        private SCallType _callType = SCallType.ALL;
        private SUserType _userType = SUserType.ALL;
        private SStatsType _statsType = TOTALCALL;
        private SGroupBy _groupBy;
        private ObservableCollection<CStatsDatasByOwner> _statsDatasByOwner;
        private ObservableCollection<ITwsDisplay> _ownersStats;
        private bool _reset;
        private bool _loading;
        /// <summary>
        /// Shallow clone of this instance taken after the latest load, with its results cleared;
        /// checkIfUpdateDatas compares against it and setPrevious pushes it onto PreviousData.
        /// </summary>
        private CStatsDatasExt _preparingPreviousData;
        /// <summary>
        /// Each of TODAY through LASTMONTH has a static range method below whose name matches
        /// ignoring case.
        /// </summary>
        public enum ETimeIndicators { NONE, TODAY, YESTERDAY, THISWEEK, LASTWEEK, THISMONTH, LASTMONTH, THISYEAR, LASTYEAR }
        public SCallType CallType
        {
            get { return _callType; }
            set
            {
                _callType = value;
                RaisePropertyChanged(nameof(CallType));
            }
        }
        public SUserType UserType
        {
            get { return _userType; }
            set
            {
                _userType = value;
                RaisePropertyChanged(nameof(UserType));
            }
        }
        public SStatsType StatsType
        {
            get
            {
                return _statsType;
            }
            set
            {
                _statsType = value;
                RaisePropertyChanged(nameof(StatsType));
            }
        }
        public SGroupBy GroupBy
        {
            get
            {
                return _groupBy;
            }
            set
            {
                _groupBy = value;
                RaisePropertyChanged(nameof(GroupBy));
            }
        }
        [JsonIgnore]
        public bool Reset
        {
            get
            {
                return _reset;
            }
            set
            {
                _reset = value;
                RaisePropertyChanged(nameof(Reset));
            }
        }
        [JsonIgnore]
        public bool Loading
        {
            get { return _loading; }
            set
            {
                _loading = value;
                RaisePropertyChanged(nameof(Loading));
            }
        }
        [JsonIgnore]
        public ObservableCollection<CStatsDatasByOwner> StatsDatasByOwner
        {
            get
            {
                return _statsDatasByOwner;
            }
            private set
            {
                _statsDatasByOwner = value;
                RaisePropertyChanged(nameof(StatsDatasByOwner));
                // FirstStatsByOwner is computed from this collection, so its change is raised here
                // too.
                RaisePropertyChanged(() => FirstStatsByOwner);
            }
        }
        [JsonIgnore]
        public CStatsDatasByOwner FirstStatsByOwner
        {
            get
            {
                // Non-null only when there is exactly one owner group; zero or several owners give
                // null.
                return StatsDatasByOwner != null && StatsDatasByOwner.Count == 1 ? StatsDatasByOwner.First() : null;
            }
        }
        [JsonIgnore]
        public ObservableCollection<ITwsDisplay> OwnersStats
        {
            get
            {
                return _ownersStats;
            }
            set
            {
                _ownersStats = value;
                RaisePropertyChanged(nameof(OwnersStats));
                // Rebuilds Guids from the new owners; a null or empty collection leaves the
                // previous Guids in place.
                setGuid();
            }
        }
        public DateTime DateFrom
        {
            get
            {
                return _dateFrom;
            }
            set
            {
                _dateFrom = value;
                RaisePropertyChanged(nameof(DateFrom));
            }
        }
        public DateTime DateTo
        {
            get
            {
                return _dateTo;
            }
            set
            {
                _dateTo = value;
                RaisePropertyChanged(nameof(DateTo));
            }
        }
        public ETimeIndicators TimeIndicator
        {
            get
            {
                return _timeIndicator;
            }
            set
            {
                _timeIndicator = value;
                RaisePropertyChanged(nameof(TimeIndicator));
            }
        }

        public CStatsDatasExt()
        {
            // TimeIndicator is still NONE here, so SetDates falls back to the given range: today
            // from 00:00:00 to 23:59:59.
            SetDates(DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1), TimeIndicator);
        }
        public CStatsDatasExt(ETimeIndicators timeIndicators)
        {
            // The fallback values are the unset DateFrom and DateTo, so with NONE both stay
            // DateTime.MinValue.
            SetDates(timeIndicators);
        }
        public void SetDates(ETimeIndicators timeIndicators = ETimeIndicators.NONE)
        {
            // Re-applies a preset, using the current dates as the fallback.
            SetDates(DateFrom, DateTo, timeIndicators);
        }
        /// <summary>
        /// A preset indicator is resolved by reflection to the public method with the same name,
        /// ignoring case, e.g. LASTWEEK calls LastWeek(). THISYEAR and LASTYEAR resolve to the whole
        /// calendar year. NONE has no such method and falls back to from/to, which must then be
        /// non-null or Value throws. Fields are written directly, so no change notification is
        /// raised; call RaiseDates for that.
        /// </summary>
        public void SetDates(DateTime? from, DateTime? to, ETimeIndicators timeIndicators)
        {
            TimeIndicator = timeIndicators;
            MethodInfo function;
            // GetMethods returns public instance and static methods, inherited ones included, and
            // the first name match wins.
            if ((function = this.GetType().GetMethods().FirstOrDefault(u => u.Name.ToLower() == timeIndicators.ToString().ToLower())) != null)
            {
                // The matched method must take no arguments and return Tuple<DateTime, DateTime>,
                // as the range methods below do; anything else fails at Invoke or at the cast.
                var tuple = (Tuple<DateTime, DateTime>)function.Invoke(this, new object[] { });
                _dateFrom = tuple.Item1;
                _dateTo = tuple.Item2;
            }
            else if (timeIndicators == ETimeIndicators.THISYEAR || timeIndicators == ETimeIndicators.LASTYEAR)
            {
                var year = DateTime.Now.Year - (timeIndicators == ETimeIndicators.LASTYEAR ? 1 : 0);
                _dateFrom = new DateTime(year, 1, 1, 0, 0, 0);
                _dateTo = new DateTime(year, 12, 31, 23, 59, 59);
            }
            else
            {
                _dateFrom = from.Value;
                _dateTo = to.Value;
            }
        }
        /// <summary>
        /// Needed after SetDates, because SetDates writes the backing fields without raising
        /// notifications.
        /// </summary>
        public void RaiseDates()
        {
            RaisePropertyChanged(nameof(DateFrom));
            RaisePropertyChanged(nameof(DateTo));
        }
        private bool checkIfUpdateDatas()
        {
            // Returns true (reload) while nothing has been pushed yet or no snapshot is prepared;
            // the first two loads therefore always run, and from the third on only a change
            // triggers one.
            if (PreviousData.Count > 0)
            {
                if (_preparingPreviousData != null)
                {
                    // Each entry is true when that setting equals the snapshot's; the last is true
                    // when every current owner also appears among the snapshot's owners. Any false
                    // entry means a reload is needed.
                    return new List<bool>() { DateFrom == _preparingPreviousData.DateFrom, DateTo == _preparingPreviousData.DateTo, StatsType == _preparingPreviousData.StatsType, CallType == _preparingPreviousData.CallType, UserType == _preparingPreviousData.UserType, GroupBy == _preparingPreviousData.GroupBy, !OwnersStats.Except(_preparingPreviousData.OwnersStats).Any() }.Any(u => !u);
                }
            }
            return true;
        }
        /// <summary>
        /// Static, so updates on all instances run one at a time.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Appends one owner group even when statsDatas is null or empty, so the owner still
        /// appears with no rows.
        /// </summary>
        private void add(ObservableCollection<CStatsDatasByOwner> statsDatasByOwner, ICollection<ObbeLia.CStatsData> statsDatas, string ownerName)
        {
            if (statsDatasByOwner == null)
            {
                statsDatasByOwner = new ObservableCollection<CStatsDatasByOwner>();
            }
            var statsData = new CStatsDatasByOwner() { OwnerName = ownerName };
            if (statsDatas != null)
            {
                foreach (var statsdata in statsDatas)
                {
                    statsData.Add(statsdata);
                }
            }
            statsDatasByOwner.Add(statsData);
        }
        public void UpdateDatas(bool useIdealGroup = true, bool forceUpdate = false)
        {
            // Returns before loading finishes; Loading reports progress, and exceptions are logged
            // inside updateDatasAsync.
            Sharpnado.Tasks.TaskMonitor.Create(() => updateDatasAsync(useIdealGroup, forceUpdate));
        }
        public SGroupBy GetIdealGroup()
        {
            var days = (DateTo - DateFrom);
            // For example, Today spans 23:59:59, which is Days 0, so the result is CALLHOUR.
            if (days.Days < 1)
            {
                return SGroupBy.CALLHOUR;
            }
            // Adding one second turns a week ending at 23:59:59 into exactly 7 days; a Sunday
            // start matches ThisWeek and LastWeek.
            if (days.Add(TimeSpan.FromSeconds(1)).Days == 7)
            {
                if (DateFrom.DayOfWeek == DayOfWeek.Sunday)
                {
                    return SGroupBy.DAYOFWEEK;
                }
            }
            if (days.Days > 365)
            {
                return SGroupBy.YEAR;
            }
            // For example, LASTYEAR spans 364 days, so it is not YEAR, but 1 Jan is on or before
            // 30 Nov, so the result is MONTH.
            if (DateFrom <= DateTo.AddMonths(-1))
            {
                return SGroupBy.MONTH;
            }
            if (days.Days > 31)
            {
                return SGroupBy.MONTH;
            }
            // For example, 1 Apr to 30 Apr 23:59:59 spans 29 days and 1 Apr is after 30 Mar, so
            // the result is CALLDAY.
            if (days.Days >= 1)
            {
                return SGroupBy.CALLDAY;
            }
            return SGroupBy.MONTH;
        }
        private async Task updateDatasAsync(bool useIdealGroup = true, bool forceUpdate = false)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                // Set only after the semaphore is taken and cleared in finally, which also covers
                // the early return below.
                Loading = true;
                if (OwnersStats == null)
                {
                    return;
                }
                if (useIdealGroup)
                {
                    GroupBy = GetIdealGroup();
                }
                // The non-short-circuit | runs the check even when the update is forced.
                if (checkIfUpdateDatas() | forceUpdate)
                {
                    // Re-resolves the preset so that, for example, TODAY moves to the current day;
                    // custom ranges are kept through the NONE fallback.
                    SetDates(DateFrom, DateTo, TimeIndicator);
                    // Pushes the snapshot from the previous load before the new one starts.
                    setPrevious();
                    ICollection<ObbeLia.CStatsData> statsDatas;
                    string name;
                    string[] guids;
                    // Built separately and assigned in one step, so bound views see either the old
                    // set or the complete new one.
                    var statsDatasByOwner = new ObservableCollection<CStatsDatasByOwner>();
                    foreach (var ownerStats in OwnersStats)
                    {
                        statsDatas = null;
                        name = string.Empty;
                        if (ownerStats is CContactExt contact)
                        {
                            // A contact whose query returns null is skipped and gets no group.
                            statsDatas = await CStatsManager.Instance.GetStats(new[] { ownerStats.Guid }, DateFrom, DateTo, CallType, UserType, GroupBy);
                            if (statsDatas == null)
                            {
                                continue;
                            }
                            name = contact.DisplayName;
                        }
                        if (ownerStats is CContactsListExt contactsListExt)
                        {
                            // A list that is not among the user's own lists gets an empty group
                            // named Unknown.
                            if ((await TWS_Manager.CTwsManager.PeopleManager.GetAllMyListsAsync(true)).Any(u => u.Guid == contactsListExt.Guid))
                            {
                                // Only members that are users are kept; they are sorted by display
                                // name and queried together in one call.
                                guids = (await TWS_Manager.CTwsManager.PeopleManager.GetPeopleByMyListAsync(contactsListExt.Guid, true)).Where(u => u.Contact.IsUser).OrderBy(u => u.DisplayName).Select(u => u.Contact.Guid).ToArray();
                                statsDatas = await CStatsManager.Instance.GetStats(guids, DateFrom, DateTo, CallType, UserType, GroupBy);
                                name = contactsListExt.ContactsList.Name;

                            }
                            else
                            {
                                statsDatas = new List<ObbeLia.CStatsData>();
                                name = Language.Unknown;
                            }
                        }
                        if (ownerStats is CStatsPhoneQueue statsPhoneQueue)
                        {
                            statsDatas = await CStatsManager.Instance.GetStats(new[] { ownerStats.Guid }, DateFrom, DateTo, CallType, UserType, GroupBy);
                            name = statsPhoneQueue.Name;
                        }
                        if (ownerStats is CStatsDirectory statsDirectory)
                        {
                            // Queried for the current user with user type DIRECTORY and the
                            // directory guid as an extra filter; this call ignores UserType.
                            statsDatas = await CStatsManager.Instance.GetStats(new[] { DaldaLia.ViewModelLocator.CurrentUser.Contact.Guid }, DateFrom, DateTo, CallType, SUserType.DIRECTORY, ownerStats.Guid, GroupBy);
                            name = statsDirectory.Name;
                        }
                        // Owners of any other type leave statsDatas null and get no group.
                        if (statsDatas != null)
                        {
                            add(statsDatasByOwner, statsDatas, name);
                        }
                    }
                    this.StatsDatasByOwner = statsDatasByOwner;
                    // The snapshot is taken only after a successful load; on an exception neither
                    // the results nor the snapshot change.
                    preparingPrevious();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
                Loading = false;
            }
        }
        public int CountDatas()
        {
            // Largest row count among the owners; Max throws on an empty collection, and a null
            // StatsDatasByOwner throws as well.
            return StatsDatasByOwner.Max(u => u.Count);
        }
        public object Clone()
        {
            // Shallow: reference members such as OwnersStats, Guids and PreviousData are shared
            // with the clone.
            return this.MemberwiseClone();
        }
        private void setGuid()
        {
            if (OwnersStats != null && OwnersStats.Count > 0)
            {
                Guids.Clear();
                foreach (var display in OwnersStats)
                {
                    // Dictionary.Add throws when a guid repeats.
                    Guids.Add(display.Guid, display.GetType().Name);
                }
            }
        }
        public string GetDateName()
        {
            // THISYEAR, LASTYEAR and NONE fall through to the default.
            switch (TimeIndicator)
            {
                case ETimeIndicators.TODAY:
                    return Language.STATS_Time_Today;
                case ETimeIndicators.YESTERDAY:
                    return Language.STATS_Time_Yesterday;
                case ETimeIndicators.THISWEEK:
                    return Language.STATS_Time_ThisWeek;
                case ETimeIndicators.LASTWEEK:
                    return Language.STATS_Time_LastWeek;
                case ETimeIndicators.THISMONTH:
                    return Language.STATS_Time_ThisMonth;
                case ETimeIndicators.LASTMONTH:
                    return Language.STATS_Time_LastMonth;
                default:
                    return Language.Unknown;
            }
        }
        private void preparingPrevious()
        {
            _preparingPreviousData = (CStatsDatasExt)this.Clone();
            // Drops the results reference so the snapshot holds only settings.
            _preparingPreviousData._statsDatasByOwner = null;
        }
        private void setPrevious()
        {
            if (_preparingPreviousData != null)
            {
                PreviousData.Push(_preparingPreviousData);
            }
            _preparingPreviousData = null;
        }
        public SGroupBy[] GetUsableGroups()
        {
            // One second is added so a range ending at 23:59:59 counts whole days: a week gives 7
            // and April gives 30.
            var days = (DateTo.AddSeconds(1) - DateFrom);
            var groups = new List<SGroupBy>() { SGroupBy.CALLHOUR };
            if (days.Days >= (7))
            {
                groups.Add(SGroupBy.DAYOFWEEK);
            }
            if (days.Days >= (1))
            {
                // Guards AddMonths(-1), which throws ArgumentOutOfRangeException when the result
                // would fall before DateTime.MinValue.
                if (DateTo > DateTime.MinValue.AddMonths(1))
                {
                    // CALLDAY is offered only for spans shorter than a month.
                    if (DateFrom > DateTo.AddMonths(-1))
                    {
                        groups.Add(SGroupBy.CALLDAY);
                    }
                }
            }
            if (DateFrom.Month == DateTo.Month)
            {
                // MONTH is offered for a range covering exactly one calendar month; for example,
                // April gives 30 days, which equals DaysInMonth.
                if (DateTime.DaysInMonth(DateFrom.Year, DateFrom.Month) == days.Days)
                {
                    groups.Add(SGroupBy.MONTH);
                }
            }
            if (DateTo > DateTime.MinValue.AddMonths(1))
            {
                // MONTH is also offered for spans of a month or more.
                if (DateFrom <= DateTo.AddMonths(-1))
                {
                    groups.Add(SGroupBy.MONTH);
                }
            }
            if (days.Days >= 365)
            {
                groups.Add(SGroupBy.YEAR);
            }
            return groups.ToArray();
        }
        public static Tuple<DateTime, DateTime> Today()
        {
            var from = DateTime.Now.Date;
            var to = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            return Tuple.Create(from, to);
        }
        public static Tuple<DateTime, DateTime> Yesterday()
        {
            var from = DateTime.Now.Date.AddDays(-1);
            var to = DateTime.Now.Date.AddSeconds(-1);
            return Tuple.Create(from, to);
        }
        public static Tuple<DateTime, DateTime> ThisWeek()
        {
            // DayOfWeek counts Sunday as 0, so weeks run Sunday to Saturday; on a Wednesday (3),
            // from goes three days back.
            var from = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek);
            var to = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek + 7).AddSeconds(-1);
            return Tuple.Create(from, to);
        }
        public static Tuple<DateTime, DateTime> LastWeek()
        {
            // The same week shifted seven days back, ending one second before this week's Sunday.
            var from = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek - 7);
            var to = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek).AddSeconds(-1);
            return Tuple.Create(from, to);
        }
        public static Tuple<DateTime, DateTime> ThisMonth()
        {
            var days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            var from = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
            var to = new DateTime(DateTime.Now.Year, DateTime.Now.Month, days, 23, 59, 59);
            return Tuple.Create(from, to);
        }
        public static Tuple<DateTime, DateTime> LastMonth()
        {
            // AddMonths(-1) turns January into December of the previous year; to is one second
            // before the first day of this month.
            var from = new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, 1, 0, 0, 0);
            var to = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).AddSeconds(-1);
            return Tuple.Create(from, to);
        }

        public string ExportCsv()
        {
            return null;
        }
    }
    /// <summary>
    /// One owner's result rows plus a display name, filled by add.
    /// </summary>
    public class CStatsDatasByOwner : ObservableCollection<ObbeLia.CStatsData>
    {
        private string _ownerName;
        public bool IsOk
        {
            get
            {
                // A single row with Message "ERROR" marks a failed query; OwnerName then gets "*"
                // appended, so "Sales" becomes "Sales*".
                if (this.Count == 1 && this[0].Message == "ERROR")
                {
                    return false;
                }
                return true;
            }
        }
        public string OwnerName
        {
            get
            {
                if (!IsOk)
                {
                    return _ownerName + "*";
                }
                return _ownerName;
            }
            set
            {
                _ownerName = value;
            }
        }
        public CStatsDatasByOwner() : base() { }
    }
}
