/*
 * Base toaster for the notification window, carrying an Id, display settings and a countdown. The
 * id constructor starts a one-second DispatcherTimer whose ticks decrement Timer, and the Timer
 * setter raises PropertyChanged so bound views see each second. Subclasses override OpeningTime,
 * NotificationType, CanManualClose and related properties. Close stops the timer and asks
 * CNotificationWindow to close the entry matching this Id and type, while Dispose detaches the
 * tick handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using TWS_Localizing.Languages;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using DradeNix;
using DaldaLia;
using GalaSoft.MvvmLight.Ioc;
using TWS_Localizing;
using System.Runtime.CompilerServices;

namespace TWS_Notification
{
    public class NotificationControl : UserControl, INotificationToaster, IDisposable, System.ComponentModel.INotifyPropertyChanged
    {

        #region Champs

        private DispatcherTimer _dispatcherTimer;
        private bool _disposed;
        private int _timer;
        #endregion


        #region Propriétés

        public CNotificationGeneric Notification { get; private set; } = new CNotificationGeneric();


        public string Id { get; private set; }

        public virtual ENotificationType NotificationType => ENotificationType.Default;

        /// <summary>
        /// Virtual with a private setter: the constructor's assignment stores the argument, but a
        /// subclass getter override such as 0 or 20 replaces what callers and Timer read.
        /// </summary>
        public virtual int OpeningTime { get; private set; } = 0x1E;


        public virtual int TimeBeforeOpen { get; private set; }

        public virtual bool CanManualClose => true;

        public virtual bool InactivityTime => false;

        public bool IsOpen { get; set; }

        public bool LoopRing { get; set; }


        public EScreenDisplay ScreenDisplay
        {
            get
            {
                return ViewModelLocator.Parameters.ScreenDisplay.TypedValue;
            }
        }

        public EScreenPosition ScreenPosition
        {
            get
            {
                return ViewModelLocator.Parameters.ScreenPosition.TypedValue;
            }
        }

        /// <summary>
        /// The resource colour is returned as a string in #AARRGGBB hex form.
        /// </summary>
        public string CurrentColor => ((Color)Application.Current.Resources["GLOBAL.WelvoniaBlue"]).ToString();

        public string Title { get; set; }

        FrameworkElement INotificationToaster.ToasterContent => this;

        public int Timer
        {
            get
            {
                return _timer;
            }
            set
            {
                _timer = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Constructeurs

        public NotificationControl(string id, int openingTime = 30)
        {
            Id = id;

            Width = 250;
            MinHeight = 60;
            Background = (SolidColorBrush)Application.Current.Resources["Caller.Body.Background"];
            OpeningTime = openingTime;
            // OpeningTime is read virtually here, so Timer starts from a subclass override when
            // there is one, not necessarily from openingTime.
            Timer = OpeningTime;

            _dispatcherTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            _dispatcherTimer.Tick += onTimerTick;
            _dispatcherTimer.Start();
        }

        /// <summary>
        /// Creates no timer, which is why Close checks _dispatcherTimer for null.
        /// </summary>
        public NotificationControl()
        {
        }

        ~NotificationControl()
        {
            Dispose(false);
        }

        #endregion

        #region Methodes

        private void onTimerTick(object sender, EventArgs e)
        {
            // The decrement is handed to the IDispatcherHelper resolved from SimpleIoc; a tick
            // does nothing else, so the count keeps going down until Close stops the timer.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                Timer--;
            });
        }

        public void Close()
        {
            if (_dispatcherTimer != null && _dispatcherTimer.IsEnabled)
            {
                _dispatcherTimer.Stop();
            }

            CNotificationWindow.Close(Id, NotificationType);
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the DispatcherTimer, Notification and event
        /// handler references with the original.
        /// </summary>
        public INotificationToaster Clone => (INotificationToaster)MemberwiseClone();


        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // Only the Tick subscription is released, and only on the explicit Dispose path; the
            // finalizer path leaves managed objects alone.
            if (disposing && _dispatcherTimer != null)
            {
                _dispatcherTimer.Tick -= onTimerTick;
            }

            _disposed = true;
        }

        #endregion

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so the Timer setter raises
        /// PropertyChanged for "Timer".
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
