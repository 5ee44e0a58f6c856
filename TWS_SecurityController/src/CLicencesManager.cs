/*
 * Holds the fixed list of licensed application short names, whose order defines the index shared
 * by every per-application array here and in CSecurityManagerSvc. It counts used licences from the
 * database and compares them with the available counts. GetLicencesStatus pairs the two arrays
 * with display names. Clean returns 0 when all counts fit, -11 when any application is over its
 * limit, and -1 on error. Access goes through the lazily created Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace TWS_SecurityController
{
	public class CLicencesManager
	{
		/// <summary>
		/// Position i pairs with usedLicences[i] and availableLicences[i], and position+1 gives the
		/// APPnn column name, so entries may only be appended; reordering shifts every index.
		/// </summary>
		private List<string> _licencedApplications = new List<string>(new string[] { 
																					"TWS-SRV"
																					, "TWS-OMK"
																					, "TWS-CAL"
																					, "TWS-ALT"
																					, "TWS-PHP"
																					, "TWS-STA"
																					, "TWS-STE"
																					, "TWS-RUL"
																					, "TWS-MAL"
																					, "TWS-REC"
																					, "TWS-POR"
																					, "TWS-MSR"
																					, "TWS-CNF"
																					, "TWS-CNV"
																					, "TWS-VIP"
																					, "TWS-VIS"
																					, "TWS-RCC"
																					, "TWS-TLK"
																					, "TWS-NVW"
																					, "TWS-SMT"
																					, "TWS-SLF"
																					, "TWS-MOB"
																					, "TWS-ITB"
																					, "TWS-ITA"
																					});

		private static CLicencesManager _instance;

		public static CLicencesManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new CLicencesManager();
				return _instance;
			}
		}

		#region Properties
		public List<string> LicencedApplications
		{
			get { return _licencedApplications; }
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Counts the users whose Applications contains each short name, then overrides three
		/// slots: NVW is reduced to 1 if any user has it (7 users give 1), and CNF and CNV are
		/// replaced by the audio and video channel counts. Returns null on any error.
		/// </summary>
		private int[] getUsedLicences()
		{
			try
			{
				List<int> usedLicences = new List<int>();
				foreach (String applicationShortName in _licencedApplications)
				{
					int countOfUsedLicences = CContext.Database.Queryable<CUserLicence>().Count(ul => ul.Applications.Contains(applicationShortName));
					usedLicences.Add(countOfUsedLicences);
				}
				//#### NVW ####
				usedLicences[_licencedApplications.IndexOf("TWS-NVW")] = usedLicences[_licencedApplications.IndexOf("TWS-NVW")] > 0 ? 1 : 0;
				//#### CNF ####
				usedLicences[_licencedApplications.IndexOf("TWS-CNF")] = CChannelLicencesManager.GetAudioChannelUsedCount();
				//#### CNV ####
				usedLicences[_licencedApplications.IndexOf("TWS-CNV")] = CChannelLicencesManager.GetVideoChannelUsedCount();

				return usedLicences.ToArray();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return null;
			}
		}
		#endregion

		/// <summary>
		/// The display name comes from the CApplication with the same ShortName, otherwise the
		/// short name itself. FreeLicenced goes negative on overuse: 3 available and 5 used give
		/// -2. Any exception, including a null array from either source, returns null.
		/// </summary>
		public CLicenceInfos[] GetLicencesStatus()
		{
			try
			{
				List<CApplication> licencedApps = CContext.Database.Queryable<CApplication>().ToList();
				List<CLicenceInfos> infos = new List<CLicenceInfos>();

				int[] usedLicences = getUsedLicences();
				int[] availableLicences = new CSecurityManagerSvc().GetAvailableLicences();
				for (int i = 0; i < _licencedApplications.Count; i++)
				{
					string applicationName = licencedApps.Where(a => a.ShortName == _licencedApplications[i]).Select(a => a.Name).FirstOrDefault() ?? _licencedApplications[i];

					CLicenceInfos licenceInfos = new CLicenceInfos();
					licenceInfos.Application = _licencedApplications[i];
					licenceInfos.AvailableLicences = availableLicences[i];
					licenceInfos.UsedLicences = usedLicences[i];
					licenceInfos.FreeLicenced = availableLicences[i] - usedLicences[i];
					licenceInfos.ApplicationName = applicationName;

					infos.Add(licenceInfos);
				}
				return infos.ToArray();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// ok is cumulative, so after the first overflow every later report line shows ok=False
		/// even for applications within their limit. An empty used array returns 0.
		/// </summary>
		public int Clean()
		{
			try
			{
				applicationShortNameToColumnName(_licencedApplications);

				int[] usedLicences = getUsedLicences();
				int[] availableLicences = new CSecurityManagerSvc().GetAvailableLicences();
				bool ok = true;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				if (usedLicences.Length > 0)
				{
					for (int i = 0; i < _licencedApplications.Count; i++)
					{
						ok = ok && usedLicences[i] <= availableLicences[i];
						sb.AppendLine(_licencedApplications[i] + " : used=" + usedLicences[i].ToString() + " / available=" + availableLicences[i].ToString() + " / ok=" + ok.ToString());
					}
				}

				if (ok)
				{
					return 0;
				}
				else
				{
					CLogger.Error("LICENCE OVERFLOW : " + Environment.NewLine + sb.ToString());
					return -11;
				}
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return -1;
			}
		}

		/// <summary>
		/// Builds "APP" plus the two-digit 1-based position: the third entry gives "APP03", and an
		/// unknown name (IndexOf -1) gives "APP00".
		/// </summary>
		public string applicationShortNameToColumnName(string applicationShortName)
		{
			return "APP" + (_licencedApplications.IndexOf(applicationShortName) + 1).ToString().PadLeft(2, '0');
		}

		public List<string> applicationShortNameToColumnName(ICollection<string> applicationShortNames)
		{
			List<string> returnedValue = new List<string>();
			foreach(string appShortName in applicationShortNames)
			{
				returnedValue.Add(applicationShortNameToColumnName(appShortName));
			}
			return returnedValue;
		}
	}
}
