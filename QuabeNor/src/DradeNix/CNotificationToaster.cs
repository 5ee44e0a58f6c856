using System;
using System.Windows;
using System.Windows.Threading;

namespace DradeNix.Notifications
{
    /// <summary>
    /// One open toast: the notification shown and its window. The timer closes the toast when its
    /// opening time (whole seconds) has passed.
    /// </summary>
    internal class CNotificationToaster
    {
        private DispatcherTimer _timer;

        public CNotificationToaster(INotificationToaster notification, Window window)
        {
            Notification = notification;
            Window = window;
            NotificationId = notification.Id;
        }

        public string NotificationId { get; }

        public INotificationToaster Notification { get; }

        public Window Window { get; }

        public void StartTimer(int openingTime)
        {
            StopTimer();
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(openingTime) };
            _timer.Tick += timer_Tick;
            _timer.Start();
        }

        public void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Tick -= timer_Tick;
                _timer = null;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            StopTimer();
            CNotificationWindow.Close(NotificationId, Notification.NotificationType);
        }
    }

    /// <summary>Sent by CNotificationWindow when a toast opens, is updated or closes.</summary>
    public class NotificationEventArgs : EventArgs
    {
        public string NotificationId { get; set; }
    }

    /// <summary>Sent by CNotificationWindow when showing or closing a toast failed.</summary>
    public class ErrorEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }
}
