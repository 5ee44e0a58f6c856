/*
 * Holds the statistics preferences in one shared instance: saved CStatsParameters loaded at
 * construction, the authorization list fetched from CStatsManager, and the phone queues the user
 * may hide. InitAutorisations must run before IsStatsAdmin is read. It fills ContentAuthorized and
 * rebuilds StatsPhoneQueues on the UI thread. The select command writes the unchecked queues back,
 * saves them and broadcasts a message so views can update their queue display.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using BelteVel.StatsManager;
using DaldaLia;

namespace BelteVel.StatsVM
{
    public class StatsPreferencesViewModel : ViewModelBase
    {
        /// <summary>
        /// Static gate with one slot, so calls to InitAutorisations run one at a time and a second
        /// call waits until the first has finished rebuilding the list.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        private static StatsPreferencesViewModel _instance = null;
        private static readonly object _padlock = new object();

        public static StatsPreferencesViewModel Instance
        {
            get
            {
                // The lock is taken only while no instance exists; the second null check inside it
                // stops two threads that both saw null from each building one.
                if (_instance == null)
                {
                    lock (_padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new StatsPreferencesViewModel();
                        }
                    }
                }
                return _instance;
            }
        }

        public CStatsParameters StatsParameters { get; set; }
        private ObservableCollection<CStatsPhoneQueue> _statsPhoneQueues;
        private ObservableCollection<string> _dontDisplayPhoneQueues;

        public ObservableCollection<string> DontDisplayPhoneQueues
        {
            get
            {
                if (_dontDisplayPhoneQueues == null)
                    _dontDisplayPhoneQueues = new ObservableCollection<string>();

                return _dontDisplayPhoneQueues;
            }
            set { _dontDisplayPhoneQueues = value; }
        }

        private RelayCommand _command_SelectPhoneQueues;
        public RelayCommand Command_SelectPhoneQueues
        {
            get
            {
                if (_command_SelectPhoneQueues == null)
                    _command_SelectPhoneQueues = new RelayCommand(onSelectPhoneQueues);

                return _command_SelectPhoneQueues;
            }
        }

        public bool IsStatsAdmin
        {
            // True when any User entry remains in ContentAuthorized after InitAutorisations
            // removed the current user's own entry; if it is read while ContentAuthorized is still
            // null, Any throws ArgumentNullException.
            get { return ContentAuthorized.Any(u => u.Type == EGuidType.User); }
        }

        public CMiniData[] ContentAuthorized { get; set; }

        public ObservableCollection<CStatsPhoneQueue> StatsPhoneQueues
        {
            get
            {
                if (_statsPhoneQueues == null) _statsPhoneQueues = new ObservableCollection<CStatsPhoneQueue>();
                return _statsPhoneQueues;
            }
        }

        private StatsPreferencesViewModel()
        {
            StatsParameters = CStatsParameters.Load();
        }

        public async Task InitAutorisations()
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                // Starts with no free slot, so the WaitAsync below resumes only when the UI-thread
                // work releases it in its finally block, even if fetching failed.
                var signal = new SemaphoreSlim(0, 1);

                // The async lambda becomes an async void Action, so the dispatcher call can
                // complete at the lambda's first await; the signal, not this await, marks the end
                // of the work.
                await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(new Action(async () =>
                {
                    try
                    {
                        CMiniData[] contentAuthorized;
                        try
                        {
                            contentAuthorized = await BelteVel.StatsManager.CStatsManager.Instance.GetAuthorizations();
                            ContentAuthorized = contentAuthorized;


                            CMiniData me = ContentAuthorized.FirstOrDefault(u => u.Guid == ViewModelLocator.CurrentUser.Contact.Guid);

                            if (me != null)
                            {
                                // The current user's own entry is dropped, so the list and
                                // IsStatsAdmin reflect only other users and queues.
                                ContentAuthorized = ContentAuthorized.Where(u => u != me).ToArray();
                            }

                            StatsPhoneQueues.Clear();
                            // Only Queue entries become rows, sorted by upper-cased label so case
                            // does not affect the order.
                            foreach (CMiniData data in ContentAuthorized.Where(u => u.Type == EGuidType.Queue).OrderBy(u => u.Label.ToUpper()))
                            {
                                CStatsPhoneQueue phoneQueueUI;
                                phoneQueueUI = new CStatsPhoneQueue()
                                {
                                    Guid = data.Guid,
                                    Name = data.Label,
                                    IsDisplay = StatsParameters.DontShowQueues != null ? !StatsParameters.DontShowQueues.Contains(data.Guid) : true
                                };
                                StatsPhoneQueues.Add(phoneQueueUI);
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                        }
                    }
                    finally
                    {
                        signal.Release();
                    }
                }));
                await signal.WaitAsync();
            }
            finally
            {
                _semaphoreSlim.Release();
            }

        }

        private void onSelectPhoneQueues()
        {
            // Hidden queues are those the user unchecked; their Guids replace the saved list
            // completely rather than being merged with it.
            string[] dontShowQueues = StatsPhoneQueues.Where(u => u.IsDisplay == false).Select(u => u.Guid).ToArray();
            StatsParameters.DontShowQueues = new List<string>(dontShowQueues);
            StatsParameters.Save();
            CStatsMessenger.STATS_UPDATE_DISPLAY_CALLQUEUES.Send();
        }
    }
}
