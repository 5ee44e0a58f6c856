/*
 * Column chart control that draws the CStatsDatasExt bound to StatsDatas as one ColumnSeries per
 * owner group, with X-axis labels chosen by GroupBy and a Y-axis scaled from the largest value.
 * The property callback and the Loaded/Unloaded handlers keep a PropertyChanged subscription on
 * the bound object, so a change to its StatsDatasByOwner rebuilds the series through setDatas,
 * which then refreshes both axes through setAxis. Column values are read by reflection from the
 * property whose name is StatsType.Data. Clicking a column turns the clicked point into a start
 * and end time for its year, month or day and passes them to MyDataClickCommand.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Definitions.Series;
using LiveCharts.Wpf;
using QuabeNor.Behavior;
using TWS_Logger;
using BelteVel.StatsManager;
using ObbeLia;
using TWS_Localizing.Languages;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using TWS_Localizing;
using System.Collections.ObjectModel;
using ZenvoTec.Messenger;
using System.Globalization;

namespace BelteVel
{
    public class MyCartesianChart : CartesianChart
    {




        #region --- Properties ---

        public CStatsDatasExt StatsDatas
        {
            get { return (CStatsDatasExt)GetValue(StatsDatasProperty); }
            set { SetValue(StatsDatasProperty, value); }
        }

        public ICommand MyDataClickCommand
        {
            get { return (ICommand)GetValue(MyDataClickCommandProperty); }
            set { SetValue(MyDataClickCommandProperty, value); }
        }

        #endregion --- Properties ---

        #region --- DependencyProperties ---

        /// <summary>
        /// Registered as attached but read through the instance wrapper; its callback wires change
        /// notification and redraws on each new value.
        /// </summary>
        public static readonly DependencyProperty StatsDatasProperty = DependencyProperty.RegisterAttached("StatsDatas", typeof(CStatsDatasExt), typeof(MyCartesianChart), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(onStatsDatasChange)));
        /// <summary>
        /// Receives the clicked period as a Tuple of start and end DateTime; it has no callback, so
        /// assigning it does not redraw.
        /// </summary>
        public static readonly DependencyProperty MyDataClickCommandProperty = DependencyProperty.RegisterAttached("MyDataClickCommand", typeof(ICommand), typeof(MyCartesianChart), new FrameworkPropertyMetadata(null, null));

        private static void onStatsDatasChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Subscribes only while loaded; before loading, onLoaded does it, and dropping the old
            // value here stops a replaced object from still redrawing this chart.
            if (d is MyCartesianChart loadedGraph && loadedGraph.IsLoaded)
            {
                if (e.OldValue is CStatsDatasExt oldDatas)
                {
                    oldDatas.PropertyChanged -= loadedGraph.onStatsDatasPropertyChanged;
                }
                if (e.NewValue is CStatsDatasExt newDatas)
                {
                    newDatas.PropertyChanged += loadedGraph.onStatsDatasPropertyChanged;
                }
            }
            // Redraws for any new non-null value, loaded or not; a null value leaves the current
            // series and axes in place.
            if (((d as MyCartesianChart) is MyCartesianChart myGraph) && (e.NewValue is CStatsDatasExt))
            {
                myGraph.setDatas();
            }
        }
        #endregion --- DependencyProperties ---

        #region --- Constructor && Registered Events ---

        public MyCartesianChart() : base()
        {
            initGraph();
            DataClick += onDataClick;
            Loaded += onLoaded;
            Unloaded += onUnloaded;

            // Axis titles and labels come from localized strings and the current culture, so a
            // language change rebuilds the axes but not the series.
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
        }

        private void onLanguageChanged(string obj)
        {
            setAxis();
        }


        #endregion --- Constructor && Registered Events ---

        #region --- OnUnloaded ---

        /// <summary>
        /// Unsubscribes from the object that is bound now; an object replaced while loaded is
        /// unsubscribed in the property callback.
        /// </summary>
        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            if (StatsDatas != null)
            {
                StatsDatas.PropertyChanged -= onStatsDatasPropertyChanged;
            }

        }

        #endregion --- OnUnloaded ---

        #region --- onLoaded ---

        /// <summary>
        /// Subscription happens on Loaded, or in the property callback while loaded, so changes raised
        /// before the chart is loaded are seen only through the property callback.
        /// </summary>
        private void onLoaded(object sender, RoutedEventArgs e)
        {
            if (StatsDatas != null)
            {
                StatsDatas.PropertyChanged += onStatsDatasPropertyChanged;
            }
        }

        private void onStatsDatasPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of StatsDatasByOwner redraws; other notifications, such as a new
            // GroupBy, show at the next redraw.
            if (e.PropertyName == nameof(CStatsDatasExt.StatsDatasByOwner))
            {
                this.setDatas();
            }
        }

        #endregion --- onLoaded ---

        #region --- onDataClick ---

        /// <summary>
        /// chartPoint.Key is taken as an index into the first owner group that has items, so the
        /// date comes from that group whichever series was clicked.
        /// </summary>
        private void onDataClick(object sender, ChartPoint chartPoint)
        {
            try
            {
                CStatsDatasByOwner stats = null;
                for (int i = 0; i < StatsDatas.StatsDatasByOwner.Count; i++)
                {
                    if (StatsDatas.StatsDatasByOwner[i].Count > 0)
                    {
                        stats = StatsDatas.StatsDatasByOwner[i];
                        break;
                    }
                }
                var statsData = stats[chartPoint.Key];

                // MinValue marks that no period was built; only YEAR, MONTH and CALLDAY build one,
                // so clicks under other groupings run no command.
                DateTime newDateFrom = DateTime.MinValue;

                DateTime newDateTo = DateTime.MaxValue;

                if (StatsDatas.GroupBy == SGroupBy.YEAR)
                {
                    newDateFrom = new DateTime(statsData.CallYear, 1, 1, 0, 0, 0);

                    // Each range ends one second before the next period: CallYear Y gives 1
                    // January of Y at 00:00:00 to 31 December of Y at 23:59:59.
                    newDateTo = newDateFrom.AddYears(1).AddSeconds(-1);
                }
                if (StatsDatas.GroupBy == SGroupBy.MONTH)
                {
                    // Months before DateFrom's month belong to the year after the query started.
                    int monthYear = StatsDatas.DateFrom.Year + (statsData.CallMonth < StatsDatas.DateFrom.Month ? 1 : 0);
                    // Example: DateFrom in October and CallMonth 3 gives March of the next year,
                    // up to its last second.
                    newDateFrom = new DateTime(monthYear, statsData.CallMonth, 1, 0, 0, 0);

                    newDateTo = newDateFrom.AddMonths(1).AddSeconds(-1);
                }
                if (StatsDatas.GroupBy == SGroupBy.CALLDAY)
                {
                    // Days before DateFrom's day belong to the month after the query started.
                    DateTime dayMonth = StatsDatas.DateFrom.Date;
                    if (statsData.CallDay < dayMonth.Day)
                    {
                        dayMonth = dayMonth.AddMonths(1);
                    }
                    // Example: DateFrom on the 28th and CallDay 5 gives the 5th of the following
                    // month, from 00:00:00 to 23:59:59.
                    newDateFrom = new DateTime(dayMonth.Year, dayMonth.Month, statsData.CallDay, 0, 0, 0);

                    newDateTo = newDateFrom.AddDays(1).AddSeconds(-1);
                }
                if (MyDataClickCommand != null && newDateFrom != DateTime.MinValue)
                {
                    MyDataClickCommand.Execute(new Tuple<DateTime, DateTime>(newDateFrom, newDateTo));
                }
            }
            catch (Exception exp)
            {
                // Any exception, including an index outside the group, is logged and no command
                // runs.
                CLogger.Error(exp);
            }
        }

        #endregion --- onDataClick ---

        #region --- initGraph ---

        private void initGraph()
        {
            // Starts empty; setDatas adds series and matches them to owner groups by title.
            Series = new SeriesCollection();

            LegendLocation = LegendLocation.Bottom;

            BlendingBehavior.SetPropertyValue(ChartLegend, nameof(Foreground));

            ChartLegend.Margin = new Thickness(0, 10, 0, 0);
        }

        #endregion --- initGraph ---


        #region --- create Graph ---

        private void setDatas()
        {
            // Locking this serializes concurrent redraws of the same chart.
            lock (this)
            {
                try
                {
                    if (StatsDatas == null)
                    {
                        return;
                    }

                    // A change in group count or a Reset request drops every series and rebuilds;
                    // otherwise existing series are kept and their values edited in place.
                    if (StatsDatas.StatsDatasByOwner.Count != Series.Count() || StatsDatas.Reset)
                    {
                        Series.Clear();
                    }

                    // Reset is consumed here so later updates reuse the series.
                    StatsDatas.Reset = false;

                    foreach (var stats in StatsDatas.StatsDatasByOwner)
                    {
                        // Two groups with the same OwnerName resolve to one series, and the later
                        // group's values overwrite the earlier one's.
                        ISeriesView seriesView = Series.FirstOrDefault(u => u.Title == stats.OwnerName);

                        if (seriesView == null)
                        {
                            seriesView = new ColumnSeries() { Title = stats.OwnerName, DataLabels = true };

                            Series.Add(seriesView);
                        }

                        setColumns(stats, StatsDatas.StatsType, seriesView);
                    }

                    // Axes follow the data because the Y scale and X labels depend on the new
                    // values and grouping.
                    setAxis();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }

        }
        #endregion --- create Graph ---

        #region --- setAxis ---

        private void setAxis()
        {
            try
            {
                // Axes are created on first use; later calls only reconfigure the first axis on
                // each side.
                if (AxisX.Count == 0)
                {
                    AxisX.Add(newAxis());
                }

                if (AxisY.Count == 0)
                {
                    AxisY.Add(newAxis());
                }

                setAxisX(this.StatsDatas, AxisX[0]);

                setAxisY(this.StatsDatas, AxisY[0]);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion --- setAxis ---

        #region --- newAxis ---

        /// <summary>
        /// Builds an axis with 13-point text and registers its Foreground with BlendingBehavior, as
        /// initGraph does for the legend.
        /// </summary>
        private Axis newAxis()
        {
            Axis axis = new Axis() { Foreground = Brushes.Black, FontSize = 13 };

            BlendingBehavior.SetPropertyValue(axis, nameof(Foreground));

            return axis;
        }

        #endregion --- newAxis ---

        #region --- setColumns ---

        private void setColumns(CStatsDatasByOwner statsDatasByOwner, SStatsType statsType, ISeriesView columnSeries)
        {
            try
            {
                // Each non-null item gives one int, read by reflection from the property named by
                // statsType.Data; if that property is missing or not an int, the exception is
                // logged and the series keeps its values.
                ChartValues<int> columnSeriesValues = new ChartValues<int>(statsDatasByOwner.Where(u => u != null).Select(u => (int)u.GetType().GetProperty(statsType.Data).GetValue(u)));

                // A new series takes the list; an existing one keeps its own Values collection,
                // which is edited in place.
                if (columnSeries.Values == null)
                {
                    columnSeries.Values = columnSeriesValues;
                }
                else
                {
                    // Example: 5 old and 3 new values overwrite indices 0 to 2, then the loop
                    // below removes the last two; 3 old and 5 new overwrite three and append two.
                    for (int i = 0; i < columnSeriesValues.Count; i++)
                    {
                        if (i < columnSeries.Values.Count)
                        {
                            columnSeries.Values[i] = columnSeriesValues[i];
                        }
                        else
                        {
                            columnSeries.Values.Add(columnSeriesValues[i]);
                        }
                    }

                    if (columnSeries.Values.Count > columnSeriesValues.Count)
                    {
                        int count = columnSeries.Values.Count - columnSeriesValues.Count;

                        for (int i = 0; i < count; i++)
                        {
                            columnSeries.Values.RemoveAt(columnSeries.Values.Count - 1);
                        }
                    }
                }

                
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Builds two stacked series titled Success and UnSuccess, each reading the property of
        /// that exact name by reflection, one value per item, with no null filtering.
        /// </summary>
        private List<StackedColumnSeries> setSuccessColumns(CStatsDatasByOwner statsDatasByOwner)
        {
            var stackSeries = new List<StackedColumnSeries>();

            string[] titles = { "Success", "UnSuccess" };

            for (int j = 0; j < 2; j++)
            {
                var columnSeries = new StackedColumnSeries() { Title = titles[j], DataLabels = true };

                var columnSerieValues = new ChartValues<int>();

                foreach (var data in statsDatasByOwner)
                {
                    int value = (int)(data.GetType().GetProperty(titles[j])
                        .GetValue(data));

                    columnSerieValues.Add(value);
                }

                // StackMode.Values stacks the raw numbers rather than percentages.
                columnSeries.StackMode = StackMode.Values;

                columnSeries.Values = columnSerieValues;

                stackSeries.Add(columnSeries);
            }

            return stackSeries;
        }

        #endregion --- setColumns ---

        #region --- setAxisY ---

        private void setAxisY(CStatsDatasExt statsData, Axis axis)
        {
            // Step and maximum are both computed over every item of every owner group.
            int step = getStep(statsData.StatsDatasByOwner, statsData.StatsType);

            int maxValue = getMaxValue(statsData.StatsDatasByOwner, statsData.StatsType);

            axis.ShowLabels = true;

            axis.Separator = new LiveCharts.Wpf.Separator() { IsEnabled = true, Stroke = Brushes.LightGray, Step = step };

            axis.MinValue = 0;

            // The upper bound is pinned only at a nonzero multiple of the step, otherwise NaN
            // leaves it to the chart: a maximum of 40 gives step 5 and bound 40, while 37 gives
            // step 4 and NaN.
            axis.MaxValue = (maxValue % step == 0) && maxValue != 0 ? maxValue : double.NaN;

            axis.IsMerged = false;

            axis.Title = statsData.StatsType.Label;

            // A localized incoming or outgoing suffix is added; other call types keep the plain
            // label.
            if (statsData.CallType == SCallType.INCOMING)
            {
                axis.Title += " " + TWS_Localizing.Languages.Language.STATS_Incoming;
            }
            else if (statsData.CallType == SCallType.OUTGOING)
            {
                axis.Title += " " + TWS_Localizing.Languages.Language.STATS_Outgoing;
            }

            if (statsData.StatsType.DisplayStatsType == EDisplayStatsType.TIME)
            {
                var span = TimeSpan.FromSeconds(maxValue);

                // TIME values are seconds shown as TimeSpan text, so 3725 becomes 01:02:05.
                axis.LabelFormatter = l => TimeSpan.FromSeconds(l).ToString();
            }
            else
            {
                axis.LabelFormatter = null;
            }
        }

        /// <summary>
        /// Rounds the maximum up to the next multiple of 10 and divides by 10, giving about ten
        /// separators; a maximum already on a multiple goes a full 10 higher, 40 giving 50 and step
        /// 5. Results of 1 or less become 2, an empty collection gives 2, and a failure gives 1.
        /// </summary>
        private int getStep(ObservableCollection<CStatsDatasByOwner> datas, SStatsType statsType)
        {
            try
            {
                if (datas.Count <= 0)
                {
                    return 2;
                }

                int maxValue = getMaxValue(datas, statsType);

                int res = ((10 - maxValue % 10) + maxValue) / 10;

                if (res <= 1)
                {
                    res = 2;
                }
                return res;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return 1;
        }

        /// <summary>
        /// Flattens all owner groups and returns the largest reflected int among non-null items, or
        /// 0 when there are none; if every item is null, Max throws on the empty sequence and the
        /// catch logs and returns 0.
        /// </summary>
        private static int getMaxValue(ObservableCollection<CStatsDatasByOwner> datas, SStatsType statsType)
        {
            try
            {
                var all = datas.SelectMany(u => u).ToArray();

                if (all != null && all.Count() > 0)
                {
                    return all.Where(u => u != null).Max(u => (int)u.GetType().GetProperty(statsType.Data).GetValue(u));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return 0;
        }
        #endregion --- setAxisY ---

        #region --- setAxisX ---

        private void setAxisX(CStatsDatasExt statsData, Axis axis)
        {
            axis.ShowLabels = true;

            // A step of 1 keeps one label per column, with this axis's separator lines turned off.
            axis.Separator = new LiveCharts.Wpf.Separator() { IsEnabled = false, Step = 1 };

            axis.IsMerged = false;

            // Each matching grouping below replaces the list; a grouping matched by none leaves an
            // empty list and the previous title.
            axis.Labels?.Clear();

            // Groupings are compared through their Value members.
            if (statsData.GroupBy.Value == SGroupBy.CALLDAY.Value)
            {
                axis.Labels = new List<string>();

                axis.Title = TWS_Localizing.Languages.Language.STATS_Days;

                // One label per counted data point, numbered by calendar day from DateFrom:
                // starting on the 30th of a 31-day month gives 30, 31, 1, 2 and so on.
                for (int i = 0; i < statsData.CountDatas(); i++)
                {
                    axis.Labels.Add(string.Format("{0}", statsData.DateFrom.AddDays(i).Day));
                }
            }

            if (statsData.GroupBy.Value == SGroupBy.DAYOFWEEK.Value)
            {
                axis.Labels = new List<string>();

                axis.Title = TWS_Localizing.Languages.Language.STATS_DayOfWeek;

                // Enum order runs Sunday to Saturday; each name is cut to three characters in the
                // current culture, then title-cased with LangHelper's culture.
                var dayNames = Enum.GetValues(typeof(DayOfWeek));

                foreach (var dayName in dayNames)
                {
                    string dayStr = DateTimeFormatInfo.CurrentInfo.GetDayName((DayOfWeek)dayName).Substring(0, 3);
                    dayStr = LangHelper.CurrentCulture.TextInfo.ToTitleCase(dayStr);
                    axis.Labels.Add(dayStr);
                }
            }

            if (statsData.GroupBy.Value == SGroupBy.CALLHOUR.Value)
            {
                axis.Labels = new List<string>();

                axis.Title = TWS_Localizing.Languages.Language.STATS_Hour;

                // Always 24 labels, 0h to 23h; only the hour of the built DateTime is used.
                for (int i = 0; i <= 23; i++)
                {
                    var time = new DateTime(2020, 1, 1, i, 0, 0);

                    axis.Labels.Add(string.Format("{0}h", time.Hour));
                }
            }

            if (statsData.GroupBy.Value == SGroupBy.MONTH.Value)
            {
                axis.Labels = new List<string>();

                axis.Title = TWS_Localizing.Languages.Language.STATS_Months;

                // Twelve labels starting at DateFrom's month, so a query starting in October lists
                // October first.
                for (int i = 0; i < 12; i++)
                {
                    int monthValue = statsData.DateFrom.AddMonths(i).Month;
                    string monthName = DateTimeFormatInfo.CurrentInfo.GetMonthName(monthValue);

                    // Short names are cut to three characters; longer ones to four, or to three
                    // when the fourth is a lowercase vowel or y: June gives Jun., January Jan.,
                    // September Sept., and May stays May.
                    if (monthName.Count() < 4)
                    {
                        monthName = DateTimeFormatInfo.CurrentInfo.GetMonthName(monthValue).Substring(0, 3);
                    }
                    else
                    {
                        monthName = DateTimeFormatInfo.CurrentInfo.GetMonthName(monthValue).Substring(0, 4);

                        if ((new[] { 'a', 'e', 'i', 'o', 'u', 'y' }).Contains(monthName.Last()))
                        {
                            monthName = DateTimeFormatInfo.CurrentInfo.GetMonthName(monthValue).Substring(0, 3);
                        }
                    }

                    // The dot marks only names that were actually shortened.
                    if (monthName != DateTimeFormatInfo.CurrentInfo.GetMonthName(monthValue))
                    {
                        monthName += ".";
                    }

                    monthName = LangHelper.CurrentCulture.TextInfo.ToTitleCase(monthName);

                    axis.Labels.Add(monthName);
                }
            }

            if (statsData.GroupBy.Value == SGroupBy.YEAR.Value)
            {
                axis.Labels = new List<string>();

                axis.Title = TWS_Localizing.Languages.Language.STATS_Years;

                var year = statsData.DateFrom.Year;

                axis.Labels.Add(string.Format("{0}", year));

                // One label per year from DateFrom to DateTo inclusive. If DateTo is before
                // DateFrom, only DateFrom's year is shown.
                while (year < statsData.DateTo.Year)
                {
                    year++;

                    axis.Labels.Add(string.Format("{0}", year));
                }
            }
        }

        #endregion --- setAxisX ---
    }
}
