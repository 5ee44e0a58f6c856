/*
 * Keeps application settings as a process-wide singleton, stored as a single LiteDB record through
 * a lazily created CLocalDatabaseManager. Load replaces Instance with the stored record, or with a
 * fresh default, then calls Reset and Save. Save writes only when IsDirty reports true and calls
 * Reset afterwards. _locker serialises Load and Save, while _padlock guards Instance.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using RaldaNo;
using TWS_Localizing;
using TWS_Logger;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZenvoTec.Interfaces;
using ZenvoTec.Structs;

namespace ZenvoTec.Tools
{
	public class CSettings : Dirty, ILiteDatabase
	{
		/// <summary>
		/// Guards only the creation and replacement of _instance; database access uses _locker
		/// instead.
		/// </summary>
		static readonly object _padlock = new object();

		static readonly object _locker = new object();

		static CSettings _instance;
		[DirtyIgnore]
		public static CSettings Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (_padlock)
					{
						// The second check inside the lock stops two threads that both saw null
						// from creating two instances.
						if (_instance == null)
						{
							_instance = new CSettings();
						}
					}
				}
				return _instance;
			}
			private set
			{
				lock (_padlock)
				{
					_instance = value;
				}
			}
		}

		public int Id { get; set; }

		List<CSettingsLoginInfo> _loginInfos;

		bool _isAutomaticallyLogin;

		Culture _culture;

		string _lastThemeUsed;

		string _lastServerUsed;

		EApplication _choosedApplication = default(EApplication);

		/// <summary>
		/// Kept out of JSON and LiteDB storage and marked DirtyIgnore, so it is false again after
		/// every Load.
		/// </summary>
		[DirtyIgnore]
		[JsonIgnore]
		[LiteDB.BsonIgnore]
		public bool IsDebug { get; set; } = false;

		public EApplication ChoosedApplication
		{
			get => _choosedApplication;
			set
			{
				Set(ref _choosedApplication, value, nameof(ChoosedApplication));
			}
		}

		public bool IsRememberChoosedApplication
		{
			get => _isRememberChoosedApplication;
			set
			{
				Set(ref _isRememberChoosedApplication, value, nameof(IsRememberChoosedApplication));
			}
		}
		public List<CSettingsLoginInfo> LoginInfos
		{
			get
			{
				// Created on first read, so the getter never returns null and callers can add
				// entries directly.
				if (_loginInfos == null) {
					_loginInfos = new List<CSettingsLoginInfo>();
				}

				return _loginInfos;
			}

			set
			{
				Set(ref _loginInfos, value, nameof(LoginInfos));
			}
		}

		public bool IsRememberUsername
		{
			get => _isRememberUsername;
			set
			{
				Set(ref _isRememberUsername, value, nameof(IsRememberUsername));
			}
		}

		public bool IsAutomaticallyLogin
		{
			get => _isAutomaticallyLogin;
			set
			{
				Set(ref _isAutomaticallyLogin, value, nameof(IsAutomaticallyLogin));
			}
		}

		public Culture Culture
		{
			get
			{
				// Defaults to the current culture's display name and name when nothing has been
				// assigned.
				if (_culture == null)
				{
					_culture = new Culture(CultureInfo.CurrentCulture.DisplayName, CultureInfo.CurrentCulture.Name);
				}
				return _culture;
			}

			set
			{
				Set(ref _culture, value, nameof(Culture));
			}
		}

		[LiteDB.BsonIgnore]
		public CSettingsLoginInfo LastLoginInfo
		{
			get
			{
				// Picks the entry with the latest DateLastUse, or null when the list is empty;
				// BsonIgnore keeps it out of storage.
				return LoginInfos?.OrderByDescending(u => u.DateLastUse)
									.FirstOrDefault();
			}
		}
		public string LastThemeUsed
		{
			get => _lastThemeUsed;
			set
			{
				Set(ref _lastThemeUsed, value, nameof(LastThemeUsed));
			}
		}

		public string LastServerUsed
		{
			get => _lastServerUsed;
			set
			{
				Set(ref _lastServerUsed, value, nameof(LastServerUsed));
			}
		}

		bool _isRememberChoosedApplication;

		bool _isRememberUsername = true;

		static CLocalDatabaseManager _databaseManager = null;

		static void initLocalDatabase()
		{
			// Created once with the fixed file name; both callers already hold _locker, so a
			// second check is not needed.
			if (_databaseManager == null)
			{
				_databaseManager = new CLocalDatabaseManager();
				_databaseManager.Init(SFilenames.FILENAME_SELDAREX_DATA);
			}
		}

		public static void Load()
		{
			lock (_locker)
			{
				initLocalDatabase();

				CLogger.Info("Loading Settings File");

				// Reads Id 1, or on first run creates and stores it with default values.
				Instance = _databaseManager.Load<CSettings>();

                Instance.Reset();
                Instance.Save();
			}
		}

		public void Save()
		{
			lock (_locker)
			{
				initLocalDatabase();

				if (IsDirty())
				{
					_databaseManager.Save(this);

					Reset();
				}
				else
				{
					CLogger.Debug("No need save settings");
				}
			}
		}
	}
}
