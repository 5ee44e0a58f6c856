/*
 * Provides the service loop and the available-licence counts. Start blocks, checking licences
 * every minute through CLicencesManager.Clean and signalling a user update when an overflow is
 * reported. GetAvailableLicences maps the dongle's licence entries onto CLicencesManager's index
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace TWS_SecurityController
{
	public class CSecurityManagerSvc : MarshalByRefObject
	{
		#region Fields
		private bool _isStarted;
		CUsersLicencesManager _usersLicencesManager = CUsersLicencesManager.Instance;
		CLicencesManager _licencesManager = CLicencesManager.Instance;
		#endregion

		#region Service Management
		/// <summary>
		/// Blocks the calling thread until Stop clears _isStarted; a Stop call takes effect only
		/// after the current sleep of up to 60 seconds. Any exception ends the loop.
		/// </summary>
		public void Start()
		{
			try
			{
				_isStarted = true;
				CDongleManager.Init();
				while (_isStarted)
				{
					int cleanningErrorCode = _licencesManager.Clean();
					// -11 is Clean's overflow code; its error code -1 triggers no signal.
					if (cleanningErrorCode == -11)
					{
						CContext.Controllers.Update.SignalUpdate(EUpdateWhat.USR);
					}
					Thread.Sleep(60000);
				}
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				_isStarted = false;
			}
		}

		public void Stop()
		{
			_isStarted = false;
		}
		#endregion

		#region Monitoring Remote
		public int RemotingTest()
		{
			return 0;
		}
		#endregion

		#region New Licences
		/// <summary>
		/// Returns one slot per licensed application, with 0 as the default. Dongle entries with
		/// unknown names are ignored, and a repeated name keeps the last value. If the dongle entry
		/// for the third application is 5, the result is [0,0,5,0,…]. If reading the dongle fails,
		/// every slot stays 0.
		/// </summary>
		public int[] GetAvailableLicences()
		{
			try
			{
				List<int> availableLicences = new List<int>();
				for (int i = 0; i < _licencesManager.LicencedApplications.Count; i++)
				{
					availableLicences.Add(0);
				}
				try
				{
					foreach (CAppLicence item in CDongleManager.GetApplicationsLicences())
					{
						if (_licencesManager.LicencedApplications.Contains(item.name))
							availableLicences[_licencesManager.LicencedApplications.IndexOf(item.name)] = item.number;
					}
				}
				catch (Exception e)
				{
					CLogger.Error(e, "Error (possibly due to licence file missing)");
				}
				return availableLicences.ToArray();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return null;
			}
		}
		#endregion

		#region Dongle Information
		public string GetDongleIdent()
		{
			try
			{
				return CDongleManager.GetDongleIdent();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return "";
			}
		}
		#endregion

		#region Save Licence
		/// <summary>
		/// Unlike CSecurityController.SaveLicenceFile, this writes without taking
		/// CDongleManager.Lock and returns -1 on failure.
		/// </summary>
		public int SaveLicenceFile(string content)
		{
			try
			{
				System.IO.StreamWriter sw = System.IO.File.CreateText(CContext.ConfigPath + System.IO.Path.DirectorySeparatorChar + "TWS_Key.Config.xml");
				sw.Write(content);
				sw.Close();
				CDongleManager.Init();
				return 0;
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return -1;
			}
		}
		#endregion
	}
}
