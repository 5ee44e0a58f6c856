using System;
using BelteVel.StatsManager;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// 023 BelteVel (statistics plug-in): the choice of grouping for a date range (the rule that
    /// runs without WPF).
    /// </summary>
    public class StatsTests
    {
        [Fact]
        public void TheGroupingFollowsTheLengthOfTheRange()
        {
            // This week (Sunday to Saturday) by weekday, today by hour.
            Assert.Equal(SGroupBy.DAYOFWEEK, new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.THISWEEK).GetIdealGroup());
            Assert.Equal(SGroupBy.CALLHOUR, new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.TODAY).GetIdealGroup());

            var stats = new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.TODAY);
            stats.SetDates(new DateTime(2024, 5, 1), new DateTime(2024, 5, 10, 23, 59, 59), CStatsDatasExt.ETimeIndicators.NONE);
            Assert.Equal(SGroupBy.CALLDAY, stats.GetIdealGroup());
            stats.SetDates(new DateTime(2024, 1, 15), new DateTime(2024, 2, 20), CStatsDatasExt.ETimeIndicators.NONE);
            Assert.Equal(SGroupBy.MONTH, stats.GetIdealGroup());
            stats.SetDates(new DateTime(2022, 1, 1), new DateTime(2024, 1, 1), CStatsDatasExt.ETimeIndicators.NONE);
            Assert.Equal(SGroupBy.YEAR, stats.GetIdealGroup());
        }

        [Fact]
        public void ThisYearAndLastYearCoverTheWholeCalendarYear()
        {
            int year = DateTime.Now.Year;
            var thisYear = new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.THISYEAR);
            Assert.Equal(new DateTime(year, 1, 1), thisYear.DateFrom);
            Assert.Equal(new DateTime(year, 12, 31, 23, 59, 59), thisYear.DateTo);

            var lastYear = new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.LASTYEAR);
            Assert.Equal(new DateTime(year - 1, 1, 1), lastYear.DateFrom);
            Assert.Equal(new DateTime(year - 1, 12, 31, 23, 59, 59), lastYear.DateTo);
        }

        [Fact]
        public void SetDatesWithNoIndicatorKeepsTheCurrentDates()
        {
            var stats = new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.LASTMONTH);
            stats.SetDates();
            Assert.Equal(CStatsDatasExt.ETimeIndicators.NONE, stats.TimeIndicator);
            Assert.Equal(CStatsDatasExt.LastMonth().Item1, stats.DateFrom);
            Assert.Equal(CStatsDatasExt.LastMonth().Item2, stats.DateTo);
        }
    }
}
