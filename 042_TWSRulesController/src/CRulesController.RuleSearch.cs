using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Localizing;
using TWS_Logger;

namespace TWS_RulesController
{
	public partial class CRulesController : IRulesController
	{
		public CResult<CRule> FindTheRuleForService(string guidUser, string caller, string caller2, bool isDeviceBusy = false, EForwardType[] forwardTypesFilter = null, string[] rulesToExclude = null)
		{
			CResult<CRule> cResult = new CResult<CRule>();
			CRules cRules = null;
			IEnumerable<CRule> enumerable = null;
			bool flag = true;
			bool flag2 = true;
			List<string> list = null;
			List<EForwardType> list2 = null;
			// The named mutex is per user, built from the same cache ID as the rules cache, so
			// lookups for one user run one at a time across processes. It is released in the
			// finally block even when the search throws.
			using (Mutex cMutex = CMutex.CreateOpenMutex("LOCKRC" + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
			{
				cMutex.WaitOne();
				try
				{
					cRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, true);
					CLogger.Debug("FindTheRuleForService() - GetRules", new object[0]);
					ERuleActivationState eRuleActivationState = ERuleActivationState.ActifPresence;
					if (cRules != null)
					{
						// An active profile with no rule GUIDs means every rule is eligible.
						// Otherwise only rules listed in the profile can match.
						flag = (cRules.ProfileActive?.RulesGuids == null || cRules.ProfileActive.RulesGuids.Count == 0);
						flag2 = (forwardTypesFilter == null);
						// Filtering by type stays off only when the caller passes no filter array.
						// An empty array, by contrast, filters out every rule.
						if (!flag2)
						{
							list2 = new List<EForwardType>(forwardTypesFilter);
							// Each umbrella type also admits its audio and video variants. For
							// example, a filter of {Messaging} becomes {Messaging, VmVideo,
							// VmAudio}. The Contains checks keep the list free of duplicates.
							if (list2.Contains(EForwardType.FaxToMail))
							{
								if (!list2.Contains(EForwardType.FaxVideo))
								{
									list2.Add(EForwardType.FaxVideo);
								}
								if (!list2.Contains(EForwardType.FaxAudio))
								{
									list2.Add(EForwardType.FaxAudio);
								}
							}
							if (list2.Contains(EForwardType.Messaging))
							{
								if (!list2.Contains(EForwardType.VmVideo))
								{
									list2.Add(EForwardType.VmVideo);
								}
								if (!list2.Contains(EForwardType.VmAudio))
								{
									list2.Add(EForwardType.VmAudio);
								}
							}
							if (list2.Contains(EForwardType.FaxPull))
							{
								if (!list2.Contains(EForwardType.FaxPullVideo))
								{
									list2.Add(EForwardType.FaxPullVideo);
								}
								if (!list2.Contains(EForwardType.FaxPullAudio))
								{
									list2.Add(EForwardType.FaxPullAudio);
								}
							}
						}
						CLogger.Debug("FindTheRuleForService() - variables voicemail", new object[0]);
						enumerable = from x in cRules
							where x.UserGuid == guidUser && x.IsEnabled && (x.ActivationState == ERuleActivationState.Active || x.ActivationState == eRuleActivationState) && (flag || cRules.ProfileActive.RulesGuids.Contains(x.Guid)) && (flag2 || list2.Contains(x.ForwardType))
							select x;
					}
					CLogger.Debug("FindTheRuleForService() - Query", new object[0]);
					if (enumerable != null && enumerable.ToList().Count() > 0)
					{
						bool flag5 = false;
						bool? flag4 = null;
						if (list == null)
						{
							list = new List<string>();
						}
						if (rulesToExclude != null && rulesToExclude.Length != 0)
						{
							list.AddRange(rulesToExclude);
						}
						// Retry loop. A fax-type match is final. A voicemail-type match is final
						// only when the device is busy. Otherwise its GUID is excluded and the
						// search runs again on the remaining rules. Any other type leaves flag4
						// null, which ends the loop. Example: voicemail rule A ranks above forward
						// rule B and the device is idle. The first pass picks A and excludes it,
						// and the second pass returns B.
						do
						{
							flag4 = null;
							if (list.Count > 0)
							{
								// ToList snapshots the filtered rules, so GUIDs added to the list
								// later only take effect on the next pass.
								enumerable = enumerable.Where((CRule x) => !list.Contains(x.Guid)).ToList();
							}
							CLogger.Debug("FindTheRuleForService() - Comparaison", new object[0]);
							cRules = new CRules(guidUser, enumerable.ToList());
							// Sorting with RuleComparer sets which rule FindTheRule tries first,
							// so the order matters.
							cRules.Sort(RuleComparer);
							ENumMapNumberType eNumMapNumberType = ENumMapNumberType.Ex_Dialable;
							// Callers that the dialing plan reports as external are matched as
							// Ex_NonDialable. All other callers are matched as Ex_Dialable.
							eNumMapNumberType = (CContext.Controllers.DialingPlan.IsNumberExternal(cRules.DomainGuid, caller) ? ENumMapNumberType.Ex_NonDialable : ENumMapNumberType.Ex_Dialable);
							CLogger.Debug("FindTheRuleForService() - Find The Rule", new object[0]);
							cResult.Result = cRules.FindTheRule(guidUser, DateTime.Now, caller, caller2, eNumMapNumberType);
							// If no rule matches, the result stays null and the loop stops. This
							// also happens after every voicemail rule has been excluded.
							if (cResult.Result == null)
							{
								break;
							}
							CRule result2 = cResult.Result;
							CLogger.Debug(result2.ForwardType.ToString(), new object[0]);
							switch (result2.ForwardType)
							{
							case EForwardType.FaxToMail:
							case EForwardType.FaxAudio:
							case EForwardType.FaxVideo:
							case EForwardType.FaxPull:
							case EForwardType.FaxPullAudio:
							case EForwardType.FaxPullVideo:
								flag5 = true;
								break;
							case EForwardType.Messaging:
							case EForwardType.VmAudio:
							case EForwardType.VmVideo:
								flag4 = flag5 = isDeviceBusy;
								if (!flag4.Value)
								{
									list.Add(result2.Guid);
								}
								break;
							}
						}
						while (!flag5 && flag4.HasValue && !flag4.Value);
						CLogger.Debug("FindTheRuleForService() - Fin de ForwardType", new object[0]);
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
					// Errors come back through ErrorMessage instead of being thrown, and Result
					// may still hold the last rule found.
					cResult.ErrorMessage = ex.Message;
				}
				finally
				{
					CLogger.Info("Release " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser), new object[0]);
					cMutex.ReleaseMutex();
				}
			}
			CLogger.Info("Result of Rule : ", new object[0]);
			return cResult;
		}

		/// <summary>
		/// Same selection as FindTheRuleForService, except the caller supplies the call date and
		/// number map type, and the forward type is not filtered.
		/// </summary>
		public CResult<CRule> FindTheRuleForMALScript(string guidUser, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null, bool isDeviceBusy = false)
		{
			CResult<CRule> cResult = new CResult<CRule>();
			CRules cRules = null;
			IEnumerable<CRule> enumerable = null;
			List<string> list = null;
			bool flag = true;
			using (Mutex cMutex = CMutex.CreateOpenMutex("LOCKRC" + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
			{
				cMutex.WaitOne();
				try
				{
					cRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
					// When the rules are to be played in the softphone and the user has no
					// authorized GUIDs, every loaded rule is turned into a no-answer forward to
					// CAS with the number "IM", before any filtering happens.
					if (cRules.RuleShouldBePlayedInSoftphone && !HasAuthorizedGuids(cRules.UserGuid))
					{
						cRules.ForEach(delegate(CRule rule)
						{
							rule.ForwardType = EForwardType.CallerNoAns;
							rule.ApplicationShortName = CTwsApplicationsShortNames.CAS;
							rule.ForwardAppGuid = CTwsApplicationsGuids.CAS;
							rule.ForwardNumber = "IM";
						});
					}
					ERuleActivationState eRuleActivationState = ERuleActivationState.ActifPresence;
					if (cRules != null)
					{
						flag = (cRules.ProfileActive?.RulesGuids == null || cRules.ProfileActive.RulesGuids.Count == 0);
						enumerable = from x in cRules
							where x.UserGuid == guidUser && x.IsEnabled && (x.ActivationState == ERuleActivationState.Active || x.ActivationState == eRuleActivationState) && (flag || cRules.ProfileActive.RulesGuids.Contains(x.Guid))
							select x;
					}
					if (enumerable != null && enumerable.ToList().Count() > 0)
					{
						bool flag3 = false;
						bool? flag2 = null;
						do
						{
							flag2 = null;
							// The exclusion list is built from rulesToExclude only once. Later
							// passes reuse the same list, which includes the voicemail rules
							// excluded so far.
							if (rulesToExclude != null && rulesToExclude.Length != 0)
							{
								if (list == null)
								{
									list = new List<string>(rulesToExclude);
								}
							}
							if (list != null)
							{
								enumerable = enumerable.Where((CRule x) => !list.Contains(x.Guid)).ToList();
							}
							cRules = new CRules(guidUser, enumerable.ToList());
							cRules.Sort(RuleComparer);
							cResult.Result = cRules.FindTheRule(guidUser, callDate, caller, caller2, numMap);
							if (cResult.Result != null)
							{
								CRule result = cResult.Result;
								switch (result.ForwardType)
								{
								case EForwardType.FaxToMail:
								case EForwardType.FaxAudio:
								case EForwardType.FaxVideo:
								case EForwardType.FaxPull:
								case EForwardType.FaxPullAudio:
								case EForwardType.FaxPullVideo:
									flag3 = true;
									break;
								case EForwardType.Messaging:
								case EForwardType.VmAudio:
								case EForwardType.VmVideo:
									flag2 = flag3 = isDeviceBusy;
									if (!flag2.Value)
									{
										if (list == null)
										{
											// If no exclusions were passed in, the list is first
											// created here. It is seeded with rulesToExclude so
											// those rules stay excluded on the next pass.
											list = ((rulesToExclude == null || rulesToExclude.Length == 0) ? new List<string>() : new List<string>(rulesToExclude));
										}
										list.Add(result.Guid);
									}
									break;
								}
							}
						}
						while (!flag3 && flag2.HasValue && !flag2.Value);
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
					cResult.ErrorMessage = ex.Message;
				}
				finally
				{
					CLogger.Info("Release " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser), new object[0]);
					cMutex.ReleaseMutex();
				}
			}
			return cResult;
		}

		/// <summary>
		/// Builds an HTML-like description from localized strings joined by "&lt;P&gt;". The parts
		/// are a media family prefix, a variant (umbrella, video or audio) and a common suffix.
		/// Forward types outside these families get only "&lt;P&gt;" plus the suffix.
		/// </summary>
		private string BuildForwardDescription(string guid, EForwardType eForward)
		{
			string text = string.Empty;
			switch (eForward)
			{
			case EForwardType.Messaging:
			case EForwardType.VmAudio:
			case EForwardType.VmVideo:
				text = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AS, CTwsClientConstants.CPS_RULE_AT, "") + "<P>";
				break;
			case EForwardType.FaxToMail:
			case EForwardType.FaxAudio:
			case EForwardType.FaxVideo:
				text = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AU, CTwsClientConstants.CPS_RULE_AV, "") + "<P>";
				break;
			case EForwardType.FaxPull:
			case EForwardType.FaxPullAudio:
			case EForwardType.FaxPullVideo:
				text = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AW, CTwsClientConstants.CPS_RULE_AX, "") + "<P>";
				break;
			}
			switch (eForward)
			{
			case EForwardType.FaxToMail:
			case EForwardType.Messaging:
			case EForwardType.FaxPull:
				text += LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AY, CTwsClientConstants.CPS_RULE_AZ, "");
				break;
			case EForwardType.FaxVideo:
			case EForwardType.VmVideo:
			case EForwardType.FaxPullVideo:
				text += LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BA, CTwsClientConstants.CPS_RULE_BB, "");
				break;
			case EForwardType.FaxAudio:
			case EForwardType.VmAudio:
			case EForwardType.FaxPullAudio:
				text += LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BC, CTwsClientConstants.CPS_RULE_BD, "");
				break;
			}
			text = text + "<P>" + LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BE, CTwsClientConstants.CPS_RULE_BF, "");
			// QueueInvite replaces the whole description with its own single string.
			if (eForward == EForwardType.QueueInvite)
			{
				text = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BG, CTwsClientConstants.CPS_RULE_BH, "");
			}
			return text;
		}

		private CRule CreateForwardRule(string user, string domainGuid, string phoneNumber, EForwardType forwardType, string userline = "")
		{
			CContact cContact = null;
			CRule cRule = new CRule();
			CLogger.Info("GenerateVMRule(): {0} | {1} | {2} | {3}", new object[4] { user, domainGuid, phoneNumber, forwardType });
			// When the contact exists, its domain overrides the domainGuid argument.
			cContact = CContext.Database.Queryable<CContact>().FirstOrDefault((CContact x) => x.Guid == user);
			if (cContact != null)
			{
				_ = cContact.UserInfos.Culture;
				domainGuid = cContact.DomainGuid;
			}
			cRule.ActivationState = ERuleActivationState.ActifPresence;
			cRule.ApplicationShortName = "CAL";
			cRule.DomainGuid = domainGuid;
			// A number equal to the user's current out number is stored under the mobility-forward
			// global name and not as the literal number. The same applies to the voicemail direct
			// access number, which also gets the user's online greeting media when there is one.
			if (phoneNumber == CContext.Controllers.User.GetActualOutNumber(user))
			{
				cRule.ForwardNumber = ETWSGlobalName.ETWSGlobalName_MobilityForward.ToString();
			}
			else if (phoneNumber == CContext.Controllers.DialingPlan.ResolveVmNumber(domainGuid, user, ETWSGlobalName.ETWSGlobalName_VoiceMailDirectAccessNumber.ToString()))
			{
				cRule.ForwardNumber = ETWSGlobalName.ETWSGlobalName_VoiceMailDirectAccessNumber.ToString();
				CResult<CMediaFile> userOnlineMedia = CContext.Controllers.MediaFiles.GetUserOnlineMedia(user);
				if (userOnlineMedia != null && userOnlineMedia.Result != null)
				{
					cRule.ForwardMediaFileGuid = userOnlineMedia.Result.Guid;
				}
			}
			else
			{
				cRule.ForwardNumber = phoneNumber;
			}
			cRule.ForwardTypeOrigin = CRuleForwardAction.GetForwardTypeOrigin(forwardType);
			cRule.ForwardTypeShort = CRuleForwardAction.GetForwardTypeShort(forwardType);
			// The rule name is the phone number as given, even when ForwardNumber was replaced by
			// a global name.
			cRule.Name = phoneNumber;
			cRule.UserGuid = user;
			cRule.UserLineNumber = userline;
			return cRule;
		}

		public CResult CreateDefaultVoiceMailRule(string guidUser, string domainGuid, string profileGuid = "")
		{
			CResult cResult = new CResult();
			CLogger.Info("CreateDefaultVoiceMailRule called with parameters => Guid User: {0}, Domain Guid: {1}", guidUser, domainGuid);
			CRule cRule = null;
			string text = string.Empty;
			CContact cContact = null;
			try
			{
				CRules rules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
				// Any existing rule with the short name CAL counts as already present. In that
				// case no rule is created and EError_RuleAlreadyExists is returned.
				if (rules != null && rules.Count > 0)
				{
					cRule = rules.FirstOrDefault((CRule x) => x.ApplicationShortName == "CAL");
				}
				if (cRule != null)
				{
					cResult.ErrorMessage = EError.EError_RuleAlreadyExists.ToString();
				}
				else
				{
					cContact = CContext.Database.Queryable<CContact>().FirstOrDefault((CContact x) => x.Guid == guidUser);
					if (cContact != null)
					{
						// Without a contact the culture stays empty for the name lookup.
						text = cContact.UserInfos.Culture;
					}
					cRule = new CRule();
					cRule.ActivationState = ERuleActivationState.ActifPresence;
					cRule.ApplicationShortName = "CAL";
					cRule.DomainGuid = domainGuid;
					cRule.ForwardNumber = ETWSGlobalName.ETWSGlobalName_VoiceMailDirectAccessNumber.ToString();
					cRule.ForwardTypeOrigin = EForwardTypeOrigin.Caller;
					cRule.ForwardTypeShort = EForwardTypeShort.Busy;
					cRule.Name = LangHelper.GetString(text, CTwsClientConstants.CPS_RULE_BI, CTwsClientConstants.CPS_RULE_BJ, "") + " - ";
					CResult<CMediaFile> userOnlineMedia = CContext.Controllers.MediaFiles.GetUserOnlineMedia(guidUser);
					if (userOnlineMedia != null && userOnlineMedia.Result != null)
					{
						cRule.ForwardMediaFileGuid = userOnlineMedia.Result.Guid;
					}
					cRule.UserGuid = guidUser;
					// The rule is saved under profileGuid, which is empty by default.
					SaveRule(CTwsApplicationsGuids.CAL, profileGuid, cRule);
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				cResult.ErrorMessage = ex.Message;
			}
			return cResult;
		}

		public CRule[] GetEnabledUserRuleBasedOnFwdInfo(string guidUser, string appGuid, string fwdNber, int fwdType)
		{
			CRule[] array = null;
			CRules cRules = null;
			IEnumerable<CRule> enumerable = null;
			CRuleInstant iCurrentInstant = null;
			CPresenceInfo[] array2 = null;
			CLogger.Info("GetEnabledUserDivertRule() called with parameters => Guid User: {0}, FwdNber: {1}, FwdType: {2}", guidUser, fwdNber, fwdType);
			try
			{
				// A blank forward number returns null without loading any rules.
				if (!string.IsNullOrWhiteSpace(fwdNber))
				{
					_ = string.Empty;
					cRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
					CResult<CPresenceInfo[]> contactActualPresence = CContext.Controllers.Contacts.GetContactActualPresence(guidUser);
					if (contactActualPresence != null && contactActualPresence.Ok)
					{
						array2 = contactActualPresence.Result;
					}
					else if (contactActualPresence != null)
					{
						CLogger.Info("GetContactActualPresence() | User {0} has no presences | {1}", guidUser, contactActualPresence.ErrorMessage);
					}
					if (array2 != null && array2.Count() > 0)
					{
						// The first Phone presence is used. If there is none, index 0 falls back
						// to the first presence of any type.
						int num = 0;
						for (int i = 0; i < array2.Length; i++)
						{
							if (array2[i].Type == EPresenceType.Phone)
							{
								num = i;
								break;
							}
						}
						iCurrentInstant = new CRuleInstant(array2[num].Type, array2[num].StatusBusy, array2[num].UserPresenceGuid);
					}
					if (cRules != null)
					{
						// The Caller bit is masked out of ForwardType before comparing it with
						// fwdType. Activation accepts Enabled or either the ActifActionTarget or
						// ActifPresence flag. Results are ordered by PresenceState, highest first.
						enumerable = from x in cRules
							where x.UserGuid == guidUser && x.IsEnabled && (x.ActivationState == ERuleActivationState.Enabled || (ushort)(x.ActivationState & ERuleActivationState.ActifActionTarget) == (ushort)ERuleActivationState.ActifActionTarget || (ushort)(x.ActivationState & ERuleActivationState.ActifPresence) == (ushort)ERuleActivationState.ActifPresence) && (ushort)(x.ForwardType & ~EForwardType.Caller) == fwdType && ((x.CallFilterType == ECallFilterType.All) || (x.CallFilterType == ECallFilterType.All && x.CallFilterExceptNberType == EPhoneNumberType.External && DalFunc.IsInternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.Internal && x.CallFilterExceptNberType != EPhoneNumberType.Internal && DalFunc.IsInternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.External && x.CallFilterExceptNberType != EPhoneNumberType.External && DalFunc.IsExternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.List && ((x.CallFilterExceptType == ECallFilterExceptType.No && x.NberListFilters.Contains(fwdNber)) || (x.CallFilterExceptType == ECallFilterExceptType.Yes && !x.NberListFilters.Contains(fwdNber)))))
							orderby x.PresenceState descending
							select x;
					}
					// Null, not an empty array, is returned when nothing matches or when an
					// exception is logged.
					if (enumerable != null && enumerable.ToList().Count() > 0)
					{
						array = enumerable.ToList().ToArray();
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				array = null;
			}
			return array;
		}
	}
}
