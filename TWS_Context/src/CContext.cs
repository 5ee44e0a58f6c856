/*
 * Static access point for the shared controllers, caches, database and host settings, each built
 * or read on first use and kept afterwards. Factory must be set before Controllers is first read,
 * and DatabaseConnectionString before Database is, because each is used once at creation. The path
 * and URL settings read a parameter through Controllers and fall back to defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using RaldaNo;
using DorsaLix;

using TWS_Interfaces;

namespace TWS_Context
{
	public class CContext
	{
		static private readonly object _lock = new object();

		static private IFactory _factory;

		static public IFactory Factory { set { _factory = value; } }
		
		static private string _databaseConnectionString = null;

		/// <summary>
		/// Read only when Database is first created; later changes do not reach the existing
		/// instance.
		/// </summary>
		static public string DatabaseConnectionString
		{
			get { return _databaseConnectionString; }
			set { _databaseConnectionString = value; }
		}

		static private CControllers _controllers;

		static public CControllers Controllers
		{
			get
			{
				if (_controllers == null)
				{
					// Built with whatever _factory holds at the first read; setting Factory
					// afterwards does not rebuild it.
					_controllers = new CControllers(_factory);
				}

				return _controllers;
			}
		}

		static private CCaches _caches;

		static public CCaches Caches
		{
			get
			{
				if (_caches == null)
				{
					_caches = new CCaches();
				}

				return _caches;
			}
		}

		static private IDatabase _database;

		static public IDatabase Database
		{
			get
			{
				if (_database == null)
				{
					// The double-checked lock makes concurrent first reads create and initialize
					// only one database.
					lock (_lock)
					{
						if (_database == null)
						{
							_database = new CDatabaseMongo();
						
							_database.Initialize(_databaseConnectionString);
						}
					}
				}

				return _database;
			}
		}

		static private string _configPath = null;

		static public string ConfigPath
		{
			get
			{
				if (_configPath == null)
				{
					_configPath = CPathManager.GetConfigPath();
				}

				return _configPath;
			}
		}

		static private string _dataPath = null;

		static public string DataPath
		{
			get
			{
				if (_dataPath == null)
				{
					_dataPath = Controllers.Parameters.GetValue(EParam.DataPath, "");
				}

				// Si le path n'est pas défini, utiliser le chemin par défaut
				if (string.IsNullOrWhiteSpace(_dataPath))
				{
					// The fallback is stored, so later reads skip both the parameter and this
					// lookup.
					_dataPath = CPathManager.GetDataPath();
				}

				return _dataPath;
			}
		}

		static private string _dataURL = null;

		static public string DataURL
		{
			get
			{
				if (_dataURL == null)
				{
					_dataURL = Controllers.Parameters.GetValue(EParam.DataURL, "");
				}

				// Si l'url n'est pas défini, utiliser la valeur par défaut
				if (string.IsNullOrWhiteSpace(_dataURL))
				{
					// For example, an unset DataURL parameter yields "", which becomes "/data" and
					// is kept for later reads.
					_dataURL = "/data";
				}

				return _dataURL;
			}
		}

		static private ETwsVariant? _etwsVariant = null;

		static public ETwsVariant Variant
		{
			get
			{
				if (_etwsVariant == null)
				{
					_etwsVariant = CPathManager.GetVariant();
				}

				return _etwsVariant.Value;
			}
		}

		/// <summary>
		/// Gives the per-user override of the variant, using this host's Variant name as the
		/// default value.
		/// </summary>
		static public string TwsVariant(string guidUser)
		{
			 return Controllers.Parameters.
                    GetValue<string>(EParam.TwsVariant, Variant.ToString(), guidUser);
		}

		static private string _version = null;

		static public string Version
		{
			get
			{
				if (_version == null)
				{
					_version = CPathManager.GetVersion();
				}

				return _version;
			}
		}

		static private Dictionary<string, int> _ports = null;

		static public Dictionary<string, int> Ports
		{
			get
			{
				if (_ports == null)
				{
					_ports = CDefaultPorts.Instance;
				}

				return _ports;
			}
		}

		static private string _localIPAddress = null;

		/// <summary>
		/// First IPv4 address of this host that is not a loopback one, else 127.0.0.1.
		/// </summary>
		static public string LocalIPAddress
		{
			get
			{
				// Resolved through DNS once; later reads return the stored string even if the
				// host's addresses change.
				if (_localIPAddress == null)
				{
					IPAddress address = Dns.GetHostAddresses(Dns.GetHostName())
						.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));

					_localIPAddress = (address != null) ? address.ToString() : IPAddress.Loopback.ToString();
				}

				return _localIPAddress;
			}
		}
	}
}
