/*
 * Lets the user choose a date range of a given granularity (day, week, month, year or custom) and
 * reports it through a bound ICommand as a Tuple of start and end. The bounds live in two-way
 * dependency properties, while a static dictionary keeps the last range for each granularity and
 * is shared by every instance. Closing a calendar or pressing an arrow first normalises the chosen
 * dates into that dictionary through saveDateInCache, then refresh executes the command with the
 * entry for the current DatesType. An outside change to DateFrom or DateTo also writes to the
 * dictionary, copies the values into the pickers and redraws them, while a DatesType change only
 * executes the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelteVel
{
    /// <summary>
    /// Logique d'interaction pour MyDisplayDates.xaml
    /// </summary>
    public partial class MyDisplayDates : UserControl
    {
        public enum EDateType
        {
            DAY,
            WEEK,
            MONTH,
            YEAR,
            CUSTOM
        }

        public DateTime DateFrom
        {
            get { return (DateTime)GetValue(DateFromProperty); }
            set { SetValue(DateFromProperty, value); }
        }

        public DateTime DateTo
        {
            get { return (DateTime)GetValue(DateToProperty); }
            set { SetValue(DateToProperty, value); }
        }

        public EDateType DatesType
        {
            get { return (EDateType)GetValue(DatesTypeProperty); }
            set { SetValue(DatesTypeProperty, value); }
        }

        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// The default DateTime.Now is read once, when the static field is initialised, so every
        /// instance starts from that same moment rather than from its own creation time.
        /// </summary>
        public static readonly DependencyProperty DateFromProperty =
          DependencyProperty.RegisterAttached("DateFrom", typeof(DateTime), typeof(MyDisplayDates), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onDisplayDates));

        public static readonly DependencyProperty DateToProperty =
          DependencyProperty.RegisterAttached("DateTo", typeof(DateTime), typeof(MyDisplayDates), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onDisplayDates));

        /// <summary>
        /// Changing the type only executes the command with the range already cached for the new
        /// type; the pickers are not redrawn from here.
        /// </summary>
        public static readonly DependencyProperty DatesTypeProperty =
          DependencyProperty.RegisterAttached("DatesType", typeof(EDateType), typeof(MyDisplayDates), new FrameworkPropertyMetadata(EDateType.DAY, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onDateTypeChanged));

        /// <summary>
        /// Registered without metadata, so its default is null and a change has no callback;
        /// refresh skips execution while it is null.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
         DependencyProperty.RegisterAttached("Command", typeof(System.Windows.Input.ICommand), typeof(MyDisplayDates), null);

        /// <summary>
        /// Static, so the lock serialises onDisplayDates across all instances, not just within one
        /// control.
        /// </summary>
        private static object _locker = new object();
        private static string _currentProperty = null;

        /// <summary>
        /// Runs when either bound date changes. It caches the new pair for the current type, pushes
        /// both values into the pickers and redraws, in that order, so the picker limits and arrow
        /// states are computed from the new DateTo.
        /// </summary>
        private static void onDisplayDates(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            lock (_locker)
            {
                MyDisplayDates mdd = d as MyDisplayDates;
                if (mdd != null)
                {
                    mdd.saveDateInCache(mdd.DateFrom, mdd.DateTo);
                    mdd.datePickerFrom.SelectedDate = mdd.DateFrom;
                    mdd.datePickerTo.SelectedDate = mdd.DateTo;
                    mdd.refreshDisplay();
                    mdd.setDatesType();
                    _currentProperty = null;
                }
            }
        }

        private static void onDateTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyDisplayDates mdd = d as MyDisplayDates;
            if (mdd != null)
            {
                mdd.refresh();
            }
        }

        /// <summary>
        /// initTampon runs here, so refresh and saveDateInCache find every EDateType key before the
        /// first event is handled.
        /// </summary>
        public MyDisplayDates()
        {
            this.InitializeComponent();
            initTampon();
            this.Loaded += myDisplayDates_Loaded;
            this.Unloaded += myDisplayDates_Unloaded;
        }

        private void myDisplayDates_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Both pickers are bounded by a fixed lower date, and the To picker cannot go past the
        /// moment the control loads.
        /// </summary>
        private void myDisplayDates_Loaded(object sender, RoutedEventArgs e)
        {
            datePickerFrom.SelectedDate = DateFrom;
            datePickerTo.SelectedDate = DateTo;
            datePickerTo.DisplayDateEnd = DateTime.Now;
            datePickerTo.DisplayDateStart = new DateTime(2015, 1, 1, 0, 0, 0);
            datePickerFrom.DisplayDateStart = new DateTime(2015, 1, 1, 0, 0, 0);
            datePickerFrom.CalendarClosed += datePickerFrom_CalendarClosed;
            datePickerTo.CalendarClosed += datePickerTo_CalendarClosed;
            refreshDisplay();
        }

        /// <summary>
        /// Keeps DateFrom as the start. Only CUSTOM reads the end in saveDateInCache, so for other
        /// types this just re-sends the range derived from DateFrom. The picker must hold a date
        /// when this runs.
        /// </summary>
        private void datePickerTo_CalendarClosed(object sender, RoutedEventArgs e)
        {
            saveDateInCache(DateFrom, datePickerTo.SelectedDate.Value);

            refresh();
        }

        /// <summary>
        /// Keeps DateTo as the end; the cached range for the current type is rebuilt from the newly
        /// chosen start.
        /// </summary>
        private void datePickerFrom_CalendarClosed(object sender, RoutedEventArgs e)
        {
            saveDateInCache(datePickerFrom.SelectedDate.Value, DateTo);
            refresh();
        }

        /// <summary>
        /// Mutable pair of range bounds; saveDateInCache overwrites From and To in place instead of
        /// replacing the instance.
        /// </summary>
        private class DateTimes
        {
            public DateTime From { get; set; }
            public DateTime To { get; set; }

            public DateTimes(DateTime from, DateTime to)
            {
                Set(from, to);
            }

            public void Set(DateTime from, DateTime to)
            {
                this.From = from;
                this.To = to;
            }

            public static DateTimes Today()
            {
                // The end is one second before the next midnight, so a day is reported as 00:00:00
                // to 23:59:59.
                return new DateTimes(DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1));
            }

            public static DateTimes ThisWeek()
            {
                // DayOfWeek counts Sunday as 0, so weeks run Sunday to Saturday; on a Sunday the
                // offset is 0 and the week starts that same day.
                DateTime from = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek);
                DateTime to = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek + 7).AddSeconds(-1);
                return new DateTimes(from, to);
            }

            public static DateTimes ThisMonth()
            {
                DateTime from = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
                // Adding a month to the first day and taking away one second gives the month's
                // last second, so February ends on the 28th or the 29th as the calendar requires.
                DateTime to = from.AddMonths(1).AddSeconds(-1);
                return new DateTimes(from, to);
            }

            public static DateTimes ThisYear()
            {
                DateTime from = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
                DateTime to = from.AddYears(1).AddSeconds(-1);
                return new DateTimes(from, to);
            }
        }

        /// <summary>
        /// Created once and shared by every instance of the control, so two controls with the same
        /// DatesType read and overwrite the same entry.
        /// </summary>
        private static Dictionary<EDateType, DateTimes> _tamponLastDates;

        private bool _canSaveDate = true;

        /// <summary>
        /// Sends the cached range of the current type, not DateFrom and DateTo directly, so the
        /// receiver always gets the normalised period bounds.
        /// </summary>
        private void refresh()
        {
            _currentProperty = null;
            Command?.Execute(new Tuple<DateTime, DateTime>(_tamponLastDates[DatesType].From, _tamponLastDates[DatesType].To));
        }

        private void setDatesType()
        {
            TimeSpan ts = DateTo - DateFrom;
            var test = ts.Days;
            if (ts.Days > 1)
            {
                test++;
            }
        }

        /// <summary>
        /// First resets every part to the single-picker layout with both arrows shown, then lets
        /// the branch for the current type change what it needs.
        /// </summary>
        private void refreshDisplay()
        {
            datePickerFrom.DisplayDateEnd = DateTime.Now;
            gridDateTo.Visibility = Visibility.Hidden;
            dateSeparator.Visibility = Visibility.Hidden;
            buttonLeft.Visibility = Visibility.Visible;
            buttonRight.Visibility = Visibility.Visible;

            gridDateTo.IsEnabled = true;
            gridDateFrom.IsEnabled = true;

            if (DatesType == EDateType.DAY)
            {
                DatePickerCalendar.SetCalendarDispalyMode(datePickerFrom, System.Windows.Controls.CalendarMode.Month);
                DatePickerDateFormat.SetDateFormat(datePickerFrom, "dd MMMM yyyy");
            }
            else if (DatesType == EDateType.WEEK)
            {
                DatePickerCalendar.SetCalendarDispalyMode(datePickerFrom, System.Windows.Controls.CalendarMode.Month);
                DatePickerDateFormat.SetDateFormat(datePickerFrom, "dd MMMM yyyy");
                DatePickerCalendar.SetCalendarDispalyMode(datePickerTo, System.Windows.Controls.CalendarMode.Month);
                DatePickerDateFormat.SetDateFormat(datePickerTo, "dd MMMM yyyy");
                dateSeparator.Visibility = Visibility.Visible;
                gridDateTo.Visibility = Visibility.Visible;

                // In WEEK both pickers are shown but disabled, so the week can only be changed
                // with the arrows.
                gridDateTo.IsEnabled = false;
                gridDateFrom.IsEnabled = false;
            }
            else if (DatesType == EDateType.MONTH)
            {
                DatePickerCalendar.SetCalendarDispalyMode(datePickerFrom, System.Windows.Controls.CalendarMode.Year);
                DatePickerDateFormat.SetDateFormat(datePickerFrom, "MMMM yyyy");
            }
            else if (DatesType == EDateType.YEAR)
            {
                DatePickerCalendar.SetCalendarDispalyMode(datePickerFrom, System.Windows.Controls.CalendarMode.Decade);
                DatePickerDateFormat.SetDateFormat(datePickerFrom, "yyyy");
            }
            else if (DatesType == EDateType.CUSTOM)
            {
                DatePickerCalendar.SetCalendarDispalyMode(datePickerFrom, System.Windows.Controls.CalendarMode.Month);
                DatePickerDateFormat.SetDateFormat(datePickerFrom, "dd MMMM yyyy");
                DatePickerCalendar.SetCalendarDispalyMode(datePickerTo, System.Windows.Controls.CalendarMode.Month);
                DatePickerDateFormat.SetDateFormat(datePickerTo, "dd MMMM yyyy");
                dateSeparator.Visibility = Visibility.Visible;
                gridDateTo.Visibility = Visibility.Visible;
                buttonLeft.Visibility = Visibility.Hidden;
                buttonRight.Visibility = Visibility.Hidden;

                // In CUSTOM the start calendar cannot pass the chosen end date.
                datePickerFrom.DisplayDateEnd = datePickerTo.SelectedDate;
            }

            if (buttonRight != null)
            {
                // The right arrow is disabled once the period reaches the present. For DAY on the
                // current day, DateTo is 23:59:59, plus one second is the next midnight, which is
                // after now.
                if (DateTo.AddSeconds(1) >= DateTime.Now)
                {
                    buttonRight.IsEnabled = false;
                }
                else
                {
                    buttonRight.IsEnabled = true;
                }
            }
        }


        /// <summary>
        /// Moves the range back by one period of the current type. CUSTOM has no branch, so from
        /// stays at the default DateTime and fails the lower-bound check below.
        /// </summary>
        private void onClickLeftButton(object sender, RoutedEventArgs e)
        {
          
            DateTime from = new DateTime();
            DateTime to = new DateTime();

            if (DatesType == EDateType.DAY)
            {
                from = DateFrom.AddDays(-1);
                to = DateTo.AddDays(-1);
            }
            else if (DatesType == EDateType.WEEK)
            {
                from = DateFrom.AddDays(-7);
                to = DateTo.AddDays(-7);
            }
            else if (DatesType == EDateType.MONTH)
            {
                from = DateFrom.AddMonths(-1);
                to = DateTo.AddMonths(-1);
            }
            else if (DatesType == EDateType.YEAR)
            {
                from = DateFrom.AddYears(-1);
                to = DateTo.AddYears(-1);
            }

            // The comparison is strict, so a step whose start would land exactly on the fixed
            // lower date is refused.
            if (from > new DateTime(2015, 1, 1, 0, 0, 0))
            {
                onAfterClickButton(from, to);
            }
        }

        /// <summary>
        /// A month step on DateTo can be clamped (31 January becomes 28 or 29 February), but for
        /// MONTH saveDateInCache rebuilds the end from the new start, so the cached range still
        /// covers the whole month.
        /// </summary>
        private void onClickRightButton(object sender, RoutedEventArgs e)
        {

            DateTime from = new DateTime();
            DateTime to = new DateTime();

            if (DatesType == EDateType.DAY)
            {
                from = DateFrom.AddDays(1);
                to = DateTo.AddDays(1);
            }
            else if (DatesType == EDateType.WEEK)
            {
                from = DateFrom.AddDays(7);
                to = DateTo.AddDays(7);
            }
            else if (DatesType == EDateType.MONTH)
            {
                from = DateFrom.AddMonths(1);
                to = DateTo.AddMonths(1);
            }
            else if (DatesType == EDateType.YEAR)
            {
                from = DateFrom.AddYears(1);
                to = DateTo.AddYears(1);
            }

            // Allows a step only if the new period starts before now, so the range never moves
            // entirely into the future.
            if (from < DateTime.Now)
            {
                onAfterClickButton(from, to);
            }
        }

        /// <summary>
        /// Caches first so refresh sends the normalised bounds. The pickers are set before
        /// refreshDisplay, because in CUSTOM the start picker limit is read from the To picker.
        /// </summary>
        private void onAfterClickButton(DateTime from, DateTime to)
        {
            saveDateInCache(from, to);
            datePickerFrom.SelectedDate = from;
            datePickerTo.SelectedDate = to;
            refreshDisplay();
            refresh();
        }

        /// <summary>
        /// Opens the To picker only for a button inside the grid named gridDateTo; a button in any
        /// other grid opens the From picker.
        /// </summary>
        private void onOpenCalendarOnClick(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                var gridParent = b.TryFindParent<Grid>();
                if (gridParent.Name == "gridDateTo")
                {
                    datePickerTo.IsDropDownOpen = true;
                }
                else
                {
                    datePickerFrom.IsDropDownOpen = true;
                }
            }
        }
        /// <summary>
        /// Seeds each of the five types with the period containing the current moment, with CUSTOM
        /// starting as today. The null check means the dictionary is built by the first instance
        /// and reused by all later ones.
        /// </summary>
        private void initTampon()
        {
            if (_tamponLastDates == null)
            {
                _tamponLastDates = new Dictionary<EDateType, DateTimes>()
                {
                    {EDateType.DAY,         DateTimes.Today()},
                    {EDateType.WEEK,        DateTimes.ThisWeek()},
                    {EDateType.MONTH,       DateTimes.ThisMonth()},
                    {EDateType.YEAR,        DateTimes.ThisYear()},
                    {EDateType.CUSTOM,      DateTimes.Today()}
                };
            }
        }

        /// <summary>
        /// Overwrites the entry for the current DatesType, so what is stored depends on the type at
        /// the moment of the call, not on where the dates came from.
        /// </summary>
        private void saveDateInCache(DateTime from, DateTime to)
        {

            if (_tamponLastDates == null)
                initTampon();

            // Each type works from the start date only. DAY, WEEK and MONTH ends are the end of
            // the period holding the given start, and their starts are moved back to the period
            // start.
            if (DatesType == EDateType.DAY)
            {
                _tamponLastDates[DatesType].From = from.Date;
                _tamponLastDates[DatesType].To = from.Date.AddDays(1).AddSeconds(-1);
            }
            else if (DatesType == EDateType.WEEK)
            {
                _tamponLastDates[DatesType].From = from.Date.AddDays(-(int)from.DayOfWeek);
                // The end is 7 days after the Sunday, so a start on a Wednesday ends on the
                // Saturday of the same week.
                _tamponLastDates[DatesType].To = from.Date.AddDays(-(int)from.DayOfWeek + 7).AddSeconds(-1);
            }
            else if (DatesType == EDateType.MONTH)
            {

                _tamponLastDates[DatesType].From = new DateTime(from.Year, from.Month, 1, 0, 0, 0);
                _tamponLastDates[DatesType].To = new DateTime(from.Year, from.Month, 1, 0, 0, 0).AddMonths(1).AddSeconds(-1);
            }
            else if (DatesType == EDateType.YEAR)
            {
                // For example, any start within a year gives 1 January 00:00:00 to 31 December
                // 23:59:59 of that same year.
                _tamponLastDates[DatesType].From = new DateTime(from.Year, 1, 1, 0, 0, 0);
                _tamponLastDates[DatesType].To = new DateTime(from.Year, 1, 1, 0, 0, 0).AddYears(1).AddSeconds(-1);
            }
            else if (DatesType == EDateType.CUSTOM)
            {
                
                // The start keeps its time of day, and the end is extended to the end of its day.
                // If the start is after the end, the raw end becomes the start: choosing the 10th
                // then the 5th at midnight gives the 5th 00:00:00 to the 5th 23:59:59.
                _tamponLastDates[DatesType].From = from;
                _tamponLastDates[DatesType].To = to.Date.AddDays(1).AddSeconds(-1);
                if(from > to)
                {
                    _tamponLastDates[DatesType].From = to;
                }
            }
        }
    }
}
