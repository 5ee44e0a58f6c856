/*
 * Drives a statistics dashboard with two tile collections: personal stat tiles and phone queue
 * tiles. Both are rebuilt from saved preferences, or from defaults when nothing is saved. The
 * constructor subscribes to messenger notifications and starts the first load and the user menu as
 * unawaited tasks. It also builds the time menu and hooks a shared timer that reloads every tile
 * every ten seconds. Menu commands change one tile's owner or period, reload it and write the
 * tiles back to the preferences before saving them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LiveCharts;
using LiveCharts.Wpf;
using Newtonsoft.Json;
using Sharpnado.Tasks;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BelteVel.StatsManager;
using DaldaLia.ViewModels;
using DaldaLia;
using static BelteVel.StatsManager.CStatsDatasExt;

namespace BelteVel.StatsVM
{
	public class DashboardViewModel : ViewModelBase
	{

		#region -- MEMBERS --
		/// <summary>
		/// Static, so every instance shares one timer. Each constructor replaces the previous
		/// instance's Tick handler with its own.
		/// </summary>
		private static System.Windows.Threading.DispatcherTimer _loopTimer = new() { Interval = new(0, 0, 0, 10, 0) };
		/// <summary>
		/// Holds the handler attached by the latest constructor, so the next constructor can detach
		/// it before attaching its own.
		/// </summary>
		private static EventHandler _loopTickHandler;
		private ObservableCollection<CStatsDatasExt> _statsDatasExts;
		private ObservableCollection<CStatsDatasExt> _phoneQueuesStats;
		private CStatsDatasExt _statsDatasExt;
		private ObservableCollection<IMenuItem> _menuUsers;
		private ObservableCollection<IMenuItem> _menuTimes;
		/// <summary>
		/// Starts at 3 and is recomputed from the queue tile count in initQueuesFromParameters.
		/// </summary>
		private int _nbrColumns = 3;
		#endregion

		#region -- PROPERTIES --
		/// <summary>
		/// Created lazily on first read, so callers never see null; the instance is never replaced,
		/// so no change notification is raised here.
		/// </summary>
		public ObservableCollection<CStatsDatasExt> StatsDatasExts
		{
			get
			{
				if (_statsDatasExts == null)
				{
					_statsDatasExts = new ObservableCollection<CStatsDatasExt>();
				}
				return _statsDatasExts;
			}
		}

		public ObservableCollection<CStatsDatasExt> PhoneQueuesStats
		{
			get
			{
				if (_phoneQueuesStats == null)
				{
					_phoneQueuesStats = new ObservableCollection<CStatsDatasExt>();
				}
				return _phoneQueuesStats;
			}
		}

		public ObservableCollection<IMenuItem> MenuUsers
		{
			get { return _menuUsers; }
			set { _menuUsers = value; RaisePropertyChanged(nameof(MenuUsers)); }
		}

		public ObservableCollection<IMenuItem> MenuTimes
		{
			get { return _menuTimes; }
			set { _menuTimes = value; RaisePropertyChanged(nameof(MenuTimes)); }
		}

		public int NbrColumns { get => _nbrColumns; set { _nbrColumns = value; RaisePropertyChanged(nameof(NbrColumns)); } }


		#endregion


		#region -- CONSTRUCTORS --
		public DashboardViewModel()
		{

			CStatsMessenger.STATS_UPDATE_CONTACTS_LISTS.Receive(this, onUpdateContactsLists);
			CStatsMessenger.STATS_UPDATE_DISPLAY_CALLQUEUES.Receive(this, onUpdateDisplayCallQueues);
			CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
			// Not awaited, so the constructor returns before tiles and the user menu are loaded.
			_ = TaskMonitor.Create(refresh);
			_ = TaskMonitor.Create(setMenuUsers);
			setMenuTimes();
			// Detaching first keeps a single Tick handler on the shared timer, so only the newest
			// instance's UpdateStats runs each tick.
			if (_loopTickHandler != null) { _loopTimer.Tick -= _loopTickHandler; }
			_loopTickHandler = (s, e) => { UpdateStats(); };
			_loopTimer.Tick += _loopTickHandler;
			_loopTimer.Start();
		}


		#endregion

		#region -- METHODS --

		/// <summary>
		/// Rebuilds tiles and both menus so their texts pick up the new language strings.
		/// </summary>
		private void onLanguageChanged(string obj)
		{
			_ = TaskMonitor.Create(refresh);
			_ = TaskMonitor.Create(setMenuUsers);
			setMenuTimes();
		}

		private async Task setMenuUsers()
		{
			ObservableCollection<IMenuItem> menuItems = new();
			// Only PERSONAL lists are kept, ordered by name.
			var personal = (await CTwsManager.PeopleManager.GetAllMyListsAsync(true)).Where(u => u.ContactsList.Type == ETypeList.PERSONAL).OrderBy(u => u.ContactsList.Name);

			// The first entry is the current user's own contact, followed by one entry per
			// personal list; UserData carries the owner that onActiveMenuUsersAsync puts on the
			// tile.
			menuItems.Add(new CMenuItem() { Text = Language.STATS_MyStats.ToUpper(), UserData = DaldaLia.ViewModelLocator.CurrentUser.Contact, Command = new RelayCommand<CMenuItem>(onActiveMenuUsersAsync) });
			foreach (CContactsListExt l in personal.OrderBy(u => u.ContactsList.Name))
			{
				menuItems.Add(new CMenuItem() { Text = l.ContactsList.Name.ToUpper(), UserData = l, Command = new RelayCommand<CMenuItem>(onActiveMenuUsersAsync) });
			}
			// Replacing the whole collection raises MenuUsers once, instead of once per item.
			MenuUsers = menuItems;
		}
		/// <summary>
		/// Six fixed periods; each UserData is the ETimeIndicators value that
		/// onActiveMenuTimesAsync casts back.
		/// </summary>
		private void setMenuTimes()
		{
			MenuTimes = new ObservableCollection<IMenuItem>()
			{
				new CMenuItem() { Text = Language.STATS_Time_Today, UserData = ETimeIndicators.TODAY, Command = new RelayCommand<CMenuItem>(onActiveMenuTimesAsync) },
				new CMenuItem() { Text = Language.STATS_Time_Yesterday, UserData = ETimeIndicators.YESTERDAY, Command = new RelayCommand<CMenuItem>(onActiveMenuTimesAsync) },
				new CMenuItem() { Text = Language.STATS_Time_ThisWeek, UserData = ETimeIndicators.THISWEEK, Command = new RelayCommand<CMenuItem>(onActiveMenuTimesAsync) },
				new CMenuItem() { Text = Language.STATS_Time_LastWeek, UserData = ETimeIndicators.LASTWEEK,  Command = new RelayCommand<CMenuItem>(onActiveMenuTimesAsync) },
				new CMenuItem() { Text = Language.STATS_Time_ThisMonth, UserData = ETimeIndicators.THISMONTH, Command = new RelayCommand<CMenuItem>(onActiveMenuTimesAsync) },
				new CMenuItem() { Text = Language.STATS_Time_LastMonth, UserData = ETimeIndicators.LASTMONTH,	Command = new RelayCommand<CMenuItem>(onActiveMenuTimesAsync) }
			};
		}
		/// <summary>
		/// The menu item's Parameter is matched by reference against the stat tiles only. The
		/// tile's owners are then replaced with the single selected owner.
		/// </summary>
		private void onActiveMenuUsersAsync(CMenuItem obj)
		{
			CStatsDatasExt ext = StatsDatasExts.FirstOrDefault(u => u == obj.Parameter);

			ext.OwnersStats = new ObservableCollection<ITwsDisplay>() { (ITwsDisplay)obj.UserData };
			ext.UpdateDatas(useIdealGroup: false, forceUpdate: true);
			// Stores a new collection built from the current tiles and then saves it.
			StatsPreferencesViewModel.Instance.StatsParameters.StatsForDashboard = new(StatsDatasExts);
			StatsPreferencesViewModel.Instance.StatsParameters.Save();
		}

		/// <summary>
		/// Looks for the tile among the stat tiles first, then among the queue tiles. When neither
		/// matches, nothing is updated, but both collections are still saved.
		/// </summary>
		private void onActiveMenuTimesAsync(CMenuItem obj)
		{

			CStatsDatasExt ext = StatsDatasExts.FirstOrDefault(u => u == obj.Parameter);
			if (ext == null)
			{
				ext = PhoneQueuesStats.FirstOrDefault(u => u == obj.Parameter);
			}
			if (ext != null)
			{
				ETimeIndicators timeIndicator = (ETimeIndicators)obj.UserData;

				ext.SetDates(timeIndicator);
				ext.UpdateDatas(useIdealGroup: false, forceUpdate: true);
			}
			// Both collections are copied into the parameters so a changed period is stored with
			// the rest of the dashboard.
			StatsPreferencesViewModel.Instance.StatsParameters.StatsForDashboard = new(StatsDatasExts);
			StatsPreferencesViewModel.Instance.StatsParameters.QueuesForDashboard = new(PhoneQueuesStats);
			StatsPreferencesViewModel.Instance.StatsParameters.Save();
		}

		private void onUpdateContactsLists(string obj)
		{
			_ = TaskMonitor.Create(setMenuUsers);
			_ = TaskMonitor.Create(refresh);
		}

		/// <summary>
		/// Returns at once to the messenger; the reload runs as a monitored task.
		/// </summary>
		private void onUpdateDisplayCallQueues(string obj)
		{
			_ = TaskMonitor.Create(onUpdateDisplayCallQueuesAsync);
		}
		private async Task onUpdateDisplayCallQueuesAsync()
		{

			// Clearing is required, because initQueuesFromParameters only builds queue tiles when
			// the collection is empty.
			PhoneQueuesStats.Clear();
			await initQueuesFromParameters();
			UpdateStats();
		}

		/// <summary>
		/// Loads stat tiles, then queue tiles, then reloads the data of every tile.
		/// </summary>
		private async Task refresh()
		{

			await initStatsFromParameters();
			await initQueuesFromParameters();
			UpdateStats();
		}

		private async Task initQueuesFromParameters()
		{
			#region -- Load Stats from Settings OR create default values --
			if (StatsPreferencesViewModel.Instance.StatsParameters.QueuesForDashboard != null)
			{
				await StatsPreferencesViewModel.Instance.StatsParameters.InitQueuesFromParameters();
			}
			// Runs only while the collection is empty, so a plain refresh keeps existing queue
			// tiles instead of adding duplicates.
			if (PhoneQueuesStats.Count == 0 && PhoneQueuesStats.Count == 0)
			{
				foreach (CStatsPhoneQueue phone in StatsPreferencesViewModel.Instance.StatsPhoneQueues.Where(u => u.IsDisplay))
				{
					// Every displayed queue gets a tile. Saved dashboard queues, when present,
					// supply its period.
					{
						// Finds the saved tile whose owners include this queue's Guid. When there
						// is none, a fresh CStatsDatasExt supplies default dates and indicator.
						CStatsDatasExt lastDates = StatsPreferencesViewModel.Instance.StatsParameters.QueuesForDashboard?.FirstOrDefault(u => u.OwnersStats.Any(v => v.Guid == phone.Guid));

						if (lastDates == null) { lastDates = new CStatsDatasExt(); }
						CStatsDatasExt statPhone = new CStatsDatasExt()
						{
							DateFrom = lastDates.DateFrom,
							DateTo = lastDates.DateTo,
							GroupBy = SGroupBy.USER,
							OwnersStats = new() { phone },
							TimeIndicator = lastDates.TimeIndicator
						};

						PhoneQueuesStats.Add(statPhone);
					}
				}
			}

			// Picks the smallest of count/1, count/2 and count/3 that is at least 1, and uses its
			// position plus one as the column count, which works out to min(count, 3). Example: 5
			// queues give 5, 2.5 and 1.67, the smallest is 1.67 at index 2, so 3 columns. With 2
			// queues the values are 2, 1 and 0.67, giving 2 columns. With 0 queues no value
			// reaches 1, and NbrColumns stays unchanged.
			int count = PhoneQueuesStats.Count;

			double[] ll = new double[3] { count / 1d, count / 2d, count / 3d };
			if (ll.Count(u => u >= 1) > 0)
			{
				double min = ll.Where(u => u >= 1).Min();
				int dxm = Array.IndexOf(ll, min);
				NbrColumns = dxm + 1;
			}
			// The instance itself is unchanged; this notification prompts bindings to re-read it.
			RaisePropertyChanged(nameof(PhoneQueuesStats));
			#endregion
		}

		private async Task initStatsFromParameters()
		{
			#region -- Load Stats from Settings OR create default values --

			if (StatsPreferencesViewModel.Instance.StatsParameters.StatsForDashboard != null)
			{
				// Saved tiles replace the current ones in place, keeping the same collection
				// instance that the view is bound to.
				StatsDatasExts.ClearAndAddRange(StatsPreferencesViewModel.Instance.StatsParameters.StatsForDashboard);

				await StatsPreferencesViewModel.Instance.StatsParameters.InitStatsFromParameters();
			}


			// With nothing saved, adds four default tiles for the current user: today, yesterday,
			// this week and this month.
			if (StatsDatasExts.Count == 0)
			{
				StatsDatasExts.Add(new CStatsDatasExt(ETimeIndicators.TODAY) { GroupBy = SGroupBy.YEAR, OwnersStats = new() { DaldaLia.ViewModelLocator.CurrentUser.Contact } });
				StatsDatasExts.Add(new CStatsDatasExt(ETimeIndicators.YESTERDAY) { GroupBy = SGroupBy.YEAR, OwnersStats = new() { DaldaLia.ViewModelLocator.CurrentUser.Contact } });
				StatsDatasExts.Add(new CStatsDatasExt(ETimeIndicators.THISWEEK) { GroupBy = SGroupBy.YEAR, OwnersStats = new() { DaldaLia.ViewModelLocator.CurrentUser.Contact } });
				StatsDatasExts.Add(new CStatsDatasExt(ETimeIndicators.THISMONTH) { GroupBy = SGroupBy.YEAR, OwnersStats = new() { DaldaLia.ViewModelLocator.CurrentUser.Contact } });
			}
			#endregion
		}

		/// <summary>
		/// Forces a reload of every tile in both collections. It is called by the timer, after a
		/// refresh and after the queues are rebuilt.
		/// </summary>
		public void UpdateStats()
		{
			foreach (CStatsDatasExt item in StatsDatasExts)
			{
				item.UpdateDatas(useIdealGroup: false, forceUpdate: true);
			}
			foreach (CStatsDatasExt item in PhoneQueuesStats)
			{
				item.UpdateDatas(useIdealGroup: false, forceUpdate: true);
			}
		}


		#endregion
	}
}
