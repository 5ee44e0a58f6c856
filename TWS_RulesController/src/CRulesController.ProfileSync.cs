using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Localizing;
using TWS_Logger;

namespace TWS_RulesController
{
  /// <summary>
  /// CRulesController est la classe qui gère les CRule pour l'API.
  /// </summary>
  public partial class CRulesController : IRulesController
  {
    #region Events

    #endregion




    #region Constructor
    #endregion




    #region Private methods

    #region SyncProfileRules

    /// <summary>
    /// Fonction SyncProfileRules.<para/>
    /// Méthode permettant d'associer une liste de règles à un profil.
    /// </summary>
    /// <param name="pProfileGuid">
    /// Correspond à un <see cref="string"/> représentant l'identifiant unique du profile.
    /// </param>
    /// <param name="pRules">
    /// Correspond à un objet <see cref="CRules"/> représentant les règles associés au profil.
    /// </param>
    /// <param name="pSaveProfile">
    /// Correspond à un bool représentant la sauvegarde ou null après l'association.
    /// </param>
    /// <returns>
    /// Un objet <see cref="CProfile"/> représentant le profile ou null.
    /// </returns>
    private CProfile SyncProfileRules(string pProfileGuid, CRules pRules, bool pSaveProfile = true)
    {
      //  Init.
      List<CRule> lstDbRules = pRules.ToList();
      CProfile profile = null;
      List<CRule> lstRules = null;

      bool fbUpdateProfile = false;
      bool fbAdminRulesChanged = false;

      if (pRules is not null && pRules.Count > 0)
      {
        if (pRules.IsUserAuthorizedToCreateWithAdminRuleParameter == false)
        {

          // Recuperation de la liste des règles qui n'exist pas
          List<CRule> lstWrongCRules = pRules.Where(x => x.WrongIdUser == true).ToList();
          if (lstWrongCRules is not null && lstWrongCRules.Count() > 0)
          {
            IEnumerable<string> lstInvalideCRule = lstWrongCRules.Select(x => x.Guid);
            if (lstInvalideCRule is not null && lstInvalideCRule.Count() > 0)
            {
              // Locking on the activation queue serialises the profile cleanup and pending changes
              // with other users of that queue.
              lock (GetActivationQueue())
              {
                if (CContext.Controllers.User.RemoveRulesFromAllProfile(pRules.UserGuid, lstInvalideCRule.ToArray()) == EError.None)
                {
                  // The WrongIdUser flags are reset only when removal from all profiles reports no
                  // error. Otherwise they stay set and are retried next time.
                  pRules.ToList().ForEach(itemRule => itemRule.WrongIdUser = false);
                }

                ProcessPendingRuleChanges(pRules, pRules.UserGuid);
              }
            }
          }

          //Save all optimised and wroinge set rule
          foreach (CRule rule in pRules)
          {
            // Only rules flagged ToBeSaved are written, so unchanged rules cost no database call.
            if (rule.ToBeSaved == true)
            {
              // Sauvegarde
              CContext.Database.Save(rule);
            }
          }
        }
        // Sorting with RuleComparer fixes the order that the profile lists below are built from.
        pRules.Sort(RuleComparer);
      }

      lstDbRules = pRules.ToList();

      // Looks up the profile by guid. When no profile matches, every later step is skipped and
      // null is returned, although invalid-rule cleanup and saves above have already run.
      profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(pX=>pX.Guid == pProfileGuid);
      
      if (profile is not null)
      {
        if (profile.RulesGuids is not null && profile.RulesGuids.Count > 0 && lstDbRules is not null && !profile.RulesGuids.All(x => lstDbRules.Any(z => z.Guid == x)))
        {
          // S'il y a des regles qui n'existent pas dans KeyValue (Ruleguids) alors on les enleve
          for (int liCnt = profile.RulesGuids.Count - 1; liCnt >= 0; liCnt--)
          {
            if (lstDbRules.FirstOrDefault(x => x.Guid == profile.RulesGuids[liCnt]) is null)
            {
              // Malheureusement pas de FromId dans les profiles en KeyValue
              // On supprime tout de même l'id qui n'existe pas, peut éviter des problèmes
              profile.RulesGuids.Remove(profile.RulesGuids[liCnt]);
              fbUpdateProfile = true;
            }
          }
        }

        // Only rules of type ROUT belonging to the RUL application are appended to the profile's
        // guid list. Other unreferenced rules are left out of the profile.
        if (lstDbRules is not null && (profile.RulesGuids is null || !lstDbRules.All(x => profile.RulesGuids.Any(y => y == x.Guid))))
        {
          foreach (CRule loR in lstDbRules)
          {
            if ((profile.RulesGuids is null || string.IsNullOrEmpty(profile.RulesGuids.FirstOrDefault(x => x == loR.Guid))))
            {
              // Malheureusement pas de FromId dans les profiles en KeyValue
              if (loR.RuleType == ERuleType.ROUT && loR.ApplicationGuid == CTwsApplicationsGuids.RUL)
              {
                if (profile.RulesGuids is null)
                {
                  profile.RulesGuids = new List<string>();
                }
                profile.RulesGuids.Add(loR.Guid);
                fbUpdateProfile = true;
              }
            }
          }
        }

        if (fbUpdateProfile == true)
        {
          //  Save profile
          CContext.Database.Save(profile);
        }

        if (profile.RulesGuids is not null && profile.RulesGuids.Count > 0 && lstDbRules is not null && lstDbRules.Count > 0)
        {
          //  Delete Duplicated Default Drule
          if (pSaveProfile == true)
          {
            // Default RUL rules flagged D are deleted from the database, but only when saving.
            // They are still in lstDbRules, so they can appear in RulesDisabled just below.
            IEnumerable<CRule> defDrule = lstDbRules.Where(pR => pR.ApplicationGuid == CTwsApplicationsGuids.RUL && pR.RuleType == ERuleType.DEF && pR.Flag == EFlag.D);
            if (defDrule is not null && defDrule.Count() > 0)
            {
              defDrule.ToList().ForEach(pR => CContext.Database.Delete(pR));
            }

          }
          //  Affectation des règles au profile
          profile.Rules = lstDbRules.Where(pR => pR.ApplicationGuid == CTwsApplicationsGuids.RUL && pR.Flag != EFlag.D && profile.RulesGuids.Any(pX => pX == pR.Guid)).ToList();
          // Disabled rules are those flagged D and listed by the profile, from any application,
          // not only RUL.
          profile.RulesDisabled = lstDbRules.Where(pR => pR.Flag == EFlag.D && profile.RulesGuids.Any(pX => pX == pR.Guid)).ToList();
        }
        else if (profile.RulesGuids is null || profile.RulesGuids.Count == 0)
        {
          // Si les guids des Règles sont null on les mets a disable :
          if (lstDbRules is not null && lstDbRules.Count > 0)
          {
            // With no guids on the profile, every rule not flagged D is put into RulesDisabled.
            profile.RulesDisabled = lstDbRules.Where(pR => pR.Flag != EFlag.D).ToList();
          }
        }

        if (profile.Rules is not null && profile.Rules.Count > 0)
        {
          lstRules = new List<CRule>();
          profile.Rules.ForEach(cruleloop =>
          {
            if (cruleloop is not null && cruleloop.RuleFiltersInclude is not null)
            {
              // RuleFilters is overwritten with the include filters. Exclude filters are not
              // copied.
              cruleloop.RuleFilters = cruleloop.RuleFiltersInclude;
            }
            lstRules.Add(cruleloop);
          });
          profile.Rules = lstRules;
        }

        if (profile.RulesDisabled is not null && profile.RulesDisabled.Count > 0)
        {
          lstRules = new List<CRule>();
          profile.RulesDisabled.ForEach(cruleloop =>
          {
            if (cruleloop is not null && cruleloop.RuleFiltersInclude is not null)
            {
              cruleloop.RuleFilters = cruleloop.RuleFiltersInclude;
            }
            lstRules.Add(cruleloop);
          });
          profile.RulesDisabled = lstRules;
        }

        if (pSaveProfile == false && profile.Rules is not null && profile.Rules.Count > 0)
        {
          // With pSaveProfile false, active rules are marked A in memory only. This runs after the
          // profile save above, so that save does not include it.
          profile.Rules.ForEach(pR => pR.Flag = EFlag.A);
        }

        string lsError = null;
        if (profile.RulesDisabled is not null && profile.RulesDisabled.Count > 0)
        {
          profile.RulesDisabled.ForEach(cRuleAdd => {
            // Disabled rules of an ADMIN user with a VOID destination that some profile of that
            // user still lists get their default server task parameters rebuilt. Disabled rules
            // that no profile lists get their default server cleared instead.
            if (CContext.Controllers.User.GetUser(cRuleAdd.UserGuid)?.RuleApplicationType == ERuleApplicationType.ADMIN && cRuleAdd.DestinationType == ERuleDestinationType.VOID && CContext.Database.Queryable<CProfile>().Any(pP => pP.UserGuid == cRuleAdd.UserGuid && pP.RulesGuids.Contains(cRuleAdd.Guid)))
            {
              // lsError starts as null. Concatenating onto null yields just the appended text.
              lsError += UpdateDefaultParametersServerTaskParameters(cRuleAdd.UserGuid, cRuleAdd.Guid);
              fbAdminRulesChanged = true;
            }
            else if (!CContext.Database.Queryable<CProfile>().Any(pP => pP.UserGuid == cRuleAdd.UserGuid && pP.RulesGuids.Contains(cRuleAdd.Guid)))
              cRuleAdd.TasksParameter.TaskParameterDefault.Server = null;
          });
        }

        if (fbAdminRulesChanged == true)
        {
          // After an admin rule changes, the CAL rules are saved again for this profile and user.
          SaveUserRules(CTwsApplicationsGuids.CAL, pProfileGuid, profile.UserGuid, pSaveProfile);
        }

        if (pRules.RuleShouldBePlayedInSoftphone && !HasAuthorizedGuids(pRules.UserGuid))
        {
          // When the rule set should play in the softphone but the user has no authorized guids,
          // every rule is marked as not coming from the client.
          lstDbRules.ForEach(itemRule => itemRule.FromClient = false);
        }
      }

      return profile;
    }
    #endregion




    #region Kind of

    /// <summary>
    /// Gets associated application by RuleDestination Type
    /// </summary>
    private string ResolveRuleApplication(CRule psCRule, EPbxType pePbxType)
    {
      // A rule defaults to the rule engine (RUL) and moves to the exchange (PHP) only when every
      // condition below holds.
      string lsApplicationGuid = CTwsApplicationsGuids.RUL;
      CRule PSR = new CRule();

      if (psCRule is null)
      {
        // A null rule resolves to an empty application guid rather than a default.
        return string.Empty;
      }

      // The softphone check uses either the JCL sound-device parameter or the rule set's own flag.
      // Either one keeps the rule in RUL.
      Boolean shouldBePlayedInSoftphone = CContext.Controllers.Parameters.GetValue(GlobalApplicationParameters.SOUND_DEVICE_TYPE_TELEPHONE, false, psCRule.UserGuid, CTwsApplicationsGuids.JCL) || CRules.GetRuleShouldBePlayedInSoftphone(psCRule.UserGuid);

      if (shouldBePlayedInSoftphone == false)
      {
        if ((psCRule.RuleFiltersExclude is null || psCRule.RuleFiltersExclude.Count == 0) && (psCRule.RuleFiltersInclude is null || psCRule.RuleFiltersInclude.Count == 0))
        {
          // The forward media must be entirely empty, or the rule must forward to voicemail with
          // the user authorized for MAL.
          if (psCRule.ForwardMediaFile is null || (string.IsNullOrEmpty(psCRule.ForwardMediaFile.ApplicationGuid) && string.IsNullOrEmpty(psCRule.ForwardMediaFile.OwnerGuid) && string.IsNullOrEmpty(psCRule.ForwardMediaFile.Path) && string.IsNullOrEmpty(psCRule.ForwardMediaFile.URL) && psCRule.ForwardMediaFile.MediaType == EMediaTWSType.NONE || (psCRule.ForwardToVoiceMail == true || psCRule.ForwardNumber == ETWSGlobalName.Voicemail.ToString()) && (!string.IsNullOrEmpty(psCRule.UserGuid) && CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, psCRule.UserGuid))))
          {
            // For example, a rule with no filters, no media, no date filter, of a type other than
            // ROUT, and with a forward type the PBX accepts, goes to PHP. If it is date-filtered,
            // it stays in RUL.
            if (psCRule.IsDateFiltered == false && psCRule.RuleType != ERuleType.ROUT && ERuleForwardPBXLimit.IsForwardAbleOnPBX(psCRule.ForwardType, pePbxType) == true)
            {
              lsApplicationGuid = CTwsApplicationsGuids.PHP;
            }
          }
        }
      }
      CLogger.Info("Rule Application Guid => {PSR.Guid}, User Guid = > {psCRule.UserGuid}, Should Be Played In Soft phone = {shouldBePlayedInSoftphone}, Guid application {lsApplicationGuid}", psCRule.Guid, psCRule.UserGuid, shouldBePlayedInSoftphone, lsApplicationGuid);

      return lsApplicationGuid;
    }
    #endregion




    #region Is Not Null

    /// <summary>
    /// Méthode RulesMatch.<para/>
    /// </summary>
    private bool RulesMatch(CRules ptlistRules, CRule[] psCRuleAbsen)
    {
      bool lbResult = true;

      // Both null, or both empty, counts as a match.
      if (ptlistRules is null && psCRuleAbsen is null || (ptlistRules is not null && ptlistRules.Count == 0 && psCRuleAbsen is not null && psCRuleAbsen.Length == 0))
      {
        lbResult = true;
      }
      else if (ptlistRules is not null && ptlistRules.Count > 0 && psCRuleAbsen is not null && (psCRuleAbsen.Length > 0))
      {
        // Every rule not flagged D must come from an absence rule (FromId equals its Guid) whose
        // temporarity equals the rule's own or is FULL or TEMPORARYABSENCE.
        lbResult &= ptlistRules.Where(x => x.Flag != EFlag.D).All(cRuleUser => psCRuleAbsen.Any(x => (x.Temporarity == cRuleUser.Temporarity || x.Temporarity == ETemporarity.FULL || x.Temporarity == ETemporarity.TEMPORARYABSENCE) && cRuleUser.FromId == x.Guid));

        if (lbResult)
        {
          // Each absence rule must then be associable with a user rule. This check runs only if
          // the first one passed.
          lbResult &= psCRuleAbsen.ToList().All(cRuleAbsen => TryToAssociateRuleWithItsOwner(ptlistRules, cRuleAbsen));
        }
      }
      else if (ptlistRules is not null && ptlistRules.Count > 0 && (psCRuleAbsen is null || psCRuleAbsen.Length == 0))
      {
        // With no absence rules, the set matches only when all user rules are flagged D.
        lbResult &= !ptlistRules.Any(x => x.Flag != EFlag.D);
      }
      else
      {
        // Any remaining combination gives false, such as null against empty, or an empty user list
        // against absence rules.
        lbResult = false;
      }

      return lbResult;
    }
    #endregion




    #region Build Rules

    /// <summary>
    /// Fonction BuildRules.<para/>
    /// Représente une méthode permettant de synchroniser les règles d'un utilisateur avec les règles existantes.
    /// </summary>
    /// <param name="psUserGuid">
    /// Correspond à un <see cref="string"/> représentant l'identifiant unique de l'utilisateur.
    /// </param>
    /// <param name="ptRules">
    /// Correspond à un objet <see cref="CRules"/> représentant les règles à synchroniser.
    /// </param>
    /// <param name="ptExistingRules">
    /// Correspond à un tableau de <see cref="CRule"/> représentant les règles existantes.
    /// </param>
    /// <returns>
    /// Un objet <see cref="CRules"/> représentant les règles synchronisées.
    /// </returns>
    private CRules BuildRules(string psUserGuid, CRules ptRules, CRule[] ptExistingRules)
    {
      // ltSyncedRules is the same instance as ptRules, so the caller's collection is modified in
      // place.
      CRules ltSyncedRules = ptRules;
      CRules ltExistingRules = null;

      try
      {
        if (ptExistingRules is not null && ptExistingRules.Length != 0)
        {
          ltExistingRules = new CRules(psUserGuid, ptExistingRules.ToList(), EUserType.USER);
        }
        else
        {
          ltExistingRules = new CRules();
        }

        if (ltExistingRules is not null)
        {
          if (ltExistingRules.Count > 0)
          {
            // Default rules are applied to the existing rules before they are merged.
            ApplyRules(ltExistingRules, ERuleType.DEF);
          }

          // Input rules that no existing rule derives from (via FromId) are removed, but the
          // user's own rules (RuleType User), which come from no admin rule, stay. The guids are
          // materialised with ToList first, so removal does not disturb the enumeration.
          ptRules.Where(pR => pR.RuleType != ERuleType.User && !ltExistingRules.Any(pX => pX.FromId == pR.Guid)).Select(pR => pR.Guid).ToList().ForEach(lsRuleGuid => ltSyncedRules.RemoveAll(pR => pR.Guid == lsRuleGuid));
          // Existing rules are appended after the removals. Input rules that an existing rule
          // derives from therefore stay alongside it.
          ltExistingRules.ToList().ForEach(pR => ltSyncedRules.Add(pR));
        }
      }
      catch (Exception leEx)
      {
        // On an exception, the partially synced set is still returned.
        CLogger.Error(leEx);
      }

      return ltSyncedRules;
    }
    #endregion




    #region Get Rules

    /// <summary>
    /// Fonction LoadUserRules.<para/>
    /// Représente une méthode permettant de récupérer les règle en fonction de l'identifiant d'un utilisateur et de l'application.
    /// </summary>
    /// <param name="psApplicationGuid">
    /// Correspond à un <see cref="string"/> représentant l'identifiant unique de l'application.
    /// </param>
    /// <param name="psUserGuid">
    /// Correspond à un <see cref="string"/> représentant l'identifiant unique de l'utilisateur à récupérer.
    /// </param>
    /// <param name="pbInit">
    /// Correspond à un <see cref="bool"/> indiquant une connexion par le softphone.
    /// </param>
    /// <returns>
    /// Un objet <see cref="CRules"/> représentant l'ensemble des règles d'un utilisateurs en fonction de l'identifiant de l'application.
    /// </returns>
    private CRules LoadUserRules(string psApplicationGuid, string psUserGuid, bool pbInit)
    {
      CRules lpRules = null;
      IEnumerable<CRule> lpResult = null;
      //  Init.
      CLogger.Info("Get rules for the application {ApplicationGuid}, user guid : {UserGuid}, Soft = {ConnectedBySoft}", psApplicationGuid, psUserGuid, pbInit);

      try
      {
        // Constructing a Guid throws for a null or malformed user id. The catch below then returns
        // null.
        _ = new Guid(psUserGuid);

        if (psApplicationGuid == CTwsApplicationsGuids.CAL)
        {
          // For CAL, RUL rules are included with the PHP ones only when the user has authorized
          // guids or plays rules in the softphone.
          if (HasAuthorizedGuids(psUserGuid) || CRules.GetRuleShouldBePlayedInSoftphone(psUserGuid))
          {
            lpResult = CContext.Database.Queryable<CRule>().Where(pX => pX.UserGuid == psUserGuid && (pX.ApplicationGuid == CTwsApplicationsGuids.PHP || pX.ApplicationGuid == CTwsApplicationsGuids.RUL));
          }
          else
          { 
            lpResult = CContext.Database.Queryable<CRule>().Where(pX => pX.UserGuid == psUserGuid && pX.ApplicationGuid == CTwsApplicationsGuids.PHP);
          }
        }
        else
        {
          lpResult = CContext.Database.Queryable<CRule>().Where(pX => pX.UserGuid == psUserGuid && pX.ApplicationGuid == psApplicationGuid);
        }

        // No rules found gives null, not an empty CRules.
        if (lpResult is not null && lpResult.Count() > 0)
        {
          CLogger.Info("Getting default rule");
          lpRules = new CRules(psUserGuid, lpResult.ToList(), EUserType.USER);
        }
      }
      catch (Exception leEx)
      {
        CLogger.Error(leEx);

        return null;
      }

      return lpRules;
    }
    #endregion

    
    #endregion
  }
}
