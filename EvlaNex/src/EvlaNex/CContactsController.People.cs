/*
 * Deletes contacts, with extra cleanup when they are users, and reads contacts grouped by person.
 * A user delete gathers linked targeted parameters and authorizations first, then clears directory
 * groups, licences, authorizations, parameters, collaborative groups and rules before the contact
 * rows themselves are deleted and reindexed. Reads query CContact rows, drop those flagged by the
 * newsletter confidentiality check and merge them with MergeContacts. The per-user reads also
 * filter by authorized directories, apply personal contacts and drop unauthorized presences.
 * Failures are logged: deletes report them in CResult.ErrorMessage, and reads return null.
 */
using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        public CResult Delete(string[] guidsContacts, bool areUsers = false)
        {
            CResult ret = new CResult();
            try
            {
                // If guidsContacts are Users, then remove them from LDAP / AD and delete their Puzzle account.
                if (areUsers)
                {
                    CLogger.Debug("- Deletes Users from DIrectories & Authorizations. {0} Users.", guidsContacts?.Length ?? 0);

                    // Targeted parameters and authorizations are looked up before anything is
                    // removed, so their guids are known for the delete calls below.
                    CTargetedParameter[] targetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where(tp => guidsContacts.Contains(tp.GuidWho)).ToArray();
                    string[] targetedParameterGuids = targetedParameters.Select(tp => tp.Guid).ToArray();

                    // An authorization is included if the user is either its GuidWho or its
                    // GuidWhat.
                    CAuthorization[] allAuthorizations = CContext.Database.Queryable<CAuthorization>()
                        .Where(a => guidsContacts.Contains(a.GuidWho) || guidsContacts.Contains(a.GuidWhat))
                        .ToArray();
                    string[] authorizationGuids = allAuthorizations.Select(a => a.Guid).ToArray();

                    // Remove From Directory
                    CContext.Controllers.Admin.RemoveUsersFromGroup(guidsContacts, null);
                
                    // Remove User License
                    CContext.Database.Delete<CUserLicence>(guidsContacts, 10000);
                    
                    CContext.Controllers.Authorizations.DeleteAuthorizations(authorizationGuids);

                    CContext.Controllers.Parameters.DeleteTargetedParameters(targetedParameterGuids);

                    CContext.Controllers.GroupCollab.DeleteUsersFromAllGroups(guidsContacts);

                    // The update is signalled only after the authorizations are deleted.
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Authorizations, guidsContacts);
                    
                    // A failure in rule cleanup is logged and swallowed, so the contact rows are
                    // still deleted.
                    try
                    {
                        // Remove From Rules & remove all rules.
                        CContext.Controllers.Rules.DeleteUsersRulesAndProfiles(guidsContacts);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error("-DeleteContacts IsUSer Rules deletes failed.");
                        CLogger.Error(ex);
                    }
                }
                
                
                // This check skips the contact delete for an empty array.
                if (guidsContacts != null && guidsContacts.Length > 0)
                {
                    // Remove Contact
                    ret = CContext.Database.Delete<CContact>(guidsContacts, this.deleteBatchSize);
                    // ThrowIfError turns a failed database result into an exception, so the outer
                    // catch logs it and writes its message into ret.
                    ret.ThrowIfError();
                }
                
                // Each deleted guid is reindexed one by one after the rows are gone.
                foreach (string guidContact in guidsContacts)
                    IndexContact(guidContact);
            }
            catch (Exception ex)
            {
                // The message goes into ret, which is either the fresh result or the one returned
                // by the database delete.
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return ret;
        }

        public CResult DeleteDisabledUsers(string guidDomain)
        {
            CResult ret = new CResult();
            try
            {
                // This selects users in the domain whose UserInfos.Enabled is false.
                string[] guids = CContext.Database.Queryable<CContact>()
                    .Where(c => c.IsUser && !c.UserInfos.Enabled && c.DomainGuid == guidDomain)
                    .Select(c => c.Guid)
                    .ToArray();

                // The deletion runs as a user delete, so directory, licence, authorization and
                // rule cleanup all run. An empty result still goes through Delete.
                return this.Delete(guids, true);
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return ret;
        }

        public CContact[] GetByPerson(string guidUser, string guidPerson)
        {
            try
            {
                // Authorizations Filter
                string[] viewGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);
                // Only contacts whose directory the user is authorized to view are kept.
                var ret = CContext.Database.Queryable<CContact>().Where(c => c.PersonGuid == guidPerson && viewGuids.Contains(c.DirectoryInfos.DirectoryGuid)).ToList();
                // Contacts that fail the confidentiality check for this user and person are
                // removed from the list.
                ret.RemoveAll(c => this._isNewsletterContactConfidentiality(guidUser, guidPerson, c));
                return ret.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        public CContact GetPerson(string guidUser, string guidPerson)
        {
            // GetPerson gets the first entry of the merged result, or null when GetPeople failed
            // or found nothing.
            var x = this.GetPeople(guidUser, new[] {guidPerson});
            if (x == null || x.Length == 0)
                return null;
            return x[0];
        }

        public CContact[] GetPeople(string guidUser, string[] guidsPeople, CPersonalContact[] personalContacts = null)
        {
            try
            {
                // Authorizations Filter
                string[] viewGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);
                var ret = CContext.Database.Queryable<CContact>()
                    .Where(c => guidsPeople.Contains(c.PersonGuid) && viewGuids.Contains(c.DirectoryInfos.DirectoryGuid)).ToList();
                // Each contact is checked against its own PersonGuid, because several people can
                // be requested at once.
                ret.RemoveAll(c => this._isNewsletterContactConfidentiality(guidUser, c.PersonGuid, c));

                // The order is merge, then personal contacts, then presence filtering, so the
                // later steps work on merged contacts.
                CContact[] mergedContacts = this.MergeContacts(ret);

                mergedContacts = this.ApplyPersonalContacts(guidUser, mergedContacts, personalContacts);

                CContext.Controllers.Authorizations.DropUnauthorizedPresences(guidUser, mergedContacts);
                return mergedContacts;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        public CContact GetPersonForAdmin(string guidDomain, string guidPerson)
        {
            var x = this.GetPeopleForAdmin(guidDomain, new[] {guidPerson});
            if (x == null || x.Length == 0)
                return null;
            return x[0];
        }

        /// <summary>
        /// Accessing Any Contact
        /// </summary>
        public CContact[] GetPeopleForAdmin(string guidDomain, string[] guidsPeople)
        {
            try
            {
                // There is no authorization filter here. Contacts are limited only to the given
                // domain.
                var ret = CContext.Database.Queryable<CContact>()
                    .Where(c => guidsPeople.Contains(c.PersonGuid) && c.DomainGuid == guidDomain).ToList();

                // The confidentiality check still runs, but no user or person guid is supplied to
                // it.
                ret.RemoveAll(c => this._isNewsletterContactConfidentiality(string.Empty, string.Empty, c));
                return this.MergeContacts(ret);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Normalization is delegated to the dialing plan controller, using the given district.
        /// </summary>
        private string NormalizeNumber(string rawNumber, string district)
        {
            return CContext.Controllers.DialingPlan.NormalizeNumberForReverse(rawNumber, district);
        }
    }
}
