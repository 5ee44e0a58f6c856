/*
 * Picks the forwarding rule that applies to a call, and builds or looks up forwarding rules for a
 * user. Both search methods hold a named mutex derived from the user's rule cache ID and read the
 * cached rules. They filter the rules by owner, enablement, activation state and the active
 * profile's rule list, then sort the survivors and ask the rule set for a match. When the match is
 * a voicemail rule and the device is idle, they exclude it and search again. The rule builders and
 * the forward-info lookup read the same cache without taking that mutex, and most errors come back
 * in ErrorMessage instead of being thrown.
 */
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
		/// <summary>
		/// Result stays null when no candidate survives filtering or FindTheRule matches nothing.
		/// The call time is the current clock, and the number map type is derived from the caller
		/// rather than passed in.
		/// </summary>
		public CResult<CRule> FindTheRuleForService(string guidUser, string caller, string caller2, bool isDeviceBusy = false, EForwardType[] forwardTypesFilter = null, string[] rulesToExclude = null)
		{
			CResult<CRule> cResult = new CResult<CRule>();
			CRules cRules = null;
			IEnumerable<CRule> candidates = null;
			bool allRulesEligible = true;
			bool noTypeFilter = true;
			List<string> excludedGuids = null;
			List<EForwardType> forwardTypes = null;
			// Both search methods build the same mutex name for a given user, so while each holds
			// it they cannot run at the same time for that user.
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
						// A missing active profile, or one that lists no rule GUIDs, lets every
						// rule pass the profile test. Otherwise only rules whose GUID the profile
						// lists are kept.
						allRulesEligible = (cRules.ProfileActive?.RulesGuids == null || cRules.ProfileActive.RulesGuids.Count == 0);
						noTypeFilter = (forwardTypesFilter == null);
						if (!noTypeFilter)
						{
							// The filter is copied into a new list, so the caller's array is never
							// modified. Each base type then pulls in its audio and video variants.
							// For example, [FaxToMail] becomes [FaxToMail, FaxVideo, FaxAudio],
							// and the Contains checks stop a variant that is already present from
							// being added twice.
							forwardTypes = new List<EForwardType>(forwardTypesFilter);
							if (forwardTypes.Contains(EForwardType.FaxToMail))
							{
								if (!forwardTypes.Contains(EForwardType.FaxVideo))
								{
									forwardTypes.Add(EForwardType.FaxVideo);
								}
								if (!forwardTypes.Contains(EForwardType.FaxAudio))
								{
									forwardTypes.Add(EForwardType.FaxAudio);
								}
							}
							if (forwardTypes.Contains(EForwardType.Messaging))
							{
								if (!forwardTypes.Contains(EForwardType.VmVideo))
								{
									forwardTypes.Add(EForwardType.VmVideo);
								}
								if (!forwardTypes.Contains(EForwardType.VmAudio))
								{
									forwardTypes.Add(EForwardType.VmAudio);
								}
							}
							if (forwardTypes.Contains(EForwardType.FaxPull))
							{
								if (!forwardTypes.Contains(EForwardType.FaxPullVideo))
								{
									forwardTypes.Add(EForwardType.FaxPullVideo);
								}
								if (!forwardTypes.Contains(EForwardType.FaxPullAudio))
								{
									forwardTypes.Add(EForwardType.FaxPullAudio);
								}
							}
						}
						CLogger.Debug("FindTheRuleForService() - variables voicemail", new object[0]);
						// The query is deferred, so it runs only when ToList is called below,
						// which still happens inside the lock. A rule qualifies only if its
						// activation state is exactly Active or ActifPresence.
						candidates = from x in cRules
							where x.UserGuid == guidUser && x.IsEnabled && (x.ActivationState == ERuleActivationState.Active || x.ActivationState == eRuleActivationState) && (allRulesEligible || cRules.ProfileActive.RulesGuids.Contains(x.Guid)) && (noTypeFilter || forwardTypes.Contains(x.ForwardType))
							select x;
					}
					CLogger.Debug("FindTheRuleForService() - Query", new object[0]);
					if (candidates != null && candidates.ToList().Count() > 0)
					{
						bool ruleIsFinal = false;
						bool? voicemailAccepted = null;
						// excludedGuids is always null at this point, so each call starts with a
						// fresh list seeded only from the caller's exclusions.
						if (excludedGuids == null)
						{
							excludedGuids = new List<string>();
						}
						if (rulesToExclude != null && rulesToExclude.Length != 0)
						{
							excludedGuids.AddRange(rulesToExclude);
						}
						// Retry loop. A fax-type match is final. A voicemail-type match is final
						// only when the device is busy. Otherwise its GUID is excluded and the
						// search runs again on the remaining rules. Any other type leaves voicemailAccepted
						// null, which ends the loop. Example: voicemail rule A ranks above forward
						// rule B and the device is idle. The first pass picks A and excludes it,
						// and the second pass returns B.
						do
						{
							voicemailAccepted = null;
							if (excludedGuids.Count > 0)
							{
								// The filter is re-applied and materialized on each pass, so a
								// GUID added at the end of one pass removes that rule from the
								// next pass.
								candidates = candidates.Where((CRule x) => !excludedGuids.Contains(x.Guid)).ToList();
							}
							CLogger.Debug("FindTheRuleForService() - Comparaison", new object[0]);
							// The surviving rules are wrapped in a new CRules and sorted with
							// RuleComparer before FindTheRule sees them, so that comparer sets
							// which rule wins.
							cRules = new CRules(guidUser, candidates.ToList());
							cRules.Sort(RuleComparer);
							ENumMapNumberType eNumMapNumberType = ENumMapNumberType.Ex_Dialable;
							// The dialing plan is checked against the rule set's domain: an
							// external caller maps to Ex_NonDialable and any other caller to
							// Ex_Dialable, which overwrites the initial value.
							eNumMapNumberType = (CContext.Controllers.DialingPlan.IsNumberExternal(cRules.DomainGuid, caller) ? ENumMapNumberType.Ex_NonDialable : ENumMapNumberType.Ex_Dialable);
							CLogger.Debug("FindTheRuleForService() - Find The Rule", new object[0]);
							cResult.Result = cRules.FindTheRule(guidUser, DateTime.Now, caller, caller2, eNumMapNumberType);
							// Breaking here on no match leaves Result null, even when an earlier
							// pass had found a voicemail rule and excluded it.
							if (cResult.Result == null)
							{
								break;
							}
							CRule foundRule = cResult.Result;
							CLogger.Debug(foundRule.ForwardType.ToString(), new object[0]);
							// Forward types not listed below leave voicemailAccepted null, so the
							// loop ends and that rule is returned.
							switch (foundRule.ForwardType)
							{
							case EForwardType.FaxToMail:
							case EForwardType.FaxAudio:
							case EForwardType.FaxVideo:
							case EForwardType.FaxPull:
							case EForwardType.FaxPullAudio:
							case EForwardType.FaxPullVideo:
								ruleIsFinal = true;
								break;
							case EForwardType.Messaging:
							case EForwardType.VmAudio:
							case EForwardType.VmVideo:
								// Both flags take isDeviceBusy. A busy device accepts the
								// voicemail rule and ends the loop. An idle device marks it for
								// exclusion so the next pass looks further down the sorted list.
								voicemailAccepted = ruleIsFinal = isDeviceBusy;
								if (!voicemailAccepted.Value)
								{
									excludedGuids.Add(foundRule.Guid);
								}
								break;
							}
						}
						while (!ruleIsFinal && voicemailAccepted.HasValue && !voicemailAccepted.Value);
						CLogger.Debug("FindTheRuleForService() - Fin de ForwardType", new object[0]);
					}
				}
				catch (Exception ex)
				{
					// Exceptions are not rethrown. The result carries the message, and Result may
					// still hold a rule set before the failure.
					CLogger.Error(ex);
					cResult.ErrorMessage = ex.Message;
				}
				finally
				{
					// Releasing in finally frees the mutex on both the success path and the error
					// path, so later searches for the same user are not blocked.
					CLogger.Info("Release " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser), new object[0]);
					cMutex.ReleaseMutex();
				}
			}
			CLogger.Info("Result of Rule : ", new object[0]);
			return cResult;
		}

		/// <summary>
		/// Works like the service search, except that the caller supplies the call date and number
		/// map type, no forward-type filter is applied, and softphone handling can rewrite the
		/// rules first.
		/// </summary>
		public CResult<CRule> FindTheRuleForMALScript(string guidUser, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null, bool isDeviceBusy = false)
		{
			CResult<CRule> cResult = new CResult<CRule>();
			CRules cRules = null;
			IEnumerable<CRule> candidates = null;
			List<string> excludedGuids = null;
			bool allRulesEligible = true;
			using (Mutex cMutex = CMutex.CreateOpenMutex("LOCKRC" + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
			{
				cMutex.WaitOne();
				try
				{
					cRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
					// When the rule set is flagged for softphone play and the user has no
					// authorized GUIDs, every cached rule is rewritten to a CallerNoAns forward to
					// CAS with number "IM". Rewritten rules fall outside the fax and voicemail
					// cases, so the loop ends on the first match.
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
						allRulesEligible = (cRules.ProfileActive?.RulesGuids == null || cRules.ProfileActive.RulesGuids.Count == 0);
						candidates = from x in cRules
							where x.UserGuid == guidUser && x.IsEnabled && (x.ActivationState == ERuleActivationState.Active || x.ActivationState == eRuleActivationState) && (allRulesEligible || cRules.ProfileActive.RulesGuids.Contains(x.Guid))
							select x;
					}
					if (candidates != null && candidates.ToList().Count() > 0)
					{
						bool ruleIsFinal = false;
						bool? voicemailAccepted = null;
						do
						{
							voicemailAccepted = null;
							// The caller's exclusions seed excludedGuids only while it is still
							// null, which means only on the first pass. Later passes reuse the
							// list that has grown since then.
							if (rulesToExclude != null && rulesToExclude.Length != 0)
							{
								if (excludedGuids == null)
								{
									excludedGuids = new List<string>(rulesToExclude);
								}
							}
							if (excludedGuids != null)
							{
								// When excludedGuids is still null, this step is skipped and the
								// full candidate set is searched.
								candidates = candidates.Where((CRule x) => !excludedGuids.Contains(x.Guid)).ToList();
							}
							cRules = new CRules(guidUser, candidates.ToList());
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
									ruleIsFinal = true;
									break;
								case EForwardType.Messaging:
								case EForwardType.VmAudio:
								case EForwardType.VmVideo:
									voicemailAccepted = ruleIsFinal = isDeviceBusy;
									if (!voicemailAccepted.Value)
									{
										// If the caller passed no exclusions, the list is created
										// here on the first rejected voicemail rule. It is seeded
										// with rulesToExclude when that array has entries.
										if (excludedGuids == null)
										{
											excludedGuids = ((rulesToExclude == null || rulesToExclude.Length == 0) ? new List<string>() : new List<string>(rulesToExclude));
										}
										excludedGuids.Add(result.Guid);
									}
									break;
								}
							}
						}
						while (!ruleIsFinal && voicemailAccepted.HasValue && !voicemailAccepted.Value);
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
		/// Joins localized parts with "&lt;P&gt;": a family heading (voicemail, fax or fax pull), a
		/// line for the media variant (plain, video or audio), and a closing line. For example,
		/// VmVideo gives the AS/AT text, then BA/BB, then BE/BF. Types outside these groups get
		/// only "&lt;P&gt;" followed by the closing text, and QueueInvite replaces the whole
		/// description with the BG/BH text.
		/// </summary>
		private string BuildForwardDescription(string guid, EForwardType eForward)
		{
			string description = string.Empty;
			switch (eForward)
			{
			case EForwardType.Messaging:
			case EForwardType.VmAudio:
			case EForwardType.VmVideo:
				description = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AS, CTwsClientConstants.CPS_RULE_AT, "") + "<P>";
				break;
			case EForwardType.FaxToMail:
			case EForwardType.FaxAudio:
			case EForwardType.FaxVideo:
				description = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AU, CTwsClientConstants.CPS_RULE_AV, "") + "<P>";
				break;
			case EForwardType.FaxPull:
			case EForwardType.FaxPullAudio:
			case EForwardType.FaxPullVideo:
				description = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AW, CTwsClientConstants.CPS_RULE_AX, "") + "<P>";
				break;
			}
			switch (eForward)
			{
			case EForwardType.FaxToMail:
			case EForwardType.Messaging:
			case EForwardType.FaxPull:
				description += LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_AY, CTwsClientConstants.CPS_RULE_AZ, "");
				break;
			case EForwardType.FaxVideo:
			case EForwardType.VmVideo:
			case EForwardType.FaxPullVideo:
				description += LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BA, CTwsClientConstants.CPS_RULE_BB, "");
				break;
			case EForwardType.FaxAudio:
			case EForwardType.VmAudio:
			case EForwardType.FaxPullAudio:
				description += LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BC, CTwsClientConstants.CPS_RULE_BD, "");
				break;
			}
			description = description + "<P>" + LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BE, CTwsClientConstants.CPS_RULE_BF, "");
			if (eForward == EForwardType.QueueInvite)
			{
				description = LangHelper.GetString(guid, CTwsClientConstants.CPS_RULE_BG, CTwsClientConstants.CPS_RULE_BH, "");
			}
			return description;
		}

		/// <summary>
		/// Builds a rule in memory without saving it. ForwardType itself is not assigned; only its
		/// origin and short forms are derived from forwardType.
		/// </summary>
		private CRule CreateForwardRule(string user, string domainGuid, string phoneNumber, EForwardType forwardType, string userline = "")
		{
			CContact cContact = null;
			CRule cRule = new CRule();
			CLogger.Info("GenerateVMRule(): {0} | {1} | {2} | {3}", new object[4] { user, domainGuid, phoneNumber, forwardType });
			cContact = CContext.Database.Queryable<CContact>().FirstOrDefault((CContact x) => x.Guid == user);
			if (cContact != null)
			{
				_ = cContact.UserInfos.Culture;
				// When the contact exists, its domain replaces the domainGuid argument. The
				// voicemail number lookup below then resolves against that domain.
				domainGuid = cContact.DomainGuid;
			}
			cRule.ActivationState = ERuleActivationState.ActifPresence;
			cRule.ApplicationShortName = "CAL";
			cRule.DomainGuid = domainGuid;
			// The user's current out number is checked before the voicemail access number. A
			// number equal to either is stored as the symbolic global name instead of the digits.
			if (phoneNumber == CContext.Controllers.User.GetActualOutNumber(user))
			{
				cRule.ForwardNumber = ETWSGlobalName.ETWSGlobalName_MobilityForward.ToString();
			}
			else if (phoneNumber == CContext.Controllers.DialingPlan.ResolveVmNumber(domainGuid, user, ETWSGlobalName.ETWSGlobalName_VoiceMailDirectAccessNumber.ToString()))
			{
				cRule.ForwardNumber = ETWSGlobalName.ETWSGlobalName_VoiceMailDirectAccessNumber.ToString();
				// A rule to the voicemail access number also gets the user's online media file, if
				// there is one.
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
			// The name keeps the phone number as given, even when ForwardNumber holds a symbolic
			// name.
			cRule.Name = phoneNumber;
			cRule.UserGuid = user;
			cRule.UserLineNumber = userline;
			return cRule;
		}

		/// <summary>
		/// Refuses when any cached rule has ApplicationShortName "CAL" and reports
		/// EError_RuleAlreadyExists as the message. Otherwise it saves a busy-on-caller rule to the
		/// voicemail access number under profileGuid.
		/// </summary>
		public CResult CreateDefaultVoiceMailRule(string guidUser, string domainGuid, string profileGuid = "")
		{
			CResult cResult = new CResult();
			CLogger.Info("CreateDefaultVoiceMailRule called with parameters => Guid User: {0}, Domain Guid: {1}", guidUser, domainGuid);
			CRule cRule = null;
			// When no contact is found, culture stays empty, and that empty value is what the
			// localized name lookup receives.
			string culture = string.Empty;
			CContact cContact = null;
			try
			{
				CRules rules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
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
						culture = cContact.UserInfos.Culture;
					}
					cRule = new CRule();
					cRule.ActivationState = ERuleActivationState.ActifPresence;
					cRule.ApplicationShortName = "CAL";
					cRule.DomainGuid = domainGuid;
					cRule.ForwardNumber = ETWSGlobalName.ETWSGlobalName_VoiceMailDirectAccessNumber.ToString();
					cRule.ForwardTypeOrigin = EForwardTypeOrigin.Caller;
					cRule.ForwardTypeShort = EForwardTypeShort.Busy;
					// The rule name is the localized BI/BJ text followed by " - ".
					cRule.Name = LangHelper.GetString(culture, CTwsClientConstants.CPS_RULE_BI, CTwsClientConstants.CPS_RULE_BJ, "") + " - ";
					CResult<CMediaFile> userOnlineMedia = CContext.Controllers.MediaFiles.GetUserOnlineMedia(guidUser);
					if (userOnlineMedia != null && userOnlineMedia.Result != null)
					{
						cRule.ForwardMediaFileGuid = userOnlineMedia.Result.Guid;
					}
					cRule.UserGuid = guidUser;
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

		/// <summary>
		/// Returns null when fwdNber is blank, when nothing matches or when an exception occurs.
		/// Otherwise it returns the matching rules ordered by PresenceState, highest first.
		/// </summary>
		public CRule[] GetEnabledUserRuleBasedOnFwdInfo(string guidUser, string appGuid, string fwdNber, int fwdType)
		{
			CRule[] matchingRules = null;
			CRules cRules = null;
			IEnumerable<CRule> candidates = null;
			CRuleInstant iCurrentInstant = null;
			CPresenceInfo[] presences = null;
			CLogger.Info("GetEnabledUserDivertRule() called with parameters => Guid User: {0}, FwdNber: {1}, FwdType: {2}", guidUser, fwdNber, fwdType);
			try
			{
				if (!string.IsNullOrWhiteSpace(fwdNber))
				{
					cRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
					CResult<CPresenceInfo[]> contactActualPresence = CContext.Controllers.Contacts.GetContactActualPresence(guidUser);
					if (contactActualPresence != null && contactActualPresence.Ok)
					{
						presences = contactActualPresence.Result;
					}
					else if (contactActualPresence != null)
					{
						CLogger.Info("GetContactActualPresence() | User {0} has no presences | {1}", guidUser, contactActualPresence.ErrorMessage);
					}
					if (presences != null && presences.Count() > 0)
					{
						// The first presence of type Phone is used. When none is of type Phone,
						// index 0 is used instead.
						int presenceIndex = 0;
						for (int i = 0; i < presences.Length; i++)
						{
							if (presences[i].Type == EPresenceType.Phone)
							{
								presenceIndex = i;
								break;
							}
						}
						iCurrentInstant = new CRuleInstant(presences[presenceIndex].Type, presences[presenceIndex].StatusBusy, presences[presenceIndex].UserPresenceGuid);
					}
					if (cRules != null)
					{
						// A rule qualifies if its state is Enabled or carries the
						// ActifActionTarget or ActifPresence bit, and its ForwardType with the
						// Caller bits cleared equals fwdType. Its call filter must also accept
						// fwdNber. All with no exception accepts every number. All excepting
						// External accepts internal numbers, and All excepting Internal accepts
						// external ones. Internal and External accept their own kind unless that
						// same kind is excepted. List accepts numbers in the list when the
						// exception flag is No, and numbers outside it when the flag is Yes.
						candidates = from x in cRules
							where x.UserGuid == guidUser && x.IsEnabled && (x.ActivationState == ERuleActivationState.Enabled || (ushort)(x.ActivationState & ERuleActivationState.ActifActionTarget) == (ushort)ERuleActivationState.ActifActionTarget || (ushort)(x.ActivationState & ERuleActivationState.ActifPresence) == (ushort)ERuleActivationState.ActifPresence) && (ushort)(x.ForwardType & ~EForwardType.Caller) == fwdType && ((x.CallFilterType == ECallFilterType.All && x.CallFilterExceptNberType == EPhoneNumberType.None) || (x.CallFilterType == ECallFilterType.All && x.CallFilterExceptNberType == EPhoneNumberType.External && DalFunc.IsInternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.All && x.CallFilterExceptNberType == EPhoneNumberType.Internal && DalFunc.IsExternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.Internal && x.CallFilterExceptNberType != EPhoneNumberType.Internal && DalFunc.IsInternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.External && x.CallFilterExceptNberType != EPhoneNumberType.External && DalFunc.IsExternalNumber(DalFunc.GetInfos(fwdNber))) || (x.CallFilterType == ECallFilterType.List && ((x.CallFilterExceptType == ECallFilterExceptType.No && x.NberListFilters.Contains(fwdNber)) || (x.CallFilterExceptType == ECallFilterExceptType.Yes && !x.NberListFilters.Contains(fwdNber)))))
							orderby x.PresenceState descending
							select x;
					}
					if (candidates != null && candidates.ToList().Count() > 0)
					{
						matchingRules = candidates.ToList().ToArray();
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				// An exception gives the same null that callers see when nothing matches.
				matchingRules = null;
			}
			return matchingRules;
		}
	}
}
