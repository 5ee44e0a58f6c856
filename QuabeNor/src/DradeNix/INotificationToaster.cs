/*
 * Contract for a toast notification. Content element, size, type, timing, screen placement,
 * colour, title and manual-close flag are read-only, while IsOpen and LoopRing can be set. Clone
 * returns another INotificationToaster, and disposal goes through IDisposable.
 */
using System;
using ZenvoTec.Enums;
using System.Windows;

namespace DradeNix
{
    public interface INotificationToaster : IDisposable
    {
        string Id { get; }
        double Width { get; }
        double Height { get; }
        FrameworkElement ToasterContent { get; }
        ENotificationType NotificationType { get; }
        int OpeningTime { get; }
        int TimeBeforeOpen { get; }
        bool InactivityTime { get; }
        EScreenDisplay ScreenDisplay { get; }
        EScreenPosition ScreenPosition { get; }
        string CurrentColor { get; }
        string Title { get; }
        bool CanManualClose { get; }

        bool IsOpen { get; set; }
        bool LoopRing { get; set; }

        INotificationToaster Clone { get; }
    }
}
