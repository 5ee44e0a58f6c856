/*
 * Shows a readable title for the date range held in a bound CStatsDatasExt. The title is rebuilt
 * when the property is replaced and, while the control is loaded, when the object reports a change
 * to StatsDatasByOwner. The handler is attached on Loaded and removed on Unloaded. refreshTitle
 * starts from a plain from–to text and lets later checks overwrite it, so the last matching rule
 * sets the text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using QuabeNor;
using TWS_Localizing;
using ZenvoTec.Extensions;
using BelteVel.StatsManager;

namespace BelteVel
{
    public class MyGraphTitle : MyTextBlock
    {
        public CStatsDatasExt StatsDatas
        {
            get { return (CStatsDatasExt)GetValue(StatsDatasProperty); }
            set { SetValue(StatsDatasProperty, value); }
        }

        /// <summary>
        /// Replacing the object rebuilds the title at once, even before Loaded has attached the
        /// change handler.
        /// </summary>
        public static readonly DependencyProperty StatsDatasProperty =
       DependencyProperty.RegisterAttached("StatsDatas", typeof(CStatsDatasExt), typeof(MyGraphTitle), new FrameworkPropertyMetadata(null, onStatsDatasChange));

        private static void onStatsDatasChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyGraphTitle myGraphTitle = d as MyGraphTitle;
            if (myGraphTitle != null)
            {
                myGraphTitle.refreshTitle();
            }
        }

        #region constructeur
        public MyGraphTitle()
        {
            this.Loaded += MyGraphTitle_Loaded;
            this.Unloaded += MyGraphTitle_Unloaded;
        }
        private void MyGraphTitle_Unloaded(object sender, RoutedEventArgs e)
        {
            if (StatsDatas != null)
                StatsDatas.PropertyChanged -= StatsDatas_PropertyChanged;
        }

        private void MyGraphTitle_Loaded(object sender, RoutedEventArgs e)
        {
            if (StatsDatas != null)
                StatsDatas.PropertyChanged += StatsDatas_PropertyChanged;
        }

        private void StatsDatas_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StatsDatas.StatsDatasByOwner))
            {
                refreshTitle();
            }
        }
        #endregion
        private void refreshTitle()
        {
            if (StatsDatas == null)
                return;

            // This is the fallback, used when none of the checks below match.
            string res = StatsDatas.DateFrom.ToShortDateString() + " - " + StatsDatas.DateTo.ToShortDateString();

            // Adding one second turns an end of 23:59:59 into the next midnight, so whole periods
            // count as whole days: 00:00:00 to 23:59:59 of one day gives exactly 1 day.
            TimeSpan ts = (StatsDatas.DateTo.AddSeconds(1) - StatsDatas.DateFrom);

            if(StatsDatas.DateFrom.Date == StatsDatas.DateTo.Date && ts.Days == 1)
            {
                res = StatsDatas.DateFrom.ToShortDateString();
            }


            // Runs after the single-day check and can replace its result; it uses each bound's own
            // month and year, so a range across several months reads as two month names.
            if ((StatsDatas.DateFrom).IsFirstDayOfMonth() && StatsDatas.DateTo.IsLastDayOfMonth())
            {
                var nameMonth1 = LangHelper.CurrentCulture.DateTimeFormat.GetMonthName(StatsDatas.DateFrom.Month);
                var nameMonth2 = LangHelper.CurrentCulture.DateTimeFormat.GetMonthName(StatsDatas.DateTo.Month);
                res = $"{nameMonth1} {StatsDatas.DateFrom.Year} - {nameMonth2} {StatsDatas.DateTo.Year}";
            }


            // A range covering exactly one calendar month wins over the checks above. For a 30-day
            // month, the 1st 00:00:00 to the 30th 23:59:59 gives 30 days, which matches
            // DaysInMonth, so only the month name and year are shown.
            if (StatsDatas.DateFrom.Month == StatsDatas.DateTo.Month)
            {
                if (StatsDatas.DateFrom.Year == StatsDatas.DateTo.Year)
                {
                    int numberDay = System.DateTime.DaysInMonth(StatsDatas.DateFrom.Year, StatsDatas.DateFrom.Month);
                    if (ts.Days == numberDay)
                    {
                        var month = LangHelper.CurrentCulture.DateTimeFormat.GetMonthName(StatsDatas.DateFrom.Month);
                        res = $"{month} {StatsDatas.DateFrom.Year}";
                    }
                }
            }

            this.Text = res;
        }
    }
}
