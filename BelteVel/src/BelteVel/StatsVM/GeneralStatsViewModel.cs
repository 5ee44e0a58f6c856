/*
 * Drives the general statistics page around one shared CStatsDatasExt that every handler reads and
 * changes. UI commands (refresh, date change, group choice, clicking a chart point) and three
 * messenger messages (page change, new owners to graph, language change) lead in, and most of them
 * end in refresh. refresh rebuilds the stats-type menu, adjusts the call filter, publishes which
 * groupings can be used and asks the data object to update. The constructor subscribes to the
 * messages before it builds the menu and runs the first refresh.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using DorsaLix;
using TWS_Logger;

using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BelteVel.StatsManager;
using DaldaLia;

namespace BelteVel.StatsVM
{
    public class GeneralStatsViewModel : ViewModelBase
    {
        /// <summary>
        /// Created on first read through StatsDatasExt, so the getter never hands out null, even
        /// after null is assigned through the setter.
        /// </summary>
        private CStatsDatasExt _statsDatasExt;

        private ObservableCollection<SStatsType> _menuStatsType;
        private ObservableCollection<SUserType> _menuUsersType;
        private ObservableCollection<SCallType> _menuCallsType;

        private RelayCommand _commandRefreshDatas;
        private RelayCommand<string> _commandChangeDates;
        private RelayCommand<string> _commandChooseGroupBy;
        private RelayCommand<object> _commandDataClick;

        /// <summary>
        /// Five grouping flags bound by the view; displayUsableGroup rewrites them on each refresh.
        /// </summary>
        private CUsableGroups _usableGroups;

        public CStatsDatasExt StatsDatasExt
        {
            get
            {
                if (_statsDatasExt == null)
                    _statsDatasExt = new CStatsDatasExt();
                
                return _statsDatasExt;
            }
            set { _statsDatasExt = value; RaisePropertyChanged(); }
        }

        public RelayCommand CommandRefreshDatas
        {
            get
            {
                if (_commandRefreshDatas == null)
                    _commandRefreshDatas = new RelayCommand(onRefreshDatas);

                return _commandRefreshDatas;
            }
        }

        public RelayCommand<string> CommandChooseGroupBy
        {
            get
            {
                if (_commandChooseGroupBy == null)
                    _commandChooseGroupBy = new RelayCommand<string>(onChooseGroupBy);

                return _commandChooseGroupBy;
            }
        }

        public RelayCommand<object> CommandDataClick
        {
            get
            {
                if (_commandDataClick == null)
                    _commandDataClick = new RelayCommand<object>(onDataClick);

                return _commandDataClick;
            }
        }

        public ObservableCollection<SStatsType> MenuStatsType
        {
            get { return _menuStatsType; }
            set { _menuStatsType = value; RaisePropertyChanged(); }
        }

        public CUsableGroups UsableGroups
        {
            get
            {
                if (_usableGroups == null)
                    _usableGroups = new CUsableGroups();

                return _usableGroups;
            }
            set { _usableGroups = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Fixed filter choices, built once on first read; unlike MenuStatsType they are not
        /// rebuilt when the language changes.
        /// </summary>
        public ObservableCollection<SUserType> MenuUsersType
        {
            get
            {
                if (_menuUsersType == null)
                    _menuUsersType = new ObservableCollection<SUserType> { SUserType.ALL, SUserType.INTERN, SUserType.EXTERN };

                return _menuUsersType;
            }
        }

        public ObservableCollection<SCallType> MenuCallsType
        {
            get
            {
                if (_menuCallsType == null)
                    _menuCallsType = new ObservableCollection<SCallType> { SCallType.ALL, SCallType.INCOMING, SCallType.OUTGOING };

                return _menuCallsType;
            }
        }

        public RelayCommand<string> CommandChangeDates
        {
            get
            {
                if (_commandChangeDates == null)
                    _commandChangeDates = new RelayCommand<string>(onChangeDates);
                
                return _commandChangeDates;
            }
        } 

        public GeneralStatsViewModel()
        {
            CStatsMessenger.STATS_PAGE_CHANGED.Receive(
                this,
                onPageChanged);

            CStatsMessenger.STATS_UPDATE_GRAPH.Receive(
                this,
                onUpdateGraph);

            CMessengerManager.LANGUAGECHANGED.Receive(
                this,
                onLanguageChanged);

            setMenuStatsType();
            refresh(true);
        }

        private void onLanguageChanged(string obj)
        {
            setMenuStatsType();
        }

        /// <summary>
        /// Starts from the full SStatsType list and removes entries that do not fit the current
        /// call type and owners. Example: CallType OUTGOING with one owner that is a
        /// CPhoneQueueExt. TOTALPICKUPTIME is removed, then added back at the end of the list.
        /// TOTALSPEAKINGTIME and AVGCALLTIME are removed.
        /// </summary>
        private void setMenuStatsType()
        {
            try
            {
                ObservableCollection<SStatsType> localInterface = new ObservableCollection<SStatsType>(SStatsType.ToCollection());

                // Pickup time is kept only for incoming calls, unless the queue rule below adds it
                // back.
                if (StatsDatasExt.CallType != SCallType.INCOMING && localInterface.Contains(SStatsType.TOTALPICKUPTIME))
                {
                    localInterface.Remove(SStatsType.TOTALPICKUPTIME);
                }

                if (StatsDatasExt.OwnersStats != null)
                {
                    // Queue rules apply as soon as any owner is a queue. Pickup time is restored
                    // only when that queue is the single owner; with two or more owners it stays
                    // removed.
                    if (StatsDatasExt.OwnersStats.Any(u => u is CPhoneQueueExt))
                    {
                        if (!localInterface.Contains(SStatsType.TOTALPICKUPTIME) && StatsDatasExt.OwnersStats.Count == 1)
                        {
                            localInterface.Add(SStatsType.TOTALPICKUPTIME);
                        }

                        if (localInterface.Contains(SStatsType.TOTALSPEAKINGTIME))
                        {
                            localInterface.Remove(SStatsType.TOTALSPEAKINGTIME);
                        }

                        if (localInterface.Contains(SStatsType.AVGCALLTIME))
                        {
                            localInterface.Remove(SStatsType.AVGCALLTIME);
                        }
                    }
                }

                // Assigning a new collection raises the change notification, so the bound menu is
                // replaced as a whole.
                MenuStatsType = localInterface;

                // Keeps the selected type valid: if the rules removed it, the page falls back to
                // TOTALCALL.
                if (!MenuStatsType.Contains(StatsDatasExt.StatsType))
                {
                    StatsDatasExt.StatsType = SStatsType.TOTALCALL;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onActiveMenuAsync(CMenuItem menuItem)
        {
            object oType = menuItem.UserData;
            if (oType is SStatsType)
            {
                SStatsType type = (SStatsType)oType;
                StatsDatasExt.StatsType = type;
                refresh(true);
            }
        }

        /// <summary>
        /// Order matters. The menu is rebuilt first so StatsType is valid before the data update.
        /// When queues are among the owners, the call filter is then forced to ALL. Group flags are
        /// published before UpdateDatas runs. Any exception is logged and the page keeps its
        /// previous data.
        /// </summary>
        private void refresh(bool useIdealGroup = true)
        {
            try
            {
                setMenuStatsType();
                if (StatsDatasExt.OwnersStats != null && StatsDatasExt.OwnersStats.Any(u => u is CPhoneQueueExt))
                {
                    StatsDatasExt.CallType = SCallType.ALL;
                }
                displayUsableGroup();
                StatsDatasExt.UpdateDatas(useIdealGroup, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Sets each flag to whether GetUsableGroups lists that grouping; for example, an array
        /// holding only CALLDAY and MONTH enables just days and months.
        /// </summary>
        private void displayUsableGroup()
        {
            SGroupBy[] gb = StatsDatasExt.GetUsableGroups();
            UsableGroups.GroupHours = gb.Contains(SGroupBy.CALLHOUR);
            UsableGroups.GroupDaysOfWeek = gb.Contains(SGroupBy.DAYOFWEEK);
            UsableGroups.GroupDays = gb.Contains(SGroupBy.CALLDAY);
            UsableGroups.GroupMonths = gb.Contains(SGroupBy.MONTH);
            UsableGroups.GroupYears = gb.Contains(SGroupBy.YEAR);
        }

        private void onRefreshDatas()
        {
            refresh();
        }

        private void onChangeDates(string dateLabel)
        {
            refresh();
        }

        private void onChooseGroupBy(string groupBy)
        {
            StatsDatasExt.GroupBy = SGroupBy.Get(groupBy);
            // Passes false so the GroupBy just chosen is used for this update instead of the ideal
            // grouping.
            refresh(false);
        }

        private void onDataClick(object parameter)
        {
            // Only a pair of DateTimes narrows the range; any other parameter, or null, makes the
            // click do nothing.
            Tuple<DateTime, DateTime> dates = parameter as Tuple<DateTime, DateTime>;
            if (dates != null)
            {
                // The range is set with no time indicator, and RaiseDates then signals the new
                // dates before the data is reloaded.
                StatsDatasExt.SetDates(dates.Item1, dates.Item2, CStatsDatasExt.ETimeIndicators.NONE);
                StatsDatasExt.RaiseDates();
                refresh();
            }
        }

        private void onPageChanged(NotificationMessage<SStatsType> obj)
        {
            SStatsType type = obj.Content;
            StatsDatasExt.StatsType = type;
            refresh();
        }

        private void onUpdateGraph(NotificationMessage<IEnumerable<ITwsDisplay>> notification)
        {
            IEnumerable<ITwsDisplay> displays = notification.Content;
            if (displays != null)
            {
                // The displays are copied into a new collection, and Reset is set so the next
                // update starts from the new owners with the ideal grouping.
                StatsDatasExt.OwnersStats = new ObservableCollection<ITwsDisplay>(displays);
                StatsDatasExt.Reset = true;
                refresh(true);
            }
        }
    }
}
