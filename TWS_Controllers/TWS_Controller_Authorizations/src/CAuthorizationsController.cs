using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_Controller_Authorizations
{
	/// <summary>
	/// Authorizations over the database: a CAuthorization row grants "what" (an application, a
	/// directory, a queue, a rule...) to "who" (a user, a group, a domain). A user holds what is
	/// granted to the user, to a group holding the user or to the user's domain. Grants on a
	/// licensed application go through the security controller's licence counts.
	/// </summary>
	public class CAuthorizationsController : IAuthorizationsController
	{
		private readonly object _cacheLock = new object();
		private Dictionary<string, string[]> _somethingsByUserCache;
		private Dictionary<string, string[]> _usersBySomethingCache;

		public CAuthorizationsController()
		{
			_somethingsByUserCache = new Dictionary<string, string[]>();
			_usersBySomethingCache = new Dictionary<string, string[]>();

			// Grants held through changed or removed users and groups change: the cache is dropped.
			CContext.Controllers.Update.Subscribe(EUpdateWhat.Authorizations, onUpdate);
			CContext.Controllers.Update.Subscribe(EUpdateWhat.Group_UPDATE, onUpdate);
			CContext.Controllers.Update.Subscribe(EUpdateWhat.Groups, onUpdate);
		}

		private void onUpdate(string guid)
		{
			ClearAuthorizationsCache();
		}

		#region Cache

		public void ClearAuthorizationsCache()
		{
			lock (_cacheLock)
			{
				_somethingsByUserCache.Clear();
				_usersBySomethingCache.Clear();
			}
		}

		public void ClearAuthorizedUsersCache(EGuidType type, string guidSomething)
		{
			lock (_cacheLock)
			{
				_usersBySomethingCache.Remove(usersKey(type, guidSomething));
			}
		}

		public void ClearAuthorizedUsersCache(EGuidType type, string[] guidsSomethings)
		{
			foreach (string guidSomething in guidsSomethings)
			{
				ClearAuthorizedUsersCache(type, guidSomething);
			}
		}

		#endregion

		#region Writing

		public CResult AddAuthorizations(CAuthorization[] authorizations, bool skipLicencesCheck = false)
		{
			CResult result = new CResult();
			try
			{
				// Nothing is added when one of the authorizations already exists.
				foreach (CAuthorization authorization in authorizations)
				{
					if (CContext.Database.Queryable<CAuthorization>().Any(a => a.GuidWho == authorization.GuidWho && a.GuidWhat == authorization.GuidWhat && a.GuidWhatType == authorization.GuidWhatType))
					{
						result.ErrorMessage = "Authorization already exists: " + authorization.GuidWho + " on " + authorization.GuidWhat;
						return result;
					}
				}
				if (!skipLicencesCheck)
				{
					// Each licensed application must have free licences for all its new holders.
					foreach (var application in authorizations.Where(a => a.GuidWhatType == EGuidType.APPLICATION).GroupBy(a => a.GuidWhat))
					{
						if (!CContext.Controllers.Security.CanAddSomeonesToApplication(application.Select(a => a.GuidWho).ToArray(), application.Key))
						{
							result.ErrorMessage = EError.licenceLimitOverflow.ToString();
							return result;
						}
					}
				}
				foreach (CAuthorization authorization in authorizations)
				{
					CResult saved = CContext.Database.Save(authorization);
					saved.ThrowIfError();
					result.AffectedDocuments++;
				}
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			ClearAuthorizationsCache();
			return result;
		}

		public CResult RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType)
		{
			return deleteAuthorizations(CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhat == guidWhat && a.GuidWhatType == guidWhatType && guidsWho.Contains(a.GuidWho)).ToArray());
		}

		public CResult RemoveAuthorizations(string[] guidsWhat, EGuidType guidWhatType)
		{
			return deleteAuthorizations(CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhatType == guidWhatType && guidsWhat.Contains(a.GuidWhat)).ToArray());
		}

		public CResult DeleteAuthorizations(string[] guidsAuthorizations)
		{
			return deleteAuthorizations(CContext.Database.Queryable<CAuthorization>().Where(a => guidsAuthorizations.Contains(a.Guid)).ToArray());
		}

		/// <summary>
		/// Deletes the rows, then gives back the licences their holders no longer use.
		/// </summary>
		private CResult deleteAuthorizations(CAuthorization[] authorizations)
		{
			CResult result = new CResult();
			try
			{
				if (authorizations.Length > 0)
				{
					result = CContext.Database.Delete<CAuthorization>(authorizations.Select(a => a.Guid).ToArray(), 10000);
					foreach (var application in authorizations.Where(a => a.GuidWhatType == EGuidType.APPLICATION).GroupBy(a => a.GuidWhat))
					{
						CContext.Controllers.Security.RemoveSomeonesFromApplication(application.Select(a => a.GuidWho).Distinct().ToArray(), application.Key);
					}
				}
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			ClearAuthorizationsCache();
			return result;
		}

		#endregion

		#region Reading

		public CMiniData[] GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain)
		{
			var authorizations = CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhat == guidWhat && a.GuidWhatType == guidWhatType).ToList()
				.Where(a => guidWhoTypes == null || guidWhoTypes.Contains(a.GuidWhoType))
				.Where(a => string.IsNullOrEmpty(guidDomain) || a.GuidWhoDomainGuid == guidDomain);
			return authorizations.Select(a => new CMiniData { Guid = a.GuidWho, Type = a.GuidWhoType, Label = getLabel(a.GuidWho, a.GuidWhoType) }).ToArray();
		}

		public string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType)
		{
			return GetAuthorizedSomethingsGuidsByUser(guidUser, guidSomethingsType, true);
		}

		public string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType, bool useCache)
		{
			string key = guidUser + "|" + (int)guidSomethingsType;
			string[] guids;
			if (useCache)
			{
				lock (_cacheLock)
				{
					if (_somethingsByUserCache.TryGetValue(key, out guids))
					{
						return guids;
					}
				}
			}
			List<string> guidsWho = getHoldersOf(guidUser);
			guids = CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhatType == guidSomethingsType && guidsWho.Contains(a.GuidWho)).Select(a => a.GuidWhat).ToArray().Distinct().ToArray();
			if (guidSomethingsType == EGuidType.APPLICATION && guids.Length > 0)
			{
				// Licensed applications count only while the user holds one of their licences.
				guids = CContext.Controllers.Security.DropUnauthorizedApplications(guidUser, guids) ?? new string[0];
			}
			lock (_cacheLock)
			{
				_somethingsByUserCache[key] = guids;
			}
			return guids;
		}

		public string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType)
		{
			return GetAuthorizedUsersGuidsBySomething(guidSomething, guidSomethingType, true);
		}

		public string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType, bool useCache)
		{
			string key = usersKey(guidSomethingType, guidSomething);
			string[] guids;
			if (useCache)
			{
				lock (_cacheLock)
				{
					if (_usersBySomethingCache.TryGetValue(key, out guids))
					{
						return guids;
					}
				}
			}
			CAuthorization[] authorizations = CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhat == guidSomething && a.GuidWhatType == guidSomethingType).ToArray();
			List<string> users = new List<string>();
			foreach (CAuthorization authorization in authorizations)
			{
				users.AddRange(getUsersOf(authorization.GuidWho, authorization.GuidWhoType));
			}
			guids = users.Distinct().ToArray();
			lock (_cacheLock)
			{
				_usersBySomethingCache[key] = guids;
			}
			return guids;
		}

		public string[] GetAuthorizedUsersGuidsBySomething(string guidDomain, string guidSomething, EGuidType guidSomethingType)
		{
			string[] guidsUsers = GetAuthorizedUsersGuidsBySomething(guidSomething, guidSomethingType);
			return CContext.Database.Queryable<CContact>().Where(c => guidsUsers.Contains(c.Guid) && c.DomainGuid == guidDomain).Select(c => c.Guid).ToArray();
		}

		public bool IsUserAuthorizedToApplication(string guidApp, string guidUser)
		{
			return GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.APPLICATION).Any(g => string.Equals(g, guidApp, StringComparison.OrdinalIgnoreCase));
		}

		public bool IsUserAuthorizedToRULApplication(string guidUser)
		{
			return IsUserAuthorizedToApplication(CTwsApplicationsGuids.RUL, guidUser);
		}

		public bool IsUserAuthorizedToClientApplications(string guidUser, bool allClickToCallApps)
		{
			// The click-to-call client applications are CAL, SMT and OMK; CAL alone otherwise.
			string[] applications = allClickToCallApps
				? new[] { CTwsApplicationsGuids.CAL, CTwsApplicationsGuids.SMT, CTwsApplicationsGuids.OMK }
				: new[] { CTwsApplicationsGuids.CAL };
			return applications.Any(a => IsUserAuthorizedToApplication(a, guidUser));
		}

		public bool IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson)
		{
			// A user sees the call log of the person the user is, and of the people whose call log
			// was granted to the user.
			if (CContext.Database.Queryable<CContact>().Any(c => c.Guid == guidUserRequester && c.PersonGuid == guidPerson))
			{
				return true;
			}
			return GetAuthorizedSomethingsGuidsByUser(guidUserRequester, EGuidType.CALLLOG).Contains(guidPerson);
		}

		public bool DropUnauthorizedPresences(string guidUser, CContact[] contacts)
		{
			bool dropped = false;
			if (contacts == null)
			{
				return false;
			}
			// Users whose presence may be monitored are the users granted to this user.
			string[] monitorable = GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.USER);
			foreach (CContact contact in contacts)
			{
				if (contact != null && contact.IsUser && contact.Guid != guidUser && !monitorable.Contains(contact.Guid) && contact.Presences != null && contact.Presences.Count > 0)
				{
					contact.Presences.Clear();
					dropped = true;
				}
			}
			return dropped;
		}

		public string GenerateLicencesReport()
		{
			CLicenceInfos[] licences = CContext.Controllers.Security.GetLicencesStatus();
			StringBuilder report = new StringBuilder();
			report.AppendLine("Application;Name;Available;Used;Free");
			foreach (CLicenceInfos licence in licences ?? new CLicenceInfos[0])
			{
				report.AppendLine(string.Join(";", licence.Application, licence.ApplicationName, licence.AvailableLicences, licence.UsedLicences, licence.FreeLicenced));
			}
			return report.ToString();
		}

		#endregion

		#region Helpers

		private static string usersKey(EGuidType type, string guidSomething)
		{
			return (int)type + "|" + guidSomething;
		}

		/// <summary>
		/// The user, the groups holding the user and the user's domain: everyone whose grants
		/// the user holds.
		/// </summary>
		private List<string> getHoldersOf(string guidUser)
		{
			List<string> guidsWho = new List<string> { guidUser };
			guidsWho.AddRange(CContext.Database.Queryable<CGroup>().Where(g => g.UsersGuids.Contains(guidUser)).Select(g => g.Guid).ToArray());
			string guidDomain = CContext.Database.Queryable<CContact>().Where(c => c.Guid == guidUser).Select(c => c.DomainGuid).FirstOrDefault();
			if (!string.IsNullOrEmpty(guidDomain))
			{
				guidsWho.Add(guidDomain);
			}
			return guidsWho;
		}

		/// <summary>
		/// Users behind a grantee: the user itself, a group's members, a domain's users.
		/// </summary>
		private IEnumerable<string> getUsersOf(string guidWho, EGuidType guidWhoType)
		{
			switch (guidWhoType)
			{
				case EGuidType.DOMAIN:
					return CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == guidWho && c.IsUser).Select(c => c.Guid).ToArray();
				case EGuidType.USER:
					return new[] { guidWho };
				default:
					CGroup group = CContext.Database.Queryable<CGroup>().FirstOrDefault(g => g.Guid == guidWho);
					if (group != null)
					{
						return group.UsersGuids ?? new List<string>();
					}
					return new[] { guidWho };
			}
		}

		private string getLabel(string guidWho, EGuidType guidWhoType)
		{
			switch (guidWhoType)
			{
				case EGuidType.USER:
					CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidWho);
					return contact != null ? (contact.Firstname + " " + contact.Lastname).Trim() : null;
				case EGuidType.DOMAIN:
					CDomain domain = CContext.Caches.Domain.Get(guidWho);
					return domain != null ? domain.Name : null;
				case EGuidType.APPLICATION:
					return CContext.Database.Queryable<CApplication>().Where(a => a.Guid == guidWho).Select(a => a.Name).FirstOrDefault();
				default:
					return CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidWho).Select(g => g.Name).FirstOrDefault();
			}
		}

		#endregion
	}
}
