/*
 * Creates, edits and deletes a user's call-forwarding rules and profiles, and reports active admin
 * rules. The public entry points take a per-user named mutex, resolve which profile to write to,
 * and call ApplyRule or RemoveRule. Those helpers change the cached CRules collection, mark
 * entries ToBeSaved or ToBeDeleted, and persist them through SaveUserRules. The public methods
 * then pass the result to SyncProfileRules, and only when the target profile is the active one
 * does the write count as live. Rule activation changes go through SetRuleActivation, and errors
 * are logged and turned into null results, error messages or EError codes rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_RulesController
{
	public partial class CRulesController : IRulesController
	{
		#region Add Or Update Rule

		/// <summary>
		/// Ajoute ou modifie une règle
		/// </summary>
		/// <param name="rule">the rule.</param>
		/// <returns>Les règles de l'utilisateur</returns>
		private CRules ApplyRule(string appGuid, string guidProfile, CRule rule, bool stopAdminRule, bool profileIsActive = true)
		{
			// Stays null for admin rules outside CAL until SaveUserRules fills it, so every path
			// that returns early for such a rule returns null.
			CRules rules = null;
			// Starts true and is cleared by the old/new comparison below when a stored rule
			// changed nothing that matters for activation.
			bool updatedDatabase = true;
			// Keeps the activation state the caller asked for while the rule is stored as
			// NotActive, so SetRuleActivation can apply it afterwards.
			ERuleActivationState ruleActivationStateSaved = ERuleActivationState.NotActive;
			try
			{
				if (rule != null)
				{
					// Constructing a Guid throws FormatException on a malformed string; the catch
					// below logs it and the method returns null, so these lines work as validation
					// only.
					if (rule.RuleType == ERuleType.User)
						new Guid(rule.UserGuid);

					new Guid(rule.DomainGuid);

					// For CAL this first value is replaced further down by ResolveRuleApplication.
					rule.ApplicationGuid = CTwsApplicationsGuids.Get(rule.ApplicationShortName);

					//convert to UTC
					rule.DateStart = rule.DateStart.ToUniversalTime();
					// The dates are stored in UTC, while the daily window is kept in local seconds
					// since midnight, e.g. a local TimeStartDate of 08:30 gives 8*3600+30*60 =
					// 30600.
					rule.DateEnd = rule.DateEnd.ToUniversalTime();

					//convert to local time
					rule.TimeStart = Convert.ToInt32(rule.TimeStartDate.ToLocalTime().TimeOfDay.TotalSeconds);

					rule.TimeEnd = Convert.ToInt32(rule.TimeEndDate.ToLocalTime().TimeOfDay.TotalSeconds);

					// Derives the stored forward type from the short code and its origin before
					// the later comparison with the stored rule uses it.
					rule.ForwardType = CRuleForwardAction.GetForwardType(rule.ForwardTypeShort, rule.ForwardTypeOrigin);

					if (rule.ForwardPerson != null)
						rule.ForwardPersonGuid = rule.ForwardPerson.PersonGuid;
					else
					{
						rule.ForwardPersonGuid = string.Empty;
						rule.ForwardPhoneType = string.Empty;
					}

					// Computed after ForwardPersonGuid is settled, so a rule with no forward
					// person passes an empty guid.
					rule.ForwardPhoneType = CRuleForwardAction.GetForwardPhoneType(rule.UserGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber);

					if (rule.ForwardMediaFile != null)
						rule.ForwardMediaFileGuid = rule.ForwardMediaFile.Guid;
					else
						rule.ForwardMediaFileGuid = string.Empty;

					// CAL and user rules load the cached rules here; for other admin rules rules
					// stays null until the save below.
					if (appGuid == CTwsApplicationsGuids.CAL || rule.RuleType == ERuleType.User)
						rules = GetCachedRules(appGuid, rule.UserGuid, ERuleType.User, false);

					// A CAL rule flagged as date-filtered but with no range, hour or day filter is
					// treated as unfiltered, which sends it into the full-range branch below.
					if (appGuid == CTwsApplicationsGuids.CAL && rule.IsDateFiltered == true && rule.IsRangeDateFiltered == false && rule.IsHourFiltered == false && rule.IsDayFiltered == false)
						rule.IsDateFiltered = false;

					//check if it is an AOH
					if (appGuid == CTwsApplicationsGuids.CAL)
						rule.ApplicationGuid = ResolveRuleApplication(rule, rules.UserDevicePBXType);

					// Taken when a CAL rule resolves to PHP, or for any rule whose date filter is
					// off; the rule then covers every date, every hour and all seven days.
					if (appGuid == CTwsApplicationsGuids.CAL && rule.ApplicationGuid == CTwsApplicationsGuids.PHP || rule.IsDateFiltered == false)
					{
						//fill with all date range
						rule.DateStart = CRuleRangeDate.DateMin;
						rule.DateEnd = CRuleRangeDate.DateMax;
						rule.TimeStart = CRuleRangeDate.TimeMinInMSecond;
						rule.TimeEnd = CRuleRangeDate.TimeMaxInMSecond;
						rule.TimeStartDate = new DateTime(DateTime.Now.Date.AddSeconds(rule.TimeStart).Ticks, DateTimeKind.Local);
						rule.TimeEndDate = new DateTime(DateTime.Now.Date.AddSeconds(rule.TimeEnd).Ticks, DateTimeKind.Local);
						rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
					}
					else if (appGuid == CTwsApplicationsGuids.CAL && rule.IsDateFiltered == true)
					{
						// For a filtered CAL rule, only the sub-filters that are switched off are
						// widened to their full range; the others keep the user's values.
						if (rule.IsRangeDateFiltered == false)
						{
							rule.DateStart = CRuleRangeDate.DateMin;
							rule.DateEnd = CRuleRangeDate.DateMax;
						}

						// The TimeStartDate and TimeEndDate values are rebuilt from today's date
						// so they stay consistent with the widened TimeStart and TimeEnd.
						if (rule.IsHourFiltered == false)
						{
							rule.TimeStart = CRuleRangeDate.TimeMinInMSecond;
							rule.TimeEnd = CRuleRangeDate.TimeMaxInMSecond;
							rule.TimeStartDate = new DateTime(DateTime.Now.Date.AddSeconds(rule.TimeStart).Ticks, DateTimeKind.Local);
							rule.TimeEndDate = new DateTime(DateTime.Now.Date.AddSeconds(rule.TimeEnd).Ticks, DateTimeKind.Local);
						}

						if (rule.IsDayFiltered == false)
						{
							rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
						}
					}

					// Forward mail management
					if (string.IsNullOrEmpty(rule.UserGuid) || !CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, rule.UserGuid) || (rule.ForwardToVoiceMail == false && rule.ForwardNumber != ETWSGlobalName.Clear.ToString()))
					{
						//not in the context or not authorized for mail then we erase informations
						if (appGuid == CTwsApplicationsGuids.CAL && rule.ApplicationGuid == CTwsApplicationsGuids.PHP)
						{
							// The media file is cleared only for CAL rules resolved to PHP; other
							// applications keep it even when the user has no mail access.
							rule.ForwardMediaFile = null;
							rule.ForwardMediaFileGuid = string.Empty;
						}
					}

					//no priority for user rule
					if (appGuid == CTwsApplicationsGuids.CAL && rule.RuleType == ERuleType.User)
						rule.Priority = 0;

					// A rule with no forward number and no voicemail is not saved unless it
					// belongs to REC; the caller gets the rules as loaded.
					if (string.IsNullOrEmpty(rule.ForwardNumber) && rule.ForwardToVoiceMail == false && rule.ApplicationGuid != CTwsApplicationsGuids.REC)
						return rules;

					if (rule.RuleType == ERuleType.User)
						rule.PublicIdentifier = string.Empty;

					if (string.IsNullOrEmpty(rule.InstantCustom))
						rule.InstantCustom = string.Empty;

					// Built before the forward number is normalised and used only to compare the
					// instant settings with the stored rule.
					CRuleInstant ruleInstant = new CRuleInstant(rule.InstantType, rule.InstantEnum, rule.InstantCustom);

					//get the right format forward number regarding to the parameters in this rule
					rule.ForwardNumber = CRuleForwardAction.GetOfficialForwardNumber(rule.UserGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);

					// The comparison, profile handling and in-memory replacement run only where
					// the cached rules were loaded above.
					if (appGuid == CTwsApplicationsGuids.CAL || rule.RuleType == ERuleType.User)
					{
						//check if need to update database
						CRule oldRule = null;
						// Only user rules that already carry a Guid are matched against the cache;
						// anything else is treated as new and appended.
						if ((rule.RuleType == ERuleType.User) && !string.IsNullOrWhiteSpace(rule.Guid))
						{
							oldRule = rules.GetRuleByGuid(rule.Guid);
						}

						if (oldRule != null)
						{
							// Decides whether the stored rule must be re-activated. For example,
							// old and new both AOH with the same application, forward type and
							// instant, on a non-RUL application, give updatedDatabase = false; any
							// change of activation state gives true.
							if (oldRule.ActivationState == rule.ActivationState)
							{
								if (oldRule.ActivationState != ERuleActivationState.NotActive)
								{
									if (oldRule.ApplicationGuid == rule.ApplicationGuid && (oldRule.ForwardType == rule.ForwardType && ruleInstant.CompareTo(oldRule.InstantType, oldRule.InstantEnum, oldRule.InstantCustom)))
									{
										// A PHP rule in AOH whose forward number changed always
										// needs the update.
										if (!(oldRule.ApplicationGuid == CTwsApplicationsGuids.PHP && oldRule.ActivationState == ERuleActivationState.AOH && oldRule.ForwardNumber != rule.ForwardNumber))
										{
											if (oldRule.RuleType == ERuleType.User && oldRule.ApplicationGuid == CTwsApplicationsGuids.RUL)
											{
												// Days are compared as sets in both directions, so
												// {Mon,Tue} equals {Tue,Mon}, and the dates and
												// times must match exactly for a RUL user rule to
												// skip the update.
												if (oldRule.Days.All(d => rule.Days.Any(e => e == d)) && rule.Days.All(d => oldRule.Days.Any(e => e == d)) && (oldRule.DateStart.Ticks == rule.DateStart.Ticks && oldRule.DateEnd.Ticks == rule.DateEnd.Ticks && oldRule.TimeStart == rule.TimeStart && oldRule.TimeEnd == rule.TimeEnd))
												{
													updatedDatabase = false;
												}
											}
											else
											{
												updatedDatabase = false;
											}
										}
										else
										{
											updatedDatabase = true;
										}
									}
									else
									{
										updatedDatabase = true;
									}
								}
								else
								{
									// Both old and new are NotActive, so there is nothing to
									// restart.
									updatedDatabase = false;
								}
							}
							else
							{
								updatedDatabase = true;
							}

							// When an AOH rule stays AOH but changed, the old rule is stopped
							// first so the new one can be started with its own settings further
							// down.
							if (updatedDatabase && oldRule.ActivationState == rule.ActivationState && oldRule.ActivationState == ERuleActivationState.AOH)
							{
								//stop aoh on the old rule
								//inform RuleEngine to stop the aoh of this rule.
								SetRuleActivation(appGuid, oldRule, ERuleActivationState.NotActive, false, false, stopAdminRule, false, false, false);
							}
						}

						// Without a target profile, or with an inactive one, no activation is
						// performed; with no profile at all the rule is also stored as NotActive.
						if (string.IsNullOrWhiteSpace(guidProfile) || !profileIsActive)
						{
							updatedDatabase = false;
							if (string.IsNullOrWhiteSpace(guidProfile))
							{
								//stop rule, if profile is the active one
								rule.ActivationState = ERuleActivationState.NotActive;
							}
						}

						//we use this to update database but not to execute this rule.
						//because database is updated only when the rule is enabled, so we can't call setactivation
						//also we need to call this method

						if (updatedDatabase)
						{
							// The rule is stored as NotActive and the saved state is applied
							// through SetRuleActivation further down, which is the path that
							// reaches the database.
							ruleActivationStateSaved = rule.ActivationState;
							rule.ActivationState = ERuleActivationState.NotActive;
						}

						// ToBeSaved flags the entry for SaveUserRules; the timestamp records the
						// edit.
						rule.LastTimeModified = DateTime.Now;

						rule.ToBeSaved = true;

						if (oldRule != null)
						{
							//update the information if user want to save inside profile never active
							if (!profileIsActive)
								rule.ActivationState = oldRule.ActivationState;

							// Replaces the cached entry in place, so the rule keeps its position
							// in the collection.
							int index = rules.IndexOf(oldRule);
							rules[index] = rule;
						}
						else
						{
							//put in to be saved and ready for database update
							if (profileIsActive)
								rule.ToBeAddedInProfile = true;

							rules.Add(rule);
						}

						if (updatedDatabase)
						{
							//stop aoh on the new rule

							//just force to update aoh and also take into account the ahCustom set to ValidUntilTheCallEnd
							//inform RuleEngine to stop the aoh of this rule.
							//restore if need to restore, but activation and deactivation are doing here
							SetRuleActivation(appGuid, rule, ruleActivationStateSaved, false, false, stopAdminRule, false, false, false);
						}
					}

					// Runs for every non-null rule that passes the early return, including admin
					// rules, and the saved collection replaces the local one.
					rules = SaveUserRules(appGuid, guidProfile, rule.UserGuid, profileIsActive);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including an invalid Guid above, makes the method return null.
				CLogger.Error(ex);
				rules = null;
			}
			return rules;
		}

		/// <summary>
		/// Targets the user's active profile; with none, guidProfile stays empty and ApplyRule
		/// stores the rule as NotActive.
		/// </summary>
		private CRules ApplyRuleWithActiveProfile(string appGuid, CRule rule, bool stopAdminRule)
		{
			string guidProfile = string.Empty;

			var profile = CContext.Controllers.User.GetActiveProfile(rule.UserGuid);
			if (profile != null)
				guidProfile = profile.Guid;

			return ApplyRule(appGuid, guidProfile, rule, stopAdminRule, true);
		}

		/// <summary>
		/// Save the rule
		/// </summary>
		public CResult<CProfile> SaveRule(string appGuid, string guidProfile, CRule rule)
		{
			CResult<CProfile> result = new CResult<CProfile>();
			CRules rules = null;
			bool updatedDatabase = true;
			// The named mutex is built from the application and user, so concurrent edits of the
			// same user's rules are serialised across processes; WaitOne blocks with no timeout
			// and finally always releases it.
			using (System.Threading.Mutex m = CMutex.CreateOpenMutex(EMultimachineParameters.RuleController_Mutex.ToString() + CRulesCache.GetID(appGuid, rule.UserGuid)))
			{
				m.WaitOne();
				try
				{
					var profile = CContext.Controllers.User.GetActiveProfile(rule.UserGuid);
					if (string.IsNullOrWhiteSpace(guidProfile) && profile != null)
						guidProfile = profile.Guid;

					// An edit to a profile other than the active one, or when the user has no
					// active profile, is saved without activation and passed to ApplyRule as an
					// inactive profile.
					if (profile == null || (profile != null && profile.Guid != guidProfile))
						updatedDatabase = false;

					rules = ApplyRule(appGuid, guidProfile, rule, false, updatedDatabase);

					// A null from ApplyRule, on error or on an early return for an admin rule,
					// leaves result.Result unset.
					if (rules != null)
					{
						rules.ProfileActive = profile;

						LogRuleCache(string.Empty, string.Empty, rules);

						result.Result = SyncProfileRules(guidProfile, rules, updatedDatabase);
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
					result.ErrorMessage = ex.Message;
				}
				finally
				{
					CLogger.Info("LEAVING R/W rulecontroller MUTEX " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, (rule as CRule).UserGuid));
					m.ReleaseMutex();
				}
			}

			return result;
		}

		#endregion Add Or Update Rule

		#region Delete Rule

		/// <summary>
		/// Same locking and profile resolution as SaveRule, but removes one rule by its Guid.
		/// </summary>
		public CResult<CProfile> DeleteRule(string appGuid, string guidProfile, string guidUser, string guidRule)
		{
			CResult<CProfile> result = new CResult<CProfile>();
			CRules rules = null;
			bool updateIfIsActive = true;
			using (System.Threading.Mutex m = CMutex.CreateOpenMutex(EMultimachineParameters.RuleController_Mutex.ToString() + CRulesCache.GetID(appGuid, guidUser)))
			{
				m.WaitOne();
				try
				{
					var profile = CContext.Controllers.User.GetActiveProfile(guidUser);
					if (string.IsNullOrWhiteSpace(guidProfile) && profile != null)
						guidProfile = profile.Guid;

					if (profile == null || profile.Guid != guidProfile)
						updateIfIsActive = false;

					rules = RemoveRule(appGuid, guidProfile, guidUser, guidRule, false, false, false);

					if (rules != null)
					{
						rules.ProfileActive = profile;

						result.Result = SyncProfileRules(guidProfile, rules, updateIfIsActive);
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
					result.ErrorMessage = ex.Message;
				}
				finally
				{
					CLogger.Info("LEAVING R/W rulecontroller MUTEX " + CRulesCache.GetID(appGuid, guidUser));
					m.ReleaseMutex();
				}
			}

			CLogger.Info("DeleteRule - leave");
			return result;
		}

		/// <summary>
		/// Removes a rule from the active profile without taking the mutex or syncing profiles, so
		/// the caller must handle both.
		/// </summary>
		private CRules DeleteRuleForUser(string appGuid, string guidUser, string guidRule)
		{
			string guidProfile = string.Empty;

			var profile = CContext.Controllers.User.GetActiveProfile(guidUser);
			if (profile != null)
				guidProfile = profile.Guid;

			return RemoveRule(appGuid, guidProfile, guidUser, guidRule, false, false, false);
		}

		/// <summary>
		/// Without forcing, an AOH rule is first deactivated; the rule is flagged ToBeDeleted and
		/// saved only if that succeeded. An unknown guidRule returns the cached rules unchanged.
		/// </summary>
		private CRules RemoveRule(string appGuid, string guidProfile, string guidUser, string guidRule, bool stopAdminRule, bool isCleanRule = false, bool forceRuleToBeDeleted = false)
		{
			bool profileIsActive = true;

			EError error = EError._NoError;

			CRules rules = null;
			CRulesSorter rulesSorter = new CRulesSorter();

			try
			{
				rules = GetCachedRules(appGuid, guidUser, ERuleType.User, false);
				if (rules != null)
				{
					CRule oldRule = rules.GetRuleByGuid(guidRule);
					if (oldRule != null)
					{
						int rulePriority = oldRule.Priority;
						int oldRuleAtPosition = rules.IndexOf(oldRule);

						//if it's a system rule, we try to save it first
						if (forceRuleToBeDeleted == false)
						{
							profileIsActive = true;
							if (oldRule.RuleType == ERuleType.System && appGuid == CTwsApplicationsGuids.CAL)
							{
								//try to save system rule
								profileIsActive = true;
							}
							else if (oldRule.RuleType == ERuleType.System)
							{
								profileIsActive = true;
							}

							if (profileIsActive)
							{
								if (oldRule.ActivationState == ERuleActivationState.AOH)
								{
									// A failure here leaves the rule in the collection and returns
									// before anything is saved.
									error = SetRuleActivation(appGuid, oldRule, ERuleActivationState.NotActive, true, false, false, false, false, false);
								}
							}
						}

						if (error == EError._NoError && (profileIsActive || forceRuleToBeDeleted))
						{
							oldRule.ToBeDeleted = true;
						}
						else if (error == EError._NoError)
						{
							//in case this user rule is disabled
							//we really wants to remove it
							error = EError._InvalidArgument;
						}

						if (error != EError._NoError)
						{
							CLogger.Info("DeleteRuleAndSave return error : {0}", error.ToString());
							return rules;
						}

						// With isCleanRule the rule is only flagged, and persisting it is left to
						// the caller's later save.
						if (!isCleanRule)
						{
							rules = SaveUserRules(appGuid, guidProfile, oldRule.UserGuid, false);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
			return rules;
		}

		#endregion Delete Rule

		#region Delete Rules and Profiles

		/// <summary>
		/// Deletes all rules update information.
		/// Usually we call this method when user is deleted.
		/// </summary>
		/// <param name="guidUser">the user guid.</param>
		public CResult<CProfile> DeleteRules(string appGuid, string guidProfile, string guidUser)
		{
			CResult<CProfile> result = new CResult<CProfile>();
			CRules rules = null;

			bool updateIfIsActive = true;
			using (System.Threading.Mutex m = CMutex.CreateOpenMutex(EMultimachineParameters.RuleController_Mutex.ToString() + CRulesCache.GetID(appGuid, guidUser)))
			{
				m.WaitOne();
				try
				{
					var profile = CContext.Controllers.User.GetActiveProfile(guidUser);
					if (string.IsNullOrWhiteSpace(guidProfile) && profile != null)
						guidProfile = profile.Guid;

					if (profile == null || (profile != null && profile.Guid != guidProfile))
						updateIfIsActive = false;

					rules = GetCachedRules(appGuid, guidUser, ERuleType.User, false);
					if (rules != null)
					{
						// Deletion is deferred: SaveUserRules removes the flagged entries when it
						// persists the collection.
						rules.ForEach(r => r.ToBeDeleted = true);
						rules = SaveUserRules(appGuid, guidProfile, guidUser, updateIfIsActive);
					}

					if (rules != null)
					{
						rules.ProfileActive = profile;

						result.Result = SyncProfileRules(guidProfile, rules, updateIfIsActive);
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
					result.ErrorMessage = ex.Message;
				}
				finally
				{
					CLogger.Info("LEAVING R/W rulecontroller MUTEX " + CRulesCache.GetID(appGuid, guidUser));
					m.ReleaseMutex();
				}
			}
			return result;
		}

		/// <summary>
		/// Deletes all rules and profiles for a user.
		/// </summary>
		/// <param name="guidUser">the user guid.</param>
		/// <returns>Error</returns>
		public EError DeleteAllUserRulesAndProfiles(string guidUser)
		{
			EError eErrorRes = EError._NoError;

			CRules itsRules = null;
			// Always works on the CAL rule cache and lock, whatever application the rules came
			// from.
			using (System.Threading.Mutex m = CMutex.CreateOpenMutex(EMultimachineParameters.RuleController_Mutex.ToString() + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
			{
				m.WaitOne();
				try
				{
					itsRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
					if (itsRules != null)
					{
						itsRules.ForEach(r => r.ToBeDeleted = true);
						// Saved with no profile and no activation, since the user's profiles are
						// deleted next.
						itsRules = SaveUserRules(CTwsApplicationsGuids.CAL, string.Empty, guidUser, false);
					}

					CProfile[] profiles = CContext.Controllers.User.GetProfiles(guidUser);
					if (profiles != null && profiles.Length > 0)
					{
						// All profiles are deleted in one call; a failure is logged and reported
						// as EError.Undefined after the rules are already gone.
						CResult result = CContext.Database.Delete<CProfile>(profiles.Select(p => p.Guid).ToList(), 10000);
						if (result.Ok == false)
						{
							CLogger.Info("DeleteAllUserRulesAndProfiles - error removing profiles {0}", result.ErrorMessage);
							eErrorRes = EError.Undefined;
						}
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
					eErrorRes = EError.Undefined;
				}
				finally
				{
					CLogger.Info("LEAVING R/W rulecontroller MUTEX " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser));
					m.ReleaseMutex();
				}
			}
			return eErrorRes;
		}

		/// <summary>
		/// Removes all access to the Users and their rules and profiles
		/// </summary>
		/// <param name="guidsUsers">List of user Guids</param>
		/// <returns>Error</returns>
		public EError DeleteUsersRulesAndProfiles(string[] guidsUsers)
		{
			EError eErrorRes = EError._NoError;
			try
			{
				if (guidsUsers != null && guidsUsers.Length > 0)
				{
					List<string> listOfUsers = guidsUsers.ToList();
					listOfUsers.ForEach(p => DeleteUserRules(p));
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				eErrorRes = EError.Undefined;
			}
			return eErrorRes;
		}

		#endregion Delete Rules and Profiles

		#region User Admin Rules

		/// <summary>
		/// Gets the active admin rules the user passed in parameter is authorized to
		/// </summary>
		/// <param name="guidUser">user whom we want to get the admin rules</param>
		public CRule[] GetUserAdminRules(string guidUser)
		{
			CRule[] adminRules = null;

			CLogger.Info("GetUserAdminRules guidUser : {0}", guidUser);
			try
			{
				// Users with no authorized guids get null without querying the database.
				if (HasAuthorizedGuids(guidUser))
				{
					string[] ruleSomethingGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.RULE);

					if (ruleSomethingGuids != null && ruleSomethingGuids.Length > 0)
					{
						// Keeps only rules the user is authorized for that are currently in AOH
						// state.
						var queryResults = CContext.Database.Queryable<CRule>().Where(r => ruleSomethingGuids.Contains(r.Guid) && r.ActivationState == ERuleActivationState.AOH);
						if (queryResults != null)
						{
							// Returns null rather than an empty array when no rule matches or on
							// error.
							if (queryResults.ToList().Count() > 0)
							{
								adminRules = queryResults.ToArray();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}

			return adminRules;
		}

		/// <summary>
		/// Marks the rules of the users waiting for an admin rule update so they are refreshed.
		/// </summary>
		private void SignalAdminRuleUpdates()
		{
			if (UserGuidsToSignalForAdminRuleUpdate != null && UserGuidsToSignalForAdminRuleUpdate.Count > 0)
			{
				foreach (string guidUser in UserGuidsToSignalForAdminRuleUpdate)
				{
					// Registration with the event sender is bracketed by the UnRegister in
					// finally, so each user is unregistered even when loading the rules fails.
					CRuleStateEventSender.Instance.Register(CTwsApplicationsGuids.CAL, guidUser);
					try
					{
						CRules itsRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
						if (itsRules != null)
						{
							CLogger.Info("SignalAdminRuleUpdates - signal user ", guidUser);
							// The flag is set on the cached collection, and the next
							// GetCachedRules call for this user is the one that acts on it.
							itsRules.IsTimeToUpdateCauseNewAdminRule = true;
							itsRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.User, false);
						}
						else
						{
							CLogger.Info("SignalAdminRuleUpdates - no rules for user " + guidUser);
						}
					}
					catch (Exception ex)
					{
						CLogger.Error(ex);
					}
					finally
					{
						CRuleStateEventSender.Instance.UnRegister(CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser));
					}
				}
				// Cleared after the loop, so a user is signalled once per call even when its rules
				// failed to load.
				UserGuidsToSignalForAdminRuleUpdate.Clear();
			}
		}

		#endregion User Admin Rules
	}
}
