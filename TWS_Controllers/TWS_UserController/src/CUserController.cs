using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using DorsaLix.Artifacts;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_UserController
{
	/// <summary>
	/// What a user reads and changes about himself: profile, passwords, culture, presence
	/// profiles (CProfile) and the rules they hold, phones, presences, collaboration accounts.
	/// Calls taking a token resolve the user through the tokens controller.
	/// </summary>
	public class CUserController : IUserController
	{
		private const string DEFAULT_PROFILE_NAME = "Default";

		public CUserController()
		{
		}

		#region Profile

		public CUserProfile GetProfile(string guidToken)
		{
			return GetProfile(guidToken, ESystemVersion.TWSv5);
		}

		public CUserProfile GetProfile(string guidToken, ESystemVersion TWSAppVersion)
		{
			CContact user = Get(guidToken);
			if (user == null)
			{
				return null;
			}
			if (user.UserInfos != null)
			{
				user.UserInfos.Password = String.Empty;
			}
			CUserProfile profile = new CUserProfile();
			profile.User = user;
			profile.PbxType = getPbxType(user);
			profile.AuthorizedApplications = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.APPLICATION);
			profile.CollaborationGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.COLLABORATION);
			string[] guidsPhoneQueues = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.PHONEQUEUE);
			profile.PhoneQueues = CContext.Database.Queryable<CPhoneQueue>().Where(q => guidsPhoneQueues.Contains(q.Guid)).ToArray();
			profile.Profiles = GetProfiles(user.Guid);
			profile.UserPresences = GetUserPresences(user.Guid);
			ICollection<CContactsList> contactsLists = CContext.Controllers.ContactsLists.Get(guidToken);
			profile.ContactsLists = contactsLists != null ? contactsLists.ToArray() : null;
			ICollection<CContact> people = CContext.Controllers.ContactsLists.GetPeople(guidToken);
			profile.People = people != null ? people.ToArray() : null;
			CMiniParameter[] parameters = CContext.Controllers.Parameters.GetParametersByUser(guidToken);
			profile.Parameters = parameters != null ? parameters.ToList() : null;
			return profile;
		}

		public CContact Get(string guidToken)
		{
			// Read afresh rather than taken from the tokens controller's cache, since callers
			// change the user they get (048 blanks its password).
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			return string.IsNullOrEmpty(guidUser) ? null : getUser(guidUser);
		}

		public CResult SetCulture(string guidToken, string newCulture)
		{
			return updateUser(CContext.Controllers.Tokens.GetUserGuidByToken(guidToken), user => user.UserInfos.Culture = newCulture);
		}

		public CResult SetVoiceMailPassword(string guidUser, string newVoiceMailPassword)
		{
			return updateUser(guidUser, user => user.UserInfos.VoiceMailPassword = newVoiceMailPassword);
		}

		public CResult SetDevicePassword(string guidUser, string deviceNumber, string newPassword)
		{
			return updateUser(guidUser, user =>
			{
				CDevice device = user.Devices.FirstOrDefault(d => d.Number == deviceNumber);
				if (device == null)
				{
					throw new CTwsException(EError.deviceNotFound.ToString());
				}
				// Device passwords are kept crypted, as the contacts controller saves them.
				device.Pass = CHelps.Crypt(newPassword, null);
			});
		}

		public CResult SetPassword(string guidUser, string newPassword)
		{
			return updateUser(guidUser, user => user.UserInfos.Password = CHelps.Crypt(newPassword, null));
		}

		public CResult GenerateNewPassword(string username)
		{
			CResult result = new CResult();
			try
			{
				CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.IsUser && c.UserInfos.Username == username);
				if (user == null)
				{
					throw new CTwsException(EError.contactNotFound.ToString());
				}
				CContactInfo email = user.Emails != null ? user.Emails.FirstOrDefault(e => !string.IsNullOrEmpty(e.Value)) : null;
				if (email == null)
				{
					throw new CTwsException(EError.sendEmailException.ToString());
				}
				// The new password only reaches its owner by mail, so it is kept only once sent.
				string password = Guid.NewGuid().ToString("N").Substring(0, 10);
				string name = (user.Firstname + " " + user.Lastname).Trim();
				EError sent = CContext.Controllers.Actions.SendEmail(user.Guid, email.Value, name, email.Value, name, "New password", "Your new password: " + password);
				if (sent != EError.ok)
				{
					throw new CTwsException(sent.ToString());
				}
				result = SetPassword(user.Guid, password);
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CCollaborationInfos[] GetCollaborationInfos(string guidToken)
		{
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			return CContext.Database.Queryable<CCollaborationInfos>().Where(c => c.UserGuid == guidUser).ToArray();
		}

		public CResult SetCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos)
		{
			return SaveCollaborationInfos(guidToken, collaborationInfos);
		}

		public CResult<CCollaborationInfos> SaveCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos)
		{
			CResult<CCollaborationInfos> result = new CResult<CCollaborationInfos>();
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			if (string.IsNullOrEmpty(guidUser))
			{
				result.ErrorMessage = EError.tokenNotFound.ToString();
				return result;
			}
			collaborationInfos.UserGuid = guidUser;
			return CContext.Database.Save(collaborationInfos);
		}

		public string GetMyApplicationPages(string guidToken)
		{
			// The client reads its application pages as its ApplicationPages parameter.
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			return CContext.Controllers.Parameters.GetValue("ApplicationPages", "", guidUser, null);
		}

		#endregion

		#region Profiles

		public CProfile[] GetProfiles(string guidUser)
		{
			return CContext.Database.Queryable<CProfile>().Where(p => p.UserGuid == guidUser).ToArray();
		}

		public CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile)
		{
			CResult<CProfile> result = new CResult<CProfile>();
			CProfile profile = getOwnProfile(guidUser, guidProfile);
			if (profile == null)
			{
				result.ErrorMessage = EError.GuidNotFound.ToString();
				return result;
			}
			CResult saved = updateUser(guidUser, user => user.UserInfos.ActiveProfileGuid = profile.Guid);
			result.ErrorMessage = saved.ErrorMessage;
			result.Result = profile;
			return result;
		}

		public CProfile GetActiveProfile(string guidUser)
		{
			CContact user = getUser(guidUser);
			if (user == null)
			{
				return null;
			}
			// Without an active profile (or when it was deleted), the default profile is active.
			string guidProfile = user.UserInfos != null ? user.UserInfos.ActiveProfileGuid : null;
			CProfile profile = string.IsNullOrEmpty(guidProfile) ? null : getOwnProfile(guidUser, guidProfile);
			return profile ?? GetDefaultProfile(guidUser);
		}

		public CProfile GetDefaultProfile(string guidUser)
		{
			return CContext.Database.Queryable<CProfile>().FirstOrDefault(p => p.UserGuid == guidUser && p.IsDefault);
		}

		public CProfile CreateDefaultProfile(string guidUser)
		{
			CProfile profile = GetDefaultProfile(guidUser);
			if (profile == null)
			{
				profile = new CProfile { UserGuid = guidUser, Name = DEFAULT_PROFILE_NAME, IsDefault = true, RulesGuids = new List<string>() };
				CContext.Database.Save(profile).ThrowIfError();
			}
			return profile;
		}

		public CResult<CProfile> SaveProfile(string guidUser, CProfile profile)
		{
			CResult<CProfile> result = new CResult<CProfile>();
			if (!string.IsNullOrEmpty(profile.Guid))
			{
				// A stored profile of another user is not overwritten.
				CProfile stored = CContext.Database.Queryable<CProfile>().FirstOrDefault(p => p.Guid == profile.Guid);
				if (stored != null && stored.UserGuid != guidUser)
				{
					result.ErrorMessage = EError.GuidNotFound.ToString();
					return result;
				}
			}
			profile.UserGuid = guidUser;
			if (profile.RulesGuids == null)
			{
				profile.RulesGuids = new List<string>();
			}
			return CContext.Database.Save(profile);
		}

		public CResult DeleteProfile(string guidUser, string guidProfile)
		{
			CResult result = new CResult();
			CProfile profile = getOwnProfile(guidUser, guidProfile);
			if (profile == null)
			{
				result.ErrorMessage = EError.GuidNotFound.ToString();
			}
			else if (profile.IsDefault)
			{
				// The default profile stands in for a missing active profile: it stays.
				result.ErrorMessage = EError.unauthorizedAction.ToString();
			}
			else
			{
				result = CContext.Database.Delete<CProfile>(guidProfile);
			}
			return result;
		}

		public string GetActualOutNumber(string guidUser)
		{
			// The active profile's outgoing number, else the number of the user's first device.
			CProfile profile = GetActiveProfile(guidUser);
			if (profile != null && !string.IsNullOrEmpty(profile.OutNumber))
			{
				return profile.OutNumber;
			}
			CContact user = getUser(guidUser);
			CDevice device = user != null && user.Devices != null ? user.Devices.FirstOrDefault() : null;
			return device != null ? device.Number : null;
		}

		#endregion

		#region Rules

		public EError AddRuleToProfile(string guidUser, string guidProfile, string guidRule)
		{
			return changeProfileRules(guidUser, guidProfile, rules =>
			{
				if (!rules.Contains(guidRule))
				{
					rules.Add(guidRule);
				}
			});
		}

		public EError RemoveRuleFromProfile(string guidUser, string guidProfile, string guidRule)
		{
			return changeProfileRules(guidUser, guidProfile, rules => rules.Remove(guidRule));
		}

		public EError RemoveRuleFromAllProfile(string guidUser, string guidRule)
		{
			return RemoveRulesFromAllProfile(guidUser, new[] { guidRule });
		}

		public EError RemoveRulesFromAllProfile(string guidUser, string[] guidRules)
		{
			try
			{
				foreach (CProfile profile in GetProfiles(guidUser))
				{
					if (profile.RulesGuids != null && profile.RulesGuids.RemoveAll(g => guidRules.Contains(g)) > 0)
					{
						CContext.Database.Save(profile).ThrowIfError();
					}
				}
				return EError.ok;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return EError.serverException;
			}
		}

		#endregion

		#region Revue

		/// <summary>
		/// The users, the other contacts (CONTACT), the groups or else the phone queues of the
		/// user's domain whose name holds the search text.
		/// </summary>
		public List<CMiniData> SearchForRulesFilter(string guidToken, EGuidType guidType, string search)
		{
			CContact user = Get(guidToken);
			if (user == null)
			{
				return null;
			}
			IEnumerable<CMiniData> found;
			switch (guidType)
			{
				case EGuidType.USER:
				case EGuidType.CONTACT:
					bool isUser = guidType == EGuidType.USER;
					found = CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == user.DomainGuid && c.IsUser == isUser).ToList()
						.Where(c => !c.IsGroup).Select(c => new CMiniData { Guid = c.Guid, Label = (c.Firstname + " " + c.Lastname).Trim(), Type = guidType });
					break;
				case EGuidType.GROUP:
					found = CContext.Database.Queryable<CGroup>().Where(g => g.DomainGuid == user.DomainGuid).ToList()
						.Select(g => new CMiniData { Guid = g.Guid, Label = g.Name, Type = guidType });
					break;
				default:
					found = CContext.Database.Queryable<CPhoneQueue>().Where(q => q.DomainGuid == user.DomainGuid).ToList()
						.Select(q => new CMiniData { Guid = q.Guid, Label = q.Name, Type = EGuidType.PHONEQUEUE });
					break;
			}
			return found.Where(d => d.Label != null && d.Label.IndexOf(search ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
		}

		public string GetAlerterContent(string guidToken)
		{
			// The alerter template of the user, read like the other Alerter* parameters the
			// client uses.
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			return CContext.Controllers.Parameters.GetValue("AlerterTemplate", "", guidUser, null);
		}

		/// <summary>
		/// The token the server's own calls to the toolkit are made with.
		/// </summary>
		public string GetAdminTLKUserToken()
		{
			return CContext.Controllers.Tokens.MAGIC_TOKEN;
		}

		#endregion

		#region Phones

		public List<CUserPhone> GetUserPhones(string guidToken)
		{
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			return CContext.Database.Queryable<CUserPhone>().Where(p => p.UserGuid == guidUser).ToList();
		}

		public CResult<CUserPhone> SaveUserPhone(string guidToken, CUserPhone userPhone)
		{
			CResult<CUserPhone> result = new CResult<CUserPhone>();
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			if (string.IsNullOrEmpty(guidUser))
			{
				result.ErrorMessage = EError.tokenNotFound.ToString();
				return result;
			}
			userPhone.UserGuid = guidUser;
			return CContext.Database.Save(userPhone);
		}

		public CResult DeleteUserPhone(string guidToken, string guidUserPhone)
		{
			CResult result = new CResult();
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			// Only a phone of the token's user is deleted.
			if (!CContext.Database.Queryable<CUserPhone>().Any(p => p.Guid == guidUserPhone && p.UserGuid == guidUser))
			{
				result.ErrorMessage = EError.GuidNotFound.ToString();
				return result;
			}
			return CContext.Database.Delete<CUserPhone>(guidUserPhone);
		}

		#endregion

		#region Presence

		public CUserPresence[] GetUserPresences(string guidUser)
		{
			return CContext.Database.Queryable<CUserPresence>().Where(p => p.UserGuid == guidUser).ToArray();
		}

		public CResult<CUserPresence> SaveUserPresence(CUserPresence userPresence)
		{
			return CContext.Database.Save(userPresence);
		}

		public CResult DeleteUserPresences(string[] guidsUserPresences)
		{
			return CContext.Database.Delete<CUserPresence>(guidsUserPresences, 10000);
		}

		#endregion

		#region File

		public CResult<string> GetFile(string guid)
		{
			CResult<string> result = new CResult<string>();
			CFile file = CContext.Database.GetFile(guid);
			if (file == null || file.Stream == null)
			{
				result.ErrorMessage = EError.fileNotFound.ToString();
				return result;
			}
			// The content goes back as Base64 text.
			using (MemoryStream content = new MemoryStream())
			{
				file.Stream.CopyTo(content);
				result.Result = Convert.ToBase64String(content.ToArray());
			}
			result.InfoMessage = file.Name;
			return result;
		}

		public CResult<CDevicePbxLink> GetDevicePbxLink(string guidToken)
		{
			CResult<CDevicePbxLink> result = new CResult<CDevicePbxLink>();
			CContact user = Get(guidToken);
			CDevice device = user != null && user.Devices != null ? user.Devices.FirstOrDefault() : null;
			if (device == null)
			{
				result.ErrorMessage = EError.deviceNotFound.ToString();
				return result;
			}
			CPbxLink pbxLink = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == device.PbxLinkGuid);
			result.Result = new CDevicePbxLink
			{
				Number = device.Number,
				Password = string.IsNullOrEmpty(device.Pass) ? device.Pass : CHelps.Uncrypt(device.Pass),
				PbxGuid = device.PbxLinkGuid,
				PbxDomainGuid = device.PbxDomain,
				PbxIp = pbxLink != null ? pbxLink.Ip : null,
				PbxPort = pbxLink != null ? pbxLink.Port : 0
			};
			return result;
		}

		#endregion

		#region Helpers

		private CContact getUser(string guidUser)
		{
			return CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidUser);
		}

		private CProfile getOwnProfile(string guidUser, string guidProfile)
		{
			return CContext.Database.Queryable<CProfile>().FirstOrDefault(p => p.Guid == guidProfile && p.UserGuid == guidUser);
		}

		private EPbxType getPbxType(CContact user)
		{
			string guidPbxLink = user.Devices != null ? user.Devices.Select(d => d.PbxLinkGuid).FirstOrDefault(g => !string.IsNullOrEmpty(g)) : null;
			CPbxLink pbxLink = guidPbxLink == null ? null : CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == guidPbxLink);
			return pbxLink != null ? pbxLink.PbxType : default(EPbxType);
		}

		/// <summary>
		/// Loads the user, applies the change and saves him.
		/// </summary>
		private CResult updateUser(string guidUser, Action<CContact> change)
		{
			CResult result = new CResult();
			try
			{
				CContact user = string.IsNullOrEmpty(guidUser) ? null : getUser(guidUser);
				if (user == null)
				{
					throw new CTwsException(EError.contactNotFound.ToString());
				}
				if (user.UserInfos == null)
				{
					user.UserInfos = new CUserInfos();
				}
				change(user);
				result = CContext.Database.Save(user);
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		/// <summary>
		/// Changes the rules of a profile of the user; an empty profile guid means the active
		/// profile.
		/// </summary>
		private EError changeProfileRules(string guidUser, string guidProfile, Action<List<string>> change)
		{
			try
			{
				CProfile profile = string.IsNullOrEmpty(guidProfile) ? GetActiveProfile(guidUser) : getOwnProfile(guidUser, guidProfile);
				if (profile == null)
				{
					return EError.GuidNotFound;
				}
				if (profile.RulesGuids == null)
				{
					profile.RulesGuids = new List<string>();
				}
				change(profile.RulesGuids);
				CContext.Database.Save(profile).ThrowIfError();
				return EError.ok;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return EError.serverException;
			}
		}

		#endregion
	}
}
