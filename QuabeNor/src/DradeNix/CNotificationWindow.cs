/*
 * Shows toast-style notification windows stacked in a corner of a chosen screen, with one live
 * window per notification Id. Open either shows the window at once on the UI thread or starts a
 * DispatcherTimer keyed by Id that does so later. Opening an Id that already has a window only
 * refreshes its content, title, timer and header colour. A new window is placed above the highest
 * open one on the same screen and side. Close fades a window out; its Closing and Closed handlers
 * restack the rest and drop it from the shared list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using QuabeNor;
using QuabeNor.Tools;
using QuabeNor.Xaml;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Display;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using DradeNix.Notifications;
using DaldaLia;

namespace DradeNix
{
    public static class CNotificationWindow
    {
        /// <summary>
        /// Guards the restack in onClosing and the removal in windowClosed so they do not
        /// interleave on the shared toaster list.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Single-slot gate that lets only one faded-out window run its final Close step at a time.
        /// </summary>
        private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Live toasters in the order they were opened: open adds to it and windowClosed removes
        /// from it. This order decides the bottom-up restack in onClosing.
        /// </summary>
        private static readonly List<CNotificationToaster> _openedToaster = new List<CNotificationToaster>();
        /// <summary>
        /// Pending delayed opens keyed by notification Id. An entry stays after its tick fires and
        /// is removed only when Open or Close is called again for that Id.
        /// </summary>
        private static Dictionary<string, System.Windows.Threading.DispatcherTimer> _dicoTimer = new Dictionary<string, System.Windows.Threading.DispatcherTimer>();

        public static event EventHandler<NotificationEventArgs> Opened;
        public static event EventHandler<NotificationEventArgs> Updated;
        public static event EventHandler<NotificationEventArgs> Closed;
        public static event EventHandler<ErrorEventArgs> Error;

        /// <summary>
        /// True only when a tracked toaster has this Id and its notification still reports IsOpen.
        /// </summary>
        public static bool IsOpen(string notificationId)
        {
            return _openedToaster.Any(u => u.NotificationId == notificationId && u.Notification.IsOpen);
        }

        public static void Open(INotificationToaster notification)
        {
            // Zero or less opens right away through the UI dispatcher helper; otherwise the window
            // opens after TimeBeforeOpen whole seconds.
            if (notification.TimeBeforeOpen <= 0)
            {
                var dispatcher = SimpleIoc.Default.GetInstance<IDispatcherHelper>();
                dispatcher.CheckBeginInvokeOnUi(() =>
                {
                    open(notification);
                });
                return;
            }

            // Calling Open again while an Id's delay is still running stops the old timer and
            // starts a fresh one, so only the latest call opens and the delay restarts from zero.
            if (_dicoTimer.ContainsKey(notification.Id))
            {
                _dicoTimer[notification.Id].Stop();
                _dicoTimer.Remove(notification.Id);
            }

            _dicoTimer.Add(notification.Id, new System.Windows.Threading.DispatcherTimer());
            _dicoTimer[notification.Id].Tag = notification;
            _dicoTimer[notification.Id].Tick += openNotificationWindow_Tick;
            // The TimeSpan takes seconds, so a value of 3 opens the window three seconds after
            // this call.
            _dicoTimer[notification.Id].Interval = new TimeSpan(0, 0, notification.TimeBeforeOpen);
            _dicoTimer[notification.Id].Start();
        }

        /// <summary>
        /// Queues the open on the UI thread and then stops the timer, so each timer fires only
        /// once; the Tag set in Open carries the notification.
        /// </summary>
        private static void openNotificationWindow_Tick(object sender, EventArgs e)
        {
            if (sender is System.Windows.Threading.DispatcherTimer timer)
            {
                if (timer.Tag is INotificationToaster notification)
                {
                    var dispatcher = SimpleIoc.Default.GetInstance<IDispatcherHelper>();
                    dispatcher.CheckBeginInvokeOnUi(() =>
                    {
                        open(notification);
                    });
                }

                timer.Stop();
            }
        }

        /// <summary>
        /// Creates or refreshes the window for a notification and does nothing when the
        /// notification or its ToasterContent is null. Any exception goes to onError instead of
        /// escaping to the dispatcher.
        /// </summary>
        private static void open(INotificationToaster notification)
        {
            try
            {
                if (notification != null)
                {
                    if (notification.ToasterContent != null)
                    {
                        // An Id that already has a window is updated in place instead of getting a
                        // second window.
                        var toaster = _openedToaster.FirstOrDefault(u => u.NotificationId == notification.Id);
                        if (toaster != null)
                        {
                            refresh(notification, toaster);
                        }
                        else
                        {
                            CLogger.Debug("Open Notification");

                            var displayInfo = getUseScreen(notification);
                            // Placement starts from the bottom-right of the work area. For the
                            // left side, left is pushed right by Width + 10, so the shared "left
                            // -= width; left -= 5" below lands it at WorkArea.Left + 5. Example
                            // with a 0–1920 work area and width 300: right gives 1615, left gives
                            // 5.
                            var top = displayInfo.WorkArea.Bottom;
                            var left = displayInfo.WorkArea.Right;
                            if (notification.ScreenPosition == EScreenPosition.Left)
                            {
                                left = displayInfo.WorkArea.Left + notification.Width + 10;
                            }

                            var width = notification.Width;

                            // When other toasters share this screen and side, the new one starts
                            // from the topmost of them, so it stacks above them instead of
                            // covering them.
                            var openedToasters = getToasters(notification.ScreenDisplay, notification.ScreenPosition);
                            if (openedToasters.Length > 0)
                            {
                                top = openedToasters.Min(u => u.Window.Top) * displayInfo.PercentDpiY;
                            }

                            var color = getNotificationColor(notification);

                            var window = new WindowBase()
                            {
                                AllowsTransparency = true,
                                CanMaximize = false,
                                CanMinimize = false,
                                CanResize = false,
                                CanClose = notification.CanManualClose,
                                HeaderHeight = 24,
                                MinHeight = 0,
                                HeaderBackground = new SolidColorBrush(color),
                                SizeToContent = SizeToContent.Height,
                                Title = notification.Title ?? string.Empty,
                                WindowStyle = WindowStyle.None,
                                Width = width,
                                HeaderMargin = new Thickness(0, 2, 0, 2)
                            };
                            window.LocationChanged += Window_LocationChanged;
                            left -= width;
                            left -= 5;

                            window.Topmost = true;
                            CLogger.Debug($"Notification Id : {notification.Id}, pois = x:{window.Left} y:{window.Top}");
                            window.Focusable = false;
                            window.Background = Brushes.Transparent;
                            window.ResizeMode = ResizeMode.NoResize;
                            window.ShowActivated = false;
                            window.ShowInTaskbar = false;
                            window.Closing += onClosing;
                            window.Closed += windowClosed;

                            if (notification.ToasterContent != null)
                            {
                                window.Content = notification.ToasterContent;
                            }

                            // The window is shown invisible and first moved with a height of 1 so
                            // SizeToContent can lay out the content. ActualHeight read afterwards
                            // is the real content height, which sets the final position.
                            window.Opacity = 0;
                            window.WindowStartupLocation = WindowStartupLocation.Manual;
                            window.Show();

                            window.MoveThisWindow(new System.Drawing.Rectangle((int)left, (int)top, (int)width, 1), notification.ScreenPosition);


                            // Sound plays on a monitored task that is not awaited, so opening does
                            // not wait for playback.
                            TaskMonitor.Create(() => playSound(notification));

                            window.Opacity = 1;

                            var height = window.ActualHeight;
                            var currentPercentDpiY = displayInfo.PercentDpiX;
                            window.Height = height;

                            // Lifts the window by its height plus a gap of 5 above the starting
                            // edge. Example with a factor of 1: bottom 1040 and height 100 give
                            // top 935, and a second 100-high toaster then starts at 935 and lands
                            // at 830.
                            top -= height * currentPercentDpiY;
                            top -= 5;
                            window.Top = top;
                            window.MoveThisWindow(new System.Drawing.Rectangle((int)left, (int)top, (int)width, (int)height), notification.ScreenPosition);
                            window.Topmost = true;

                            // StartTimer is called only when OpeningTime is positive; otherwise no
                            // timer is started here.
                            toaster = new CNotificationToaster(notification, window);
                            if (notification.OpeningTime > 0)
                                toaster.StartTimer(notification.OpeningTime);
                            _openedToaster.Add(toaster);
                            CLogger.Debug("Toaster Added");
                            // Hooked only after the initial placement, so later content growth
                            // moves the window but the first sizing does not.
                            window.SizeChanged += window_SizeChanged;

                            // The sender of Opened is the new window, not this static class.
                            if (Opened != null)
                            {
                                var data = new NotificationEventArgs()
                                {
                                    NotificationId = notification.Id
                                };
                                // ReSharper disable once PossibleNullReferenceException
                                Opened.Invoke(window, data);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                onError(e);
            }
            finally
            {
                CLogger.Debug("Open Alerter Done");
            }
        }

        /// <summary>
        /// Public update path: unlike Open it never creates a window. It is ignored when the Id has
        /// no open toaster or the content is null.
        /// </summary>
        public static void Refresh(INotificationToaster notification)
        {
            if (notification != null)
            {
                if (notification.ToasterContent != null)
                {
                    var toaster = _openedToaster.FirstOrDefault(u => u.NotificationId == notification.Id);
                    if (toaster != null)
                    {
                        refresh(notification, toaster);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the new content, title and header colour on the existing window, then raises
        /// Updated with that window as sender. An OpeningTime of zero or less calls StopTimer, so
        /// an update can cancel a timer started by an earlier open.
        /// </summary>
        private static void refresh(INotificationToaster notification, CNotificationToaster toaster)
        {
            CLogger.Debug("Reopen toaster");
            toaster.Window.Content = notification.ToasterContent;
            if (notification.OpeningTime > 0)
            {
                toaster.StartTimer(notification.OpeningTime);
            }
            else
            {
                toaster.StopTimer();
            }

            toaster.Window.Title = notification.Title ?? string.Empty;

            if (toaster.Window is WindowBase window)
            {
                var color = getNotificationColor(notification);
                window.HeaderBackground = new SolidColorBrush(color);
            }

            if (Updated != null)
            {
                var data = new NotificationEventArgs()
                {
                    NotificationId = notification.Id
                };
                // ReSharper disable once PossibleNullReferenceException
                Updated.Invoke(toaster.Window, data);
            }
        }

        /// <summary>
        /// Parses CurrentColor with ColorConverter, which accepts a named colour or a hex string; a
        /// null value gives a default Color with all channels zero. If the content has a
        /// Notification property holding an Error-type CNotificationGeneric, and the application
        /// resources define Global.NotificationErrorColor, that resource replaces the parsed
        /// colour.
        /// </summary>
        private static Color getNotificationColor(INotificationToaster notification)
        {
            var color = notification.CurrentColor != null ?
   (Color)ColorConverter.ConvertFromString(notification.CurrentColor) : new Color();

            if (notification.ToasterContent != null)
            {
                var propInfo = notification.ToasterContent.GetType().GetProperty("Notification");
                if (propInfo != null)
                {
                    var nobj = propInfo.GetValue(notification.ToasterContent) as CNotificationGeneric;
                    if (nobj != null)
                    {
                        if (nobj.NotificationType == RaldaNo.ENotificationType.Error)
                        {
                            if (Application.Current.Resources.Contains("Global.NotificationErrorColor"))
                            {
                                color = (Color)Application.Current.Resources["Global.NotificationErrorColor"];
                            }
                        }
                    }
                }
            }

            return color;
        }

        private static void Window_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Looks for a Notification property on the notification object itself, whereas
        /// getNotificationColor looks on the content. When PlaySound is set and SoundToPlay is
        /// given, that sound plays with its SoundLoop flag and LoopRing is set, which later makes
        /// Close call Player.StopSound. Without SoundToPlay, the sound from
        /// Parameters.NotificationFileId plays with looping off.
        /// </summary>
        private static async Task playSound(INotificationToaster notification)
        {
            var propInfo = notification.GetType().GetProperty("Notification");
            if (propInfo != null)
            {
                var nobj = propInfo.GetValue(notification) as CNotificationGeneric;
                if ((nobj != null) && (nobj.PlaySound))
                {
                    if ((nobj != null) && (nobj.SoundToPlay != null))
                    {
                        await Player.PlaySound(nobj.SoundToPlay, nobj.SoundLoop);
                        notification.LoopRing = true;
                    }
                    else
                    {
                        await Player.PlaySound(ViewModelLocator.Parameters.NotificationFileId.TypedValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the bottom edge fixed when content resizes. Example: growing from 100 to 140 high
        /// gives a difference of 40, so Top moves up 40.
        /// </summary>
        private static void window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is WindowBase window)
            {
                var heightDifference = e.NewSize.Height - e.PreviousSize.Height;
                window.Top -= heightDifference;
            }
        }

        /// <summary>
        /// Returns toasters sharing a screen and side; the optional Id leaves one toaster out of
        /// the result.
        /// </summary>
        private static CNotificationToaster[] getToasters(EScreenDisplay screenDisplay, EScreenPosition screenPosition, string notificationId = null)
        {
            IEnumerable<CNotificationToaster> result = _openedToaster.Where(u => u.Notification.ScreenDisplay == screenDisplay
                                                                                && u.Notification.ScreenPosition == screenPosition);

            if (string.IsNullOrWhiteSpace(notificationId) == false)
            {
                result = result.Where(u => u.NotificationId != notificationId);
            }

            return result.ToArray();
        }

        /// <summary>
        /// ScreenDisplay is treated as 1-based: a numeric value of 2 picks infos[1] when at least
        /// two displays exist. None, or a value above the display count, falls back to the first
        /// display.
        /// </summary>
        private static CDisplayInfo getUseScreen(INotificationToaster notification)
        {
            var infos = WpfScreen.GetDisplays();
            var displayInfo = infos.FirstOrDefault();

            if ((notification.ScreenDisplay != EScreenDisplay.None) && (infos.Count >= (int)notification.ScreenDisplay))
            {
                displayInfo = infos[(int)notification.ScreenDisplay - 1];
            }

            return displayInfo;
        }

        /// <summary>
        /// Closes only a toaster whose Id and notification type both match. The window fades from
        /// opacity 1 to 0 over 500 ms and is closed when the animation completes.
        /// </summary>
        public static void Close(string notificationId, ENotificationType notificationType)
        {
            try
            {
                CLogger.Debug($"Closing Notification {notificationId}-{notificationType}");
                var toaster = _openedToaster.FirstOrDefault(u => u.NotificationId == notificationId
                                                                 && u.Notification.NotificationType == notificationType);
                if (toaster != null)
                {
                    toaster.StopTimer();

                    if (toaster.Notification.LoopRing)
                    {
                        Player.StopSound();
                    }

                    var myDoubleAnimation = new DoubleAnimation(1, 0, TimeSpan.FromMilliseconds(500));

                    // Closing the window raises Closing and Closed, which run onClosing and
                    // windowClosed to restack the other toasters and drop this one from the list.
                    myDoubleAnimation.Completed += (s, e) =>
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(async () =>
                        {
                            try
                            {
                                CLogger.Debug($"Wait close notification {notificationId}-{notificationType}");
                                // When several fades complete together, the semaphore lets only
                                // one toaster finish closing at a time.
                                await _semaphore.WaitAsync();
                                CLogger.Debug("Close : {0}", toaster.NotificationId);

                                if (toaster.Window is WindowBase window)
                                {
                                    window.Close();
                                }
                                else
                                {
                                    toaster.Window.Close();
                                }

                                CLogger.Debug($"Notification {notificationId}-{notificationType} closed");
                            }
                            catch (Exception exception)
                            {
                                onError(exception);
                            }
                            finally
                            {
                                _semaphore.Release();
                            }
                        });
                    };

                    toaster.Window.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation);
                }
                else
                {
                    CLogger.Debug($"Notification {notificationId}-{notificationType} unknown");
                }

                // Runs even when no toaster was found, so a Close before a delayed open fires
                // stops that open from ever happening.
                if (_dicoTimer.ContainsKey(notificationId))
                {
                    _dicoTimer[notificationId].Stop();
                    _dicoTimer.Remove(notificationId);
                }
            }
            catch (Exception e)
            {
                onError(e);
            }
        }

        /// <summary>
        /// Restacks the toasters left on the same screen and side from the bottom up, in the order
        /// they were opened. The closing toaster is still in the list at this point but is skipped
        /// by its Id.
        /// </summary>
        private static void onClosing(object sender, CancelEventArgs e)
        {
            try
            {
                lock (_locker)
                {
                    CLogger.Debug("Disappearing notification");
                    var currentToaster = _openedToaster.FirstOrDefault(u => sender is WindowBase window && u.Window == window);
                    if (currentToaster != null)
                    {
                        var displayInfo = getUseScreen(currentToaster.Notification);
                        // The starting edge for the restack is the work-area bottom divided by the
                        // DPI factor.
                        var settingTop = displayInfo.WorkArea.Bottom / displayInfo.PercentDpiY;
                        foreach (var toaster in _openedToaster.Where(u => u.Notification.ScreenDisplay == currentToaster.Notification.ScreenDisplay
                                                                          && u.Notification.ScreenPosition == currentToaster.Notification.ScreenPosition
                                                                          && u.NotificationId != currentToaster.NotificationId).ToArray())
                        {
                            // Each toaster slides down in steps of 10 with a 2 ms pause, then
                            // snaps to exactly 5 above the current edge, and its new Top becomes
                            // the edge for the next one. Example with factor 1, bottom 1040 and
                            // remaining heights 100 then 80: the tops become 935 then 850. A
                            // toaster already lower than its target skips the slide and only
                            // snaps.
                            for (var i = toaster.Window.Top; i < settingTop - toaster.Window.Height - 5; i += 10)
                            {
                                toaster.Window.Top = i;
                                Thread.Sleep(2);
                            }

                            toaster.Window.Top = settingTop - toaster.Window.Height - 5;
                            settingTop = toaster.Window.Top;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                onError(exception);
            }
            finally
            {
                CLogger.Debug("Notification disappeared");
            }
        }
        /// <summary>
        /// Removes the closed window's toaster from the list and raises Closed with that window and
        /// its Id. It shares _locker with onClosing.
        /// </summary>
        private static void windowClosed(object sender, EventArgs e)
        {
            try
            {
                lock (_locker)
                {
                    CLogger.Debug("Remove notification Window");
                    if (sender is WindowBase window)
                    {
                        var toaster = _openedToaster.FirstOrDefault(u => u.Window == window);

                        _openedToaster.Remove(toaster);
                        Closed?.Invoke(toaster.Window, new NotificationEventArgs
                        {
                            NotificationId = toaster.NotificationId
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                onError(ex);
            }
        }

        /// <summary>
        /// Logs the exception and raises Error with a null sender, since the class is static.
        /// </summary>
        private static void onError(Exception ex)
        {
            CLogger.Error(ex);
            Error?.Invoke(null, new ErrorEventArgs
            {
                Error = ex
            });
        }
    }
}
