/*
 * Answers an incoming call automatically when the auto-answer plugin is on and the caller's number
 * passes the configured patterns. The constructor subscribes to call events and prepares a timer.
 * onCall looks for a single inbound ringing connection and either answers it at once or stores it
 * in the timer's UserData and starts a countdown. Each Elapsed tick lowers Coundown on the UI
 * thread, and at zero it stops the timer and answers the stored connection. A later event with
 * another state, or the cancel command, stops the countdown without answering.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.Timers;
using RaldaNo;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia.ViewModels.Main
{
    public class CAutoAnswer : ViewModelBase
    {
        #region Constructeurs
        public CAutoAnswer()
        {
            CMessengerManager.GENERICEVENT_CALL.Receive(this, onCall);
            // The timer carries the connection to answer in UserData, so the Elapsed handler needs
            // no other state.
            _countdownTimer = new MyTimer(1000);
            _countdownTimer.Elapsed += _countdownTimer_Elapsed;
        }
        #endregion Constructeurs

        #region Attributs
        private MyTimer _countdownTimer;
        /// <summary>
        /// Seconds left before answering, shown through Coundown.
        /// </summary>
        int _coundown;
        #endregion Attributs

        #region Commandes
        private GalaSoft.MvvmLight.Command.RelayCommand _commandCancelAutoAnswer;
        #endregion Commandes

        #region Properties


        public int Coundown
        {
            get => _coundown;
            set
            {
                _coundown = value;
                RaisePropertyChanged("Coundown");
            }
        }




        /// <summary>
        /// Cancelling stops the timer and resets Coundown to 0, so the pending call is not
        /// answered.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand CommandCancelAutoAnswer
        {
            get
            {
                if (_commandCancelAutoAnswer == null)
                {
                    _commandCancelAutoAnswer = new GalaSoft.MvvmLight.Command.RelayCommand(()=> 
                    { countDownStop(); });
                }
                return _commandCancelAutoAnswer;
            }
        }

        #endregion Properties

        #region Méthodes


        private void onCall(NotificationMessage<CGenericCCo[]> obj)
        {
            // _locker is static, so call events are handled one at a time across all instances.
            lock (_locker)
            {
                try
                {
                    CGenericCCo[] cCos = ((GenericMessage<CGenericCCo[]>)obj).Content;
                    // An event with no calls, more than one call, or the plugin turned off is
                    // ignored and leaves a running countdown untouched.
                    if (cCos != null && cCos.Length == 1 && ViewModelLocator.Parameters.Plugin_AutoAnswer.TypedValue)
                    {
                        CGenericCCo item = cCos[0];
                        if (item.m_Connections.Length == 1)
                        {
                            CGenericConnection conn = item.m_Connections[0];
                            if (conn.m_currentState == EConnectionState.EOCS_RINGING && conn.m_connectionDirection == EConnectionDirection.EOCD_INBOUND)
                            {
                                // A countdown already running is not restarted by a second event.
                                // The connection must have at least one user for the number check.
                                if (!_countdownTimer.Enabled && CheckNumber(conn.m_Users[0].m_publicUserNumber))
                                {
                                    if (ViewModelLocator.Parameters.Plugin_AutoAnswerDelay.TypedValue > 0)
                                    {
                                        int delai = ViewModelLocator.Parameters.Plugin_AutoAnswerDelay.TypedValue;
                                        // Values above 500 are read as milliseconds and turned
                                        // into whole seconds: 5000 becomes 5 and 700 becomes 0.
                                        // Values from 1 to 500 are taken as seconds. The result is
                                        // capped at 30, so 45000 becomes 45 and then 30. A result
                                        // of 0 still starts the timer, and the call is answered on
                                        // the first tick.
                                        if (delai>500)
                                        {
                                            delai = delai / 1000;
                                        }
                                        Coundown = delai > 30 ? 30 : delai;
                                        _countdownTimer.UserData = conn;
                                        _countdownTimer.Start();
                                        CLogger.Debug("AutoAnswer Start Timer");
                                    }
                                    else
                                    {
                                        // A delay of zero or less answers straight away, without a
                                        // countdown.
                                        TaskMonitor.Create(CActionCall.Answer.GoAsync(conn));
                                        CLogger.Debug("AutoAnswer");
                                    }
        
                                }
                            }
                            else
                            {
                                // The connection is no longer an inbound ringing one, so any
                                // pending auto-answer is cancelled.
                                countDownStop();
                            }
                        }
                        else
                        {
                            countDownStop();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so the event source never sees them.
                    CLogger.Error(ex);
                }
            }
        }

        private void _countdownTimer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Coundown raises PropertyChanged for bound UI, so the update runs through the
            // dispatcher helper.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                // Clamps at zero. From 3, the ticks give 2, 1 and 0, and the call is answered on
                // the third tick.
                Coundown = Coundown <= 0 ? 0 : Coundown - 1;
                if (Coundown == 0)
                {
                    countDownStop();
                    // The pattern match skips answering if UserData holds anything other than a
                    // connection.
                    if (_countdownTimer.UserData is CGenericConnection conn)
                    {
                        TaskMonitor.Create(CActionCall.Answer.GoAsync(conn));
                    }
                }
                CLogger.Debug($"AutoAnswer Coundown : {Coundown}");
            });
        }

        private  void countDownStop()
        {
            _countdownTimer.Stop();
            Coundown = 0;
        }

        /// <summary>
        /// Returns true when the pattern list is empty, or when reading it throws, so every number
        /// then qualifies. Entries are separated by ';' and empty entries are dropped.
        /// </summary>
        public static bool CheckNumber(string value)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.Plugin_AutoAnswerIncNumber.TypedValue))
                {
                    bool flag = false;
                    string[] array = ViewModelLocator.Parameters.Plugin_AutoAnswerIncNumber.TypedValue.Split(new char[]
                    {
                        ';'
                    }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string p in array)
                    {
                        // "*x*" means contains, "*x" means ends with, and "x*" means starts with,
                        // and every '*' is removed before comparing. For example, "*12" matches
                        // "0612". An entry whose only stars are inside, such as "1*2", leaves flag
                        // false and so never matches.
                        if (p.Contains("*"))
                        {
                            if (p.StartsWith("*") && p.EndsWith("*"))
                            {
                                // A bare "*" becomes an empty string, and Contains("") is true, so
                                // it matches any number.
                                flag = value.Contains(p.Replace("*", ""));
                            }
                            else
                            {
                                if (p.StartsWith("*"))
                                {
                                    flag = value.EndsWith(p.Replace("*", ""));
                                } else
                                if (p.EndsWith("*"))
                                {
                                    flag = value.StartsWith(p.Replace("*", ""));
                                }
                            }
                        }
                        else
                        {
                            // An entry with no star must equal the number exactly.
                            flag = (p == value);
                        }
                        if (flag)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch (Exception arg)
            {
                CLogger.Error(arg);
            }
            return true;
        }
        /// <summary>
        /// Static and shared, so every instance serialises onCall on the same object.
        /// </summary>
        private static readonly object _locker = new object();

        #endregion Méthodes
    }
}
