/*
 * Reads, saves and deletes admin users and phone queues through CContext.Database, catching every
 * exception, logging it and passing its message back in ErrorMessage where a CResult is returned.
 * Admin users get their CompaniesList filled with customer mini-data looked up from their
 * CompaniesGuids. Saving a phone queue checks it, saves it, signals the update, saves its bound
 * group and then creates or refreshes its parameter records under two name prefixes. Deleting
 * phone queues first removes authorizations that name them, then the queues, their bound groups
 * and every parameter whose name contains a queue guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
  public partial class CAdminController : IAdminController
  {

    #region AdminUser
    /// <summary>
    /// Customers for all users are fetched in one GetMiniData call over the distinct guids, then
    /// split per user in memory; e.g. users holding [A,B] and [B] give one lookup of [A,B], and the
    /// second user's list holds only B.
    /// </summary>
    public CAdminUser[] GetAllAdminUsers()
    {
      CAdminUser[] adminUsers = null;
      try
      {
        adminUsers = CContext.Database.Queryable<CAdminUser>().ToArray();

        // Users with null CompaniesGuids are skipped here, and the loop below gives them an empty
        // list.
        string[] customerGuids = adminUsers.Where(adminUser => adminUser.CompaniesGuids != null).SelectMany(adminUser => adminUser.CompaniesGuids).Distinct().ToArray();
        CMiniData[] customers = GetMiniData(EGuidType.Customer, customerGuids);
        foreach (CAdminUser adminUser in adminUsers)
        {
          adminUser.CompaniesList = customers.Where(customer => adminUser.CompaniesGuids != null && adminUser.CompaniesGuids.Contains(customer.Guid)).ToList();
        }

      }
      catch (Exception ex)
      {

        CLogger.Error(ex);
      }

      // Null if the query threw; if the customer lookup threw, the users are still returned, with
      // some or all CompaniesList values unset.
      return adminUsers;
    }

    public CResult<CAdminUser> SaveAdminUser(CAdminUser adminUser)
    {
      CResult<CAdminUser> result = new CResult<CAdminUser>();
      try
      {
        // The saved entity from the database replaces the empty result, so if Save throws, the
        // message lands on the fresh CResult instead.
        result = CContext.Database.Save(adminUser);
        // CompaniesList is filled only when the saved user has guids; otherwise it stays as Save
        // returned it.
        if (result.Result != null && result.Result.CompaniesGuids != null)
          result.Result.CompaniesList = GetMiniData(EGuidType.Customer, result.Result.CompaniesGuids.ToArray()).ToList();
      }
      catch (Exception ex)
      {
        result.ErrorMessage = ex.Message;
        CLogger.Error(ex);

      }
      return result;
    }

    public CResult DeleteAdminUsers(string[] guidsAdminUsers)
    {
      CResult result = new CResult();
      try
      {
        // Any failure reported by Delete is passed back as is, not thrown.
        result = CContext.Database.Delete<CAdminUser>(guidsAdminUsers);

      }
      catch (Exception ex)
      {
        result.ErrorMessage = ex.Message;
        CLogger.Error(ex);

      }
      return result;
    }
    #endregion

    #region Phone Queues

    public CPhoneQueue[] GetPhoneQueuesByDomain(string guidDomain)
    {
      CPhoneQueue[] phoneQueues = null;
      try
      {

        // Matches DomainGuid exactly; returns null if the query throws.
        phoneQueues = CContext.Database.Queryable<CPhoneQueue>().Where(p => p.DomainGuid == guidDomain).ToArray();


      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }

      return phoneQueues;
    }

    public CResult<CPhoneQueue> SavePhoneQueue(CPhoneQueue phoneQueue)
    {
      CResult<CPhoneQueue> result = new CResult<CPhoneQueue>();
      try
      {
        if (String.IsNullOrEmpty(phoneQueue.DomainGuid))
          throw new CTwsException("DomainGuid not set");

        if (String.IsNullOrEmpty(phoneQueue.Name))
          throw new CTwsException("Phone queue name is empty");

        // Excluding the queue's own Guid lets an existing queue be saved again under its current
        // name; the same name is still allowed in a different domain.
        if (CContext.Database.Queryable<CPhoneQueue>()
             .Where(p => p.Name == phoneQueue.Name && p.DomainGuid == phoneQueue.DomainGuid && p.Guid != phoneQueue.Guid).FirstOrDefault() != null)
          throw new CTwsException("Phone queue name already exists in this company");

        result= CContext.Database.Save(phoneQueue);
        // WasNew picks the insert or update signal; no signal is sent when Save returned no
        // entity.
        if (result.Result != null)
          CContext.Controllers.Update.SignalUpdate(result.WasNew ? EUpdateWhat.InsertPhoneQueue : EUpdateWhat.UpdatePhoneQueue, result.Result.Guid);
        
        // ThrowIfError turns a bound-group failure into the catch path, so the parameters are not
        // saved, although the queue itself is already stored and signalled.
        SaveBoundGroup(result.Result.Guid, EGuidType.PhoneQueue, result.Result.Name, result.Result.DomainGuid).ThrowIfError();
        if(result.Ok)
        {
          // Both prefixes pass true for createSecretsParameter, so each save writes three
          // parameters per prefix.
          SaveQueueParametersPrimary(result.Result);
          SaveQueueParametersSecondary(result.Result);
        }
      }
      catch (Exception ex)
      {
        result.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return result;
    }


    #endregion

    private void SaveQueueParametersPrimary(CPhoneQueue phoneQueue)
    {
      CParameter[] parameters = BuildQueueParameters("Default.PhoneQueue.", phoneQueue.Guid, phoneQueue.Name, true);

      foreach (CParameter spm in parameters)
      {
        CContext.Controllers.Parameters.Save(spm);
      }

    }



    private void SaveQueueParametersSecondary(CPhoneQueue phoneQueue)
    {
      CParameter[] parameters = BuildQueueParameters("Super.PhoneQueue.", phoneQueue.Guid, phoneQueue.Name, true);

      foreach (CParameter spm in parameters)
      {
        CContext.Controllers.Parameters.Save(spm);
      }

    }

    /// <summary>
    /// The name joins mask, a dot, the queue name with spaces as underscores, a dot and the guid;
    /// e.g. mask "Default.PhoneQueue.", name "Sales Line", guid g gives
    /// "Default.PhoneQueue..Sales_Line.g".
    /// </summary>
    private CParameter[] BuildQueueParameters(string mask,string forGuid,string forName,bool createSecretsParameter)
    {
      List<CParameter> parameters = new List<CParameter>();
      String name = mask + "." + forName.Replace(' ', '_') + "." + forGuid;

      // Existing records are found by guid and mask substrings rather than the full name, so after
      // a queue rename the old records are still found and renamed rather than duplicated.
      CParameter[] existing = CContext.Database.Queryable<CParameter>().Where(p => p.Name.Contains(forGuid) && p.Name.Contains(mask)).ToArray();

      // Reusing the first level-1 match keeps its Guid, which the level-0 parameters below point
      // to through BaseOnGuid.
      CParameter queueParameter = existing.FirstOrDefault(p => p.Level == 1) ?? new CParameter() { Guid = Guid.NewGuid().ToString() };
      queueParameter.Name = name;
      queueParameter.Category = "PhoneQueue";
      queueParameter.InstallType = EInstallType.Installation;
      queueParameter.ApplicationGuid = "Phone.Queue";
      queueParameter.Level = 1;
      queueParameter.Type = "STRING";
      queueParameter.ParameterType = EParameterType.ReadAndUse;
      parameters.Add(queueParameter);

      if (createSecretsParameter)
      {
        // The level-0 Secret record is reused as the music-intercept entry; ParameterType is what
        // tells it apart from the Secret2 one.
        CParameter musicInterceptParameter = existing.FirstOrDefault(p => p.Level == 0 && p.ParameterType == EParameterType.Secret) ?? new CParameter() { Guid = Guid.NewGuid().ToString() };
        musicInterceptParameter.ApplicationGuid = "Phone.Queue";
        musicInterceptParameter.Category = "PhoneQueue";
        musicInterceptParameter.Name = name + ".MusicIntercept";
        musicInterceptParameter.Type = "STRING";
        musicInterceptParameter.Level = 0;
        musicInterceptParameter.DefaultValue = String.Empty;
        musicInterceptParameter.InstallType = EInstallType.Installation;
        musicInterceptParameter.BaseOnGuid = queueParameter.Guid;
        musicInterceptParameter.ParameterType = EParameterType.Secret;
        parameters.Add(musicInterceptParameter);

        // Same as above but matched and stamped as Secret2, with its own name suffix.
        CParameter routingDefinitionParameter = existing.FirstOrDefault(p => p.Level == 0 && p.ParameterType == EParameterType.Secret2) ?? new CParameter() { Guid = Guid.NewGuid().ToString() };
        routingDefinitionParameter.ApplicationGuid = "Phone.Queue";
        routingDefinitionParameter.Category = "PhoneQueue";
        routingDefinitionParameter.Name = name + ".MoxieRoutingDefinition";
        routingDefinitionParameter.Type = "STRING";
        routingDefinitionParameter.Level = 0;
        routingDefinitionParameter.DefaultValue = String.Empty;
        routingDefinitionParameter.InstallType = EInstallType.Installation;
        routingDefinitionParameter.BaseOnGuid = queueParameter.Guid;
        routingDefinitionParameter.ParameterType = EParameterType.Secret2;
        parameters.Add(routingDefinitionParameter);
      }
      return parameters.ToArray();
    }

    /// <summary>
    /// Any parameter whose Name contains the guid is removed, whatever its prefix; targeted
    /// parameters pointing at them go first, and neither Delete result is checked.
    /// </summary>
    private void DeleteQueueParameters(string[] guidsToDelete)
    {
      foreach (string s in guidsToDelete)
      {
        string[] parameterGuidsToDelete = CContext.Database.Queryable<CParameter>().Where(p => p.Name.Contains(s)).Select(p => p.Guid).ToArray();
        string[] targetedParamterGuids = CContext.Database.Queryable<CTargetedParameter>().Where(tp => parameterGuidsToDelete.Contains(tp.ParameterGuid)).Select(t => t.Guid).ToArray();
        CContext.Database.Delete<CTargetedParameter>(targetedParamterGuids);
        CContext.Database.Delete<CParameter>(parameterGuidsToDelete);
      }
    }



    public CResult DeletePhoneQueues(string[] guidsPhoneQueues)
    {
      CResult result = new CResult();
      try
      {
        // Authorizations where a queue is either the subject or the object are removed before the
        // queues themselves.
        string[] guids = CContext.Database.Queryable<CAuthorization>().Where(p => guidsPhoneQueues.Contains(p.GuidWhat) || guidsPhoneQueues.Contains(p.GuidWho))
                          .Select(a => a.Guid).ToArray();
        CContext.Controllers.Authorizations.DeleteAuthorizations(guids);

        result = CContext.Database.Delete<CPhoneQueue>(guidsPhoneQueues);

        // A failed queue delete jumps to the catch, so no signal is sent and bound groups and
        // parameters are kept.
        result.ThrowIfError();
        CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DeletePhoneQueue,guidsPhoneQueues);

        DeleteBoundGroups(guidsPhoneQueues, EGuidType.PhoneQueue).ThrowIfError();
        DeleteQueueParameters(guidsPhoneQueues);
      }
      catch (Exception ex)
      {
        result.ErrorMessage = ex.Message;
        CLogger.Error(ex);

      }
      return result;
    }

  }
}
