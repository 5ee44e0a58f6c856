using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace BelteVel
{
    /// <summary>
    /// Attached property of a DatePicker: the calendar opens in this display mode (Month, Year or
    /// Decade), and picking an item at that level selects its first day and closes the calendar.
    /// </summary>
    public static class DatePickerCalendar
    {
        public static readonly DependencyProperty CalendarDispalyModeProperty =
            DependencyProperty.RegisterAttached("CalendarDispalyMode", typeof(CalendarMode), typeof(DatePickerCalendar), new PropertyMetadata(CalendarMode.Month, onModeChanged));

        public static CalendarMode GetCalendarDispalyMode(DependencyObject d)
        {
            return (CalendarMode)d.GetValue(CalendarDispalyModeProperty);
        }

        public static void SetCalendarDispalyMode(DependencyObject d, CalendarMode value)
        {
            d.SetValue(CalendarDispalyModeProperty, value);
        }

        private static void onModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DatePicker datePicker)
            {
                datePicker.CalendarOpened -= onCalendarOpened;
                datePicker.CalendarOpened += onCalendarOpened;
            }
        }

        private static void onCalendarOpened(object sender, RoutedEventArgs e)
        {
            DatePicker datePicker = (DatePicker)sender;
            Calendar calendar = getCalendar(datePicker);
            if (calendar == null)
            {
                return;
            }
            calendar.DisplayModeChanged -= onDisplayModeChanged;
            calendar.DisplayMode = GetCalendarDispalyMode(datePicker);
            calendar.DisplayModeChanged += onDisplayModeChanged;
        }

        /// <summary>
        /// The calendar goes down one level when an item is picked: below the chosen mode, the
        /// picked month or year is the selection.
        /// </summary>
        private static void onDisplayModeChanged(object sender, CalendarModeChangedEventArgs e)
        {
            Calendar calendar = (Calendar)sender;
            DatePicker datePicker = findParent<DatePicker>(calendar);
            if (datePicker == null)
            {
                return;
            }
            CalendarMode mode = GetCalendarDispalyMode(datePicker);
            if (mode != CalendarMode.Month && e.NewMode < mode)
            {
                calendar.DisplayModeChanged -= onDisplayModeChanged;
                DateTime date = calendar.DisplayDate;
                datePicker.SelectedDate = mode == CalendarMode.Year ? new DateTime(date.Year, date.Month, 1) : new DateTime(date.Year, 1, 1);
                datePicker.IsDropDownOpen = false;
            }
        }

        private static Calendar getCalendar(DatePicker datePicker)
        {
            Popup popup = datePicker.Template?.FindName("PART_Popup", datePicker) as Popup;
            return popup?.Child as Calendar;
        }

        private static T findParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(child) ?? (child is Visual ? VisualTreeHelper.GetParent(child) : null);
            while (parent != null && !(parent is T))
            {
                if (parent is Popup popup)
                {
                    parent = popup.TemplatedParent ?? popup.PlacementTarget ?? LogicalTreeHelper.GetParent(popup);
                    continue;
                }
                parent = LogicalTreeHelper.GetParent(parent) ?? (parent is Visual ? VisualTreeHelper.GetParent(parent) : null);
            }
            return parent as T;
        }
    }

    /// <summary>
    /// Attached property of a DatePicker: its text shows the selected date in this format (e.g.
    /// "MMMM yyyy").
    /// </summary>
    public static class DatePickerDateFormat
    {
        public static readonly DependencyProperty DateFormatProperty =
            DependencyProperty.RegisterAttached("DateFormat", typeof(string), typeof(DatePickerDateFormat), new PropertyMetadata(null, onDateFormatChanged));

        public static string GetDateFormat(DependencyObject d)
        {
            return (string)d.GetValue(DateFormatProperty);
        }

        public static void SetDateFormat(DependencyObject d, string value)
        {
            d.SetValue(DateFormatProperty, value);
        }

        private static void onDateFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DatePicker datePicker)
            {
                datePicker.SelectedDateChanged -= onSelectedDateChanged;
                datePicker.SelectedDateChanged += onSelectedDateChanged;
                datePicker.Loaded -= onLoaded;
                datePicker.Loaded += onLoaded;
                applyFormat(datePicker);
            }
        }

        private static void onLoaded(object sender, RoutedEventArgs e)
        {
            applyFormat((DatePicker)sender);
        }

        private static void onSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker datePicker = (DatePicker)sender;
            // The picker writes its own short-date text after this event, so the format is applied
            // once it is done.
            datePicker.Dispatcher.BeginInvoke(new Action(() => applyFormat(datePicker)));
        }

        private static void applyFormat(DatePicker datePicker)
        {
            string format = GetDateFormat(datePicker);
            if (datePicker.Template?.FindName("PART_TextBox", datePicker) is TextBox textBox && datePicker.SelectedDate.HasValue && !string.IsNullOrEmpty(format))
            {
                textBox.Text = datePicker.SelectedDate.Value.ToString(format);
            }
        }
    }

    /// <summary>
    /// Tree helper of MyDisplayDates: the nearest ancestor of type T
    /// in the visual tree, or in the logical tree where the visual tree ends; null when none.
    /// </summary>
    public static class CTreeHelperExtensions
    {
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child is Visual ? VisualTreeHelper.GetParent(child) : null;
            if (parent == null)
            {
                parent = LogicalTreeHelper.GetParent(child);
            }
            if (parent == null)
            {
                return null;
            }
            return parent as T ?? parent.TryFindParent<T>();
        }
    }
}
