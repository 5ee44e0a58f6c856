/*
 * Deletes a set of domains together with the records that belong to them. The guids of each
 * dependent record type are looked up first, then passed to this controller's own Delete methods
 * and to other controllers in CContext.Controllers. The domain rows are deleted next, and an
 * update signal for those domains is raised. Any exception stops the sequence, is logged, and its
 * message is put on the returned CResult.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using DorsaLix;
using TWS_Context;
using RaldaNo;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : TWS_Interfaces.IAdminController
    {
        /// <summary>
        /// Every guid list is read before any deletion starts, so each list reflects the records as
        /// they stood when the call began.
        /// </summary>
        public CResult DeleteDomains(string[] guidsDomains)
        {
            CResult ret = new CResult();
            try
            {
                // Only contacts flagged IsUser are collected, so contacts of the domain without
                // that flag are not passed to the contact deletion below.
                string[] guidsContacts = CContext.Database.Queryable<CContact>().Where(x => guidsDomains.Contains(x.DomainGuid) && x.IsUser).Select(x => x.Guid).ToArray();
                string[] guidsDirectories = (from x in CContext.Database.Queryable<CDirectory>() where guidsDomains.Contains(x.DomainGuid) select x.Guid).ToArray();
                string[] guidsPhoneQueues = CContext.Database.Queryable<CPhoneQueue>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsGroups = CContext.Database.Queryable<CGroup>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsBotsGroups = CContext.Database.Queryable<CBotsGroup>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsIntercomGroups = CContext.Database.Queryable<CIntercomGroup>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsCallbackGroups = CContext.Database.Queryable<CCallbackGroup>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsScripts = CContext.Database.Queryable<CScript>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsDialingPlans = CContext.Database.Queryable<CDialingPlan>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsPbxLinks = CContext.Database.Queryable<CPbxLink>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsServersA5000 = CContext.Database.Queryable<CDirectoryServerA5000>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsServersIntelligate = CContext.Database.Queryable<CDirectoryServerIntelligate>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsEmailConfigurations = CContext.Database.Queryable<CEmailConfiguration>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                string[] guidsRccConnections = CContext.Database.Queryable<CRccConnection>().Where(x => guidsDomains.Contains(x.DomainGuid)).Select(x => x.Guid).ToArray();
                // Targeted parameters are matched on GuidWho rather than DomainGuid, so only
                // parameters aimed directly at one of the domains are picked up.
                string[] guidsTargetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where(x => guidsDomains.Contains(x.GuidWho)).Select(x => x.Guid).ToArray();
                // An authorization is taken if either its what-side or its who-side belongs to one
                // of the domains.
                string[] guidsAuthorizations = CContext.Database.Queryable<CAuthorization>().Where(x => guidsDomains.Contains(x.GuidWhatDomainGuid) || guidsDomains.Contains(x.GuidWhoDomainGuid)).Select(x => x.Guid).ToArray();
                //Delete dependent tables
                DeletePhoneQueues(guidsPhoneQueues);
                // Dependent records are removed before the domain rows, and contacts, dialing
                // plans, parameters and authorizations are handed to their own controllers instead
                // of being deleted here.
                DeleteGroups(guidsGroups);
                DeleteBotsGroups(guidsBotsGroups);
                DeleteIntercomGroups(guidsIntercomGroups);
                DeleteCallbackGroups(guidsCallbackGroups);
                DeleteScripts(guidsScripts);
                DeletePbxLinks(guidsPbxLinks);
                DeleteDirectoryServersA5000(guidsServersA5000);
                DeleteDirectoryServersIntelligate(guidsServersIntelligate);
                DeleteEmailConfigurations(guidsEmailConfigurations);
                DeleteRccConnections(guidsRccConnections);
                DeleteDirectories(guidsDirectories);
                CContext.Controllers.Contacts.Delete(guidsContacts, true);
                CContext.Controllers.DialingPlan.Delete(guidsDialingPlans);
                CContext.Controllers.Parameters.DeleteTargetedParameters(guidsTargetedParameters);
                CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);
                //Delete Domain
                ret = CContext.Database.Delete<CDomain>(guidsDomains, 10000);
                // Reached only if every step above ran without throwing.
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Domains, guidsDomains);
            }
            catch (Exception e)
            {
                // Deletions that already finished stay done; ret is either the fresh CResult or
                // the domain deletion result, now carrying the exception message.
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }
    }
}
