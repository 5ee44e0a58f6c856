/*
 * Queues due callbacks and shows them one at a time as recall popups that offer to dial the stored
 * number. Open enqueues a callback and starts runAsync, which a semaphore serializes. A popup
 * opens only when no communication is active, the current user's status is "ONLINE" or "BUSY", and
 * no recall popup is open. While items remain, runAsync reschedules itself every ten seconds, and
 * the open flag is cleared when the notification window closes.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using RaldaNo;
using DorsaLix;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using DradeNix;
using DaldaLia;

namespace TWS_Notification
{
    public partial class NotificationRecall : NotificationControl
    {
        #region Static functions

        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        static Queue<CWaiterCallBack> _waiterCallBacks = new Queue<CWaiterCallBack>();

        static string[] _presences = new string[] { "ONLINE", "BUSY" };

        static bool _recallPopupIsOpen = false;

        static NotificationRecall()
        {
            #region CNotificationWindow Events

            // The window's Closed event clears the flag, which lets the next queued recall open.
            CNotificationWindow.Closed += (s, e) => { _recallPopupIsOpen = false; };

            #endregion CNotificationWindow Events

        }

        internal static void Open(CWaiterCallBack callBack)
        {
            _waiterCallBacks.Enqueue(callBack);

            TaskMonitor.Create(runAsync);
        }

        /// <summary>
        /// Closes the callback notification for each person on every connection of the given CCos,
        /// which needs each connection's first user to be a CContact.
        /// </summary>
        internal static void Call(CGenericCCo[] genericCCos)
        {
            foreach (CGenericCCo genericCCo in genericCCos)
            {
                foreach (CGenericConnection connection in genericCCo.m_Connections)
                {
                    CNotificationWindow.Close(((CContact)connection.m_Users[0]).PersonGuid, DradeNix.ENotificationType.CALLBACK);
                }
            }
        }

        private static async Task runAsync()
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
 
                if(!ViewModelLocator.Instance.Main.Communications.IsOnLine && _presences.Contains(ViewModelLocator.CurrentUser.TwsPresence.StatusBusy) && !_recallPopupIsOpen && _waiterCallBacks.Count > 0)
                {
                    // Setting the flag and dequeuing are done on the UI thread through the
                    // dispatcher helper.
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                    {
                        _recallPopupIsOpen = true;
                        CWaiterCallBack callBack = _waiterCallBacks.Dequeue();
                        CNotificationWindow.Open(new NotificationRecall(callBack.Guid, callBack));
                    });
                }

                // The follow-up run is created while the semaphore is still held, so it waits
                // until this run releases; runs repeat every ten seconds until the queue is empty.
                if (_waiterCallBacks.Count > 0)
                {
                    await Task.Delay(10000);
                    TaskMonitor.Create(runAsync);
                }
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        #endregion Static functions

        #region NotificationToaster interface implementation

        public override int OpeningTime => 20;

        public override bool CanManualClose => false;

        public override DradeNix.ENotificationType NotificationType => DradeNix.ENotificationType.CALLBACK;

        #endregion NotificationToaster interface implementation

        #region Propertys

        private CWaiterCallBack _callBack;

        public CWaiterCallBack CallBack
        {
            get => _callBack;
            set { _callBack = value; RaisePropertyChanged(nameof(CallBack)); }
        }

        #endregion Propertys

        #region Constructors

        /// <summary>
        /// The person guid is passed as the id, the same guid that Call uses to close callback
        /// notifications.
        /// </summary>
        public NotificationRecall(string id, CWaiterCallBack callBack) : base(id, 30)
        {
            Height = 120;
            CallBack = callBack;

            InitializeComponent();
        }

        #endregion Constructors

        #region Events

        private void refuseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void acceptClick(object sender, RoutedEventArgs e)
        {
            // Accepting dials the stored phone number through the make-call command; both buttons
            // then close the popup.
            ViewModelLocator.Instance.Main.CTIActions.Command_MakeCall.Execute(CallBack.Phone);
            Close();
        }

        #endregion Events
    }
}
