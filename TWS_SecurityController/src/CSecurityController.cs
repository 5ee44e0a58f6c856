/*
 * Acts as a remotable facade implementing ISecurityController. It forwards user-licence operations
 * to the shared CUsersLicencesManager, channel counts to CChannelLicencesManager, and dongle
 * queries to CDongleManager. Errors are caught and logged, and the caller gets -10 or null
 * instead. GetLicencesStatus adds a subscription-status entry read from the key config file, and
 * SaveLicenceFile rewrites that file and then reinitialises the dongle manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TWS_Context;
using TWS_Logger;
using RaldaNo;
using DorsaLix;
using System.Globalization;

namespace TWS_SecurityController
{
	public class CSecurityController : MarshalByRefObject, TWS_Interfaces.ISecurityController
	{
		CUsersLicencesManager _usersLicencesManager = CUsersLicencesManager.Instance;

		/// <summary>
		/// Every new instance reruns CDongleManager.Init, and locking on the type keeps two
		/// constructors in this process from running it at once. Failures are only logged, and the
		/// object is still created.
		/// </summary>
		public CSecurityController()
		{
			try
			{
				lock(typeof(CSecurityController)) 
					CDongleManager.Init();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
			}
		}

		#region Users Licences Manipulation
		public bool CanAddUsersToGroup(string[] guidsUsers, string guidGroup)
		{
			return _usersLicencesManager.CanAddUsersToGroup(guidsUsers, guidGroup);
		}
		public bool CanAddSomeonesToApplication(string[] guidsSomeones, string guidApplication)
		{
			return _usersLicencesManager.CanAddSomeonesToApplication(guidsSomeones, guidApplication);
		}
		public void RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
		{
			_usersLicencesManager.RemoveUsersFromGroup(guidsUsers, guidGroup);
		}
		public void RemoveSomeonesFromApplication(string[] guidsSomeones, string guidApplication)
		{
			_usersLicencesManager.RemoveSomeonesFromApplication(guidsSomeones, guidApplication);
		}
		public void DeleteGroups(string[] guidsGroups)
		{
			_usersLicencesManager.DeleteGroups(guidsGroups);
		}
		public string[] DropUnauthorizedApplications(string guidUser, string[] guidsApplications)
		{
			return _usersLicencesManager.DropUnauthorizedApplications(guidUser, guidsApplications);
		}

		/// <summary>
		/// -10 marks an error and cannot be confused with a real count.
		/// </summary>
		public int GetFreeAudioChannelLicences()
		{
			try
			{
				return CChannelLicencesManager.GetAudioChannelFreeCount();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return -10;
			}
		}
		public int GetFreeVideoChannelLicences()
		{
			try
			{
				return CChannelLicencesManager.GetVideoChannelFreeCount();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return -10;
			}
		}
		#endregion

		/// <summary>
		/// Returns a constant so remote callers can check that the channel responds.
		/// </summary>
		public int RemotingTest()
		{
			return 0;
		}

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
				return null;
			}
		}

		#region New Licences
		/// <summary>
		/// Appends one extra entry whose ApplicationName carries a subscription message built from
		/// the first Maintenance element of the key config file. The message is in French when the
		/// installed UI language is French and in English otherwise.
		/// </summary>
		public CLicenceInfos[] GetLicencesStatus()
		{
			try
			{
				CLicenceInfos[] licencesInfos = CLicencesManager.Instance.GetLicencesStatus();
				// A missing file or a null base status throws, so the caller gets null even when
				// part of the data was available.
				using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(CContext.ConfigPath + System.IO.Path.DirectorySeparatorChar + "TWS_Key.Config.xml"))
				{
					// With no resolver, external resources referenced by the file are not fetched.
					reader.XmlResolver = null;
					bool hasMaintenance = reader.ReadToFollowing("Maintenance");
					List<CLicenceInfos> lilist = new List<CLicenceInfos>(licencesInfos);
					string issueSubscription = string.Empty;

					bool isFrench = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToLower() == "fr";
					// Sets the thread culture so date.ToString("d") below uses the installed UI
					// culture's short date; the setting stays on this thread afterwards.
					System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InstalledUICulture;

					if (hasMaintenance)
					{
						// The date is parsed with fr-FR rules, so the day comes before the month
						// (dd/MM/yyyy).
						if (
							DateTime.TryParse(reader.ReadElementContentAsString(), CultureInfo.CreateSpecificCulture("fr-FR"), DateTimeStyles.None, out DateTime date)
							)
						{
							if (date < DateTime.Now)
							{
								if (isFrench)
									issueSubscription = string.Format("Abonnement logiciel terminé (échu depuis le {0} inclus).", date.ToString("d"));
								else
									issueSubscription = string.Format("Software subscription has expired (since the {0} included).", date.ToString("d"));
							}
							else
							{
								if(isFrench)
									issueSubscription = string.Format("Abonnement logiciel en cours (valide jusqu’au {0} inclus).", date.ToString("d"));
								else
									issueSubscription = string.Format("Valid software subscription (valid until the {0} included).", date.ToString("d"));
							}
						}
						else
						{
							// Reached when the Maintenance element exists but its content does not
							// parse as a date.
							if (isFrench)
								issueSubscription = string.Format("Anomalie détectée : abonnement logiciel incomplet sur ce système. Contactez votre fournisseur.");
							else
								issueSubscription = string.Format("Anomaly detected: incomplete software subscription on this system. Contact your provider.");
						}
					}
					else
					{
						if (isFrench)
							issueSubscription = string.Format("Pas d’abonnement logiciel sur ce système.");
						else
							issueSubscription = string.Format("No software subscription on this system.");
					}
					CLicenceInfos validityLicence = new CLicenceInfos()
					{
						Application = "TWS-LIC",
						ApplicationName = issueSubscription
					};
					lilist.Add(validityLicence);
					licencesInfos = lilist.ToArray();
				}

				return licencesInfos;
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return null;
			}
		}
		#endregion

		#region Save Licence
		/// <summary>
		/// Overwrites the whole file under CDongleManager.Lock and releases the lock before Init
		/// reloads it. Returns 0 on success and -10 on failure.
		/// </summary>
		public int SaveLicenceFile(string content)
		{
			try
			{
				lock (CDongleManager.Lock)
				{
					System.IO.StreamWriter sw = System.IO.File.CreateText(CContext.ConfigPath + System.IO.Path.DirectorySeparatorChar + "TWS_Key.Config.xml");
					sw.Write(content);
					sw.Close();
				}
				CDongleManager.Init();
				return 0;
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return -10;
			}
		}
		#endregion
		#endregion

		#region Cleanning
		/// <summary>
		/// Verifies if actually there is enough licences for what being used
		/// </summary>
		public void CleanLicences()
		{
			// Clean runs on its own task and this method returns immediately, so its result and
			// any exception are not observed here.
			try
			{
				System.Threading.Tasks.Task cleanning = new System.Threading.Tasks.Task(() =>
				{
					_usersLicencesManager.Clean();
				});
				cleanning.Start();
			}
			catch (Exception e)
			{
				CLogger.Error(e);
			}
		}
		#endregion
	}
}
