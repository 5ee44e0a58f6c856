/*
 * Shows a calendar presence summary in a template text block and, when MultiLine is false, keeps
 * it to one line that is cut off with an ellipsis.
 */
using System.Windows;
using System.Windows.Controls;
using DorsaLix;

namespace QuabeNor.Contacts
{
    public class MyDisplayCalendar : Control
    {
        public static readonly DependencyProperty CalendarProperty = DependencyProperty.RegisterAttached("Calendar", typeof(CPresenceInfo), typeof(MyDisplayCalendar), new PropertyMetadata(null, new PropertyChangedCallback(updateCalendar)));
        /// <summary>
        /// Defaults to true, which leaves the text block's wrapping and trimming as the template
        /// sets them.
        /// </summary>
        public static readonly DependencyProperty MultiLineProperty = DependencyProperty.RegisterAttached("MultiLine", typeof(bool), typeof(MyDisplayCalendar), new PropertyMetadata(true));

        private MyTextBlock _displayCalendarSummary;
        /// <summary>
        /// The callback body is empty, so a new Calendar value leads to no work in this class.
        /// </summary>
        private static void updateCalendar(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #region Properties

        public CPresenceInfo Calendar
        {
            get { return (CPresenceInfo)GetValue(CalendarProperty); }
            set { SetValue(CalendarProperty, value); }
        }

        public bool MultiLine
        {
            get { return (bool)GetValue(MultiLineProperty); }
            set { SetValue(MultiLineProperty, value); }
        }

        #endregion
        public MyDisplayCalendar()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _displayCalendarSummary = (MyTextBlock)GetTemplateChild("displayCalendarSummary");
            updateDisplayCalendar();

        }

        /// <summary>
        /// MultiLine is applied only here, from OnApplyTemplate; it has no change callback, so
        /// switching it afterwards leaves the text block as it was.
        /// </summary>
        private void updateDisplayCalendar()
        {
            if (!MultiLine)
            {
                _displayCalendarSummary.TextWrapping = TextWrapping.NoWrap;
                _displayCalendarSummary.TextTrimming = TextTrimming.CharacterEllipsis;
            }
        }
    }
}
