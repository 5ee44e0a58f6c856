/*
 * Publishes the administration operations of the platform as web service methods, each a thin
 * wrapper that forwards its arguments to a controller on CContext.Controllers or queries
 * CContext.Database directly. Nearly every method wraps its call in try/catch, logs the exception
 * through CLogger.Error, and hands the caller a neutral value instead of a fault: null for
 * objects, -10 or -1 for status codes, or a CResult carrying the exception message. Delete and
 * link methods call ThrowIfError so that a controller failure lands in the same catch and becomes
 * -10. The user-listing methods share one pipeline: count, optional search filter, an ordering
 * built from property paths, and page-based Skip/Take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Web;
using System.Web.Services;
using System.ServiceModel;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using TWS_Factory;
using RaldaNo;
using TWS_Interfaces;
using System.Reflection;
using System.Dynamic;

namespace TWS_AdminWebSvc
{
    /// <summary>
    /// The WCF service behavior only sets the namespace used in the generated service description;
    /// the class also derives from WebService, so members marked WebMethod are published through
    /// ASP.NET web service handling as well.
    /// </summary>
    [ServiceBehavior(Namespace = "http://telvirex.fr")]
    public class TWS_AdminWebSvc : WebService, IAdminService
    {
        /// <summary>
        /// ASP.NET web services create a new instance of the class for each call, so this
        /// constructor runs before the target method on every request.
        /// </summary>
        public TWS_AdminWebSvc()
        {
            // The factory is initialised before any controller on CContext is reached by the web
            // methods below.
            CFactory.Init();
        }

        void DoPs()
        {
        }

        void DoPs(string userGuid)
        {
        }



        void DoPs(bool verifyResult)
        {
        }



        void DoPs(CAdminUser adminUser)
        {
        }

        /// ***** LOGIN *****
        #region Login
        [WebMethod(EnableSession = true)]
        public CAdminUser TWS_CheckAdminUser(string username, string password)
        {
            try
            {
                // The controller's CResult is unwrapped without ThrowIfError, so a failed check
                // returns whatever Result the controller left in it rather than going through the
                // catch.
                CResult<CAdminUser> result = CContext.Controllers.Admin.CheckAdminUser(username, password);
                DoPs(result.Result);
                return result.Result;
            }
            catch (Exception e)
            {
                // Every wrapper in this file ends this way: the exception is logged and the caller
                // gets a plain value, here null, so clients never see a SOAP fault from these
                // bodies.
                CLogger.Error(e);
                return null;
            }
        }
        #endregion

        /// ***** ADMIN USER *****
        #region AdminUser
        [WebMethod(EnableSession = true)]
        public CAdminUser[] TWS_GetAllAdminUsers()
        {
            try
            {
                // Returns the controller's array as is; on any exception the caller receives null,
                // which clients must tell apart from an empty array.
                return CContext.Controllers.Admin.GetAllAdminUsers();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CAdminUser TWS_SaveAdminUser(CAdminUser adminUser)
        {
            try
            {
                DoPs(true);
                // Only the saved object is returned; an error carried in the CResult is not raised
                // here, so the caller sees its Result, not a failure code.
                return CContext.Controllers.Admin.SaveAdminUser(adminUser).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteAdminUsers(string[] guidsAdminUsers)
        {
            try
            {
                // ThrowIfError turns a failed delete into an exception, which sends control to the
                // catch and makes the method return -10 instead of 0.
                CContext.Controllers.Admin.DeleteAdminUsers(guidsAdminUsers).ThrowIfError();
                // 0 means the whole batch was accepted by the controller.
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                // -10 is the shared code in this file for a failure raised inside the try, whether
                // thrown by the controller or by ThrowIfError.
                return -10;
            }
        }
        #endregion

        /// ***** COMPANY *****
        #region Company
        [WebMethod(EnableSession = true)]
        public CCompany[] TWS_GetAllCompanies()
        {
            try
            {
                DoPs(true);
                // Returns all companies with no filter argument.
                return CContext.Controllers.Admin.GetCompanies();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CCompany TWS_SaveCompany(CCompany company)
        {
            try
            {
                DoPs(true);
                // The saved company is read from Result without checking the CResult for an error.
                return CContext.Controllers.Admin.SaveCompany(company).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteCompanies(string[] guidsCompanies)
        {
            try
            {
                DoPs(true);
                // Same pattern as TWS_DeleteAdminUsers: an error result throws and maps to -10.
                CContext.Controllers.Admin.DeleteCompanies(guidsCompanies).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }


        [WebMethod(EnableSession = true)]
        public CCompany TWS_GetCompanyByGuid(string guidCompany)
        {
            try
            {
                DoPs(true);
                // Unlike the save methods, this lookup checks the CResult before reading Result.
                CResult<CCompany> result = CContext.Controllers.Admin.GetCompanyByGuid(guidCompany);
                // A lookup error is raised here, so the caller gets null through the catch rather
                // than a partially filled result.
                result.ThrowIfError();
                return result.Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        #endregion

        /// ***** DOMAIN *****
        #region Domain
        [WebMethod(EnableSession = true)]
        public CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix)
        {
            try
            {
                DoPs();
                // Creation goes through the SaveDomain overload that also takes the four dialing
                // plan settings, so a new domain is stored together with its dialing plan values
                // in one controller call.
                return CContext.Controllers.Admin.SaveDomain(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }



        [WebMethod(EnableSession = true)]
        public CDomain TWS_SaveDomain(CDomain domain)
        {
            try
            {
                DoPs();
                // The single-argument SaveDomain overload is used here, so no dialing plan values
                // are passed when an existing domain is saved.
                return CContext.Controllers.Admin.SaveDomain(domain).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDomain[] TWS_GetDomainsByCompany(string guidCompany)
        {
            try
            {
                DoPs(guidCompany);
                // Returns the domains whose company matches the given guid, or null on any
                // exception.
                return CContext.Controllers.Admin.GetDomainsByCompany(guidCompany);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteDomains(string[] guidsDomains)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteDomains(guidsDomains).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** GROUP *****
        #region Group
        [WebMethod(EnableSession = true)]
        public CGroup[] TWS_GetGroupsByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the groups of one domain; null on exception.
                return CContext.Controllers.Admin.GetGroupsByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CGroup TWS_SaveGroup(CGroup group)
        {
            try
            {
                DoPs();
                // The saved group is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveGroup(group).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteGroups(string[] guidsGroups)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteGroups(guidsGroups).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** USER *****
        #region User
        [WebMethod(EnableSession = true)]
        public CToken TWS_GetTokenByUser(string guidUser)
        {
            try
            {
                DoPs();
                // Reads through the Tokens controller rather than Admin; null on exception.
                return CContext.Controllers.Tokens.GetTokenByUser(guidUser);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CContact[] TWS_GetUsersByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // The trailing true is passed through to the Contacts controller unchanged.
                return CContext.Controllers.Contacts.GetByDomain(guidDomain, true);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink)
        {
            try
            {
                DoPs(guidDomain);
                // Queries the store directly: only contacts of the domain flagged IsUser that own
                // at least one device on the given PBX link, all materialised with ToArray.
                return (CContext.Database.Queryable<CContact>()).Where(t => t.DomainGuid == guidDomain && t.IsUser == true && t.Devices.Any(d => d.PbxLinkGuid == guidPbxLink)).ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                // This method returns an empty array on error, unlike most list methods here that
                // return null.
                return new CContact[0];
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_CountUsersByDomain(string guidDomain)
        {
            try
            {
                // Counts user contacts of the domain directly in the store, without loading them.
                return (CContext.Database.Queryable<CContact>()).Count(t => t.DomainGuid == guidDomain && t.IsUser == true); ;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                // -1 is the error value here, so callers can tell it from a valid count of 0.
                return -1;
            }
        }

        [WebMethod(EnableSession = true)]
        public CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Only the first contact matching the device number is returned; FirstOrDefault
                // gives null when none match.
                return CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, guidDomain, true).FirstOrDefault();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CContact TWS_GetUserByUserName(string userName, string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // The first contact with that username in the domain, or null when none match.
                return CContext.Controllers.Contacts.GetByUserName(userName, guidDomain).FirstOrDefault();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CContact TWS_SaveUser(CContact user)
        {
            try
            {
                DoPs();
                // existUser stays null for a new user, which sends the incoming object straight to
                // Save below.
                CContact existUser = null;
                // A blank or whitespace Guid marks a new user, so no lookup is done.
                if (!string.IsNullOrWhiteSpace(user.Guid))
                {
                   // The stored contact is loaded so that the update is applied onto it and fields
                   // not copied below keep their stored values.
                   existUser = (CContext.Database.Queryable<CContact>()).Where(t => t.Guid == user.Guid).FirstOrDefault();
                }

                // When no stored contact has that Guid, the incoming user is saved as given.
                if (existUser != null)
                {
                    // The contact fields are copied one by one from the incoming user onto the
                    // stored contact; collections such as Devices and Phones are replaced as whole
                    // references, not merged.
                    existUser.Firstname = user.Firstname;
                    existUser.Lastname = user.Lastname;
                    existUser.Company = user.Company;
                    existUser.IsUser = user.IsUser;
                    existUser.Devices = user.Devices;
                    existUser.Phones = user.Phones;
                    existUser.Emails = user.Emails;
                    existUser.Addresses = user.Addresses;
                    existUser.Customs = user.Customs;
                    existUser.Urls = user.Urls;
                    existUser.DomainGuid = user.DomainGuid;
                    // A stored contact may have no UserInfos yet, so one is created before its
                    // fields are set.
                    if (existUser.UserInfos == null)
                    {
                        existUser.UserInfos = new CUserInfos();
                    }
                    // These reads assume the incoming user carries UserInfos; a null UserInfos
                    // throws here and the method returns null through the catch.
                    existUser.UserInfos.Culture = user.UserInfos.Culture;
                    existUser.UserInfos.Enabled = user.UserInfos.Enabled;
                    existUser.UserInfos.Init = user.UserInfos.Init;
                    existUser.UserInfos.Ip = user.UserInfos.Ip;
                    existUser.UserInfos.Password = user.UserInfos.Password;
                    existUser.UserInfos.Type = user.UserInfos.Type;
                    existUser.UserInfos.Username = user.UserInfos.Username;
                    existUser.UserInfos.VoiceMailPassword = user.UserInfos.VoiceMailPassword;
                    existUser.UserInfos.CloudInfo = user.UserInfos.CloudInfo;
                    existUser.UserInfos.GuidOnExternalPbx = user.UserInfos.GuidOnExternalPbx;

                    // From here on the merged stored contact is what gets saved.
                    user = existUser;
                }
                // Saves either the merged stored contact or the new incoming one; the true flag is
                // passed through to the controller unchanged.
                return CContext.Controllers.Contacts.Save(user, true).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CContact TWS_SaveContact(CContact contact)
        {
            try
            {
                DoPs();
                // Unlike TWS_SaveUser, the contact is saved exactly as received, with no merge
                // onto a stored copy.
                return CContext.Controllers.Contacts.Save(contact, true).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteUsers(string[] guidsUsers)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Contacts.Delete(guidsUsers, true).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteDisabledUsers(string guidDomain)
        {
            try
            {
                DoPs();
                // Removes the disabled users of one domain through the controller; an error result
                // becomes -10.
                CContext.Controllers.Contacts.DeleteDisabledUsers(guidDomain).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Has no WebMethod attribute, so ASP.NET web service handling does not publish it; it is
        /// reached only through other callers of the class.
        /// </summary>
        public int TWS_DisableUsers(string guidDomain)
        {
            try
            {
                DoPs();
                // Sets the enabled state of all users of the domain in one database call, with
                // false here.
                CContext.Database.SetEnableUsersByDomain(guidDomain, false);
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Mirror of TWS_DisableUsers: also without WebMethod, and it passes true to the same
        /// database call.
        /// </summary>
        public int TWS_EnableUsers(string guidDomain)
        {
            try
            {
                DoPs();
                CContext.Database.SetEnableUsersByDomain(guidDomain, true);
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public string[] TWS_GetUsersGuidsByGroup(string guidGroup)
        {
            try
            {
                DoPs();
                // Returns the user guids linked to the group, or null on exception.
                return CContext.Controllers.Admin.GetUsersGuidsByGroup(guidGroup);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public string[] TWS_GetGroupsGuidsByUser(string guidUser)
        {
            try
            {
                DoPs();
                // Returns the group guids linked to the user, or null on exception.
                return CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUser);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            try
            {
                DoPs();
                // The CResult is inspected here instead of thrown, so that one specific failure
                // can be reported with its own code.
                CResult result = CContext.Controllers.Admin.AddUsersToGroup(guidsUsers, guidGroup);
                if (result.Ok)
                    return 0;
                // A failure whose message equals the enum member's name is reported as that
                // member's integer value, so callers can tell an existing link from other
                // failures.
                if (result.ErrorMessage == EError.EE_AlreadyExist.ToString())
                    return Convert.ToInt32(EError.EE_AlreadyExist);
                // Any other controller failure gives -1, while an exception gives -10 through the
                // catch.
                return -1;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_AddUserToGroups(string guidUser, string[] guidsGroups)
        {
            try
            {
                DoPs();
                // Same status mapping as TWS_AddUsersToGroup, with one user and many groups.
                CResult result = CContext.Controllers.Admin.AddUserToGroups(guidUser, guidsGroups);

                // 0 on success, the already-exists enum value, -1 for other failures, -10 on
                // exception.
                if (result.Ok)
                    return 0;
                if (result.ErrorMessage == EError.EE_AlreadyExist.ToString())
                    return Convert.ToInt32(EError.EE_AlreadyExist);
                return -1;

            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.RemoveUsersFromGroup(guidsUsers, guidGroup).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.RemoveUserFromGroups(guidUser, guidsGroups).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** DEVICE *****
        #region Device
        public CDevice[] TWS_GetDevicesByDomain(string guidDomain)
        {
            try
            {
                // Has no WebMethod attribute; it forwards the domain guid to the controller and
                // returns null on exception.
                return CContext.Controllers.Admin.GetDevicesByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        public CResult<CDevice> TWS_SaveDevice(CDevice device)
        {
            // The result is created before the try so that an exception still has a CResult to
            // carry its message back.
            CResult<CDevice> result = new CResult<CDevice>();
            try
            {
                // On success the controller's own CResult replaces the empty one, including any
                // error it carries.
                result = CContext.Controllers.Admin.SaveDevice(device);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                // The exception becomes an error message in the returned result instead of a null
                // return.
                result.ErrorMessage = e.Message;
            }
            return result;
        }
        #endregion

        /// ***** DIRECTORY *****
        #region Directory
        [WebMethod(EnableSession = true)]
        public CDirectory[] TWS_GetUserImportsByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the import directories of the domain, or null on exception.
                return CContext.Controllers.Admin.GetUserImportsByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the directories of the domain, or null on exception.
                return CContext.Controllers.Admin.GetDirectoriesByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDirectory TWS_SaveDirectory(CDirectory directory)
        {
            try
            {
                DoPs();
                // The saved directory is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveDirectory(directory).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDirectory TWS_SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension)
        {
            try
            {
                DoPs();
                // The raw file bytes and the file extension are passed to the controller along
                // with the directory, so the source file is stored in the same save.
                return CContext.Controllers.Admin.SaveDirectoryWithSource(directory, dataFile, fileExtension).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteDirectories(string[] guidsDirectories)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteDirectories(guidsDirectories).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDirectory TWS_GetDirectoryByGuid(string guidDirectory)
        {
            // Declared before the try so that the method has a single return: null on exception or
            // the controller's value otherwise.
            CDirectory result = null;
            try
            {
                DoPs();
                result = CContext.Controllers.Admin.GetDirectoryByGuid(guidDirectory);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return result;
        }

        [WebMethod(EnableSession = true)]
        public CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid)
        {
            // Created up front so that an exception can still be reported inside a CResult.
            CResult<bool> result = new CResult<bool>();
            try
            {
                // On success the controller's result, including its own error state, replaces the
                // empty one.
                result = CContext.Controllers.Admin.GetGoogleAppsFile(guidDirectory, domainGuid);
            }
            catch (Exception e)
            {
                // The exception message is copied into the result so that the caller sees why the
                // call failed.
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return result;
        }
        #endregion

        /// ***** APPLICATION *****
        #region Application
        [WebMethod(EnableSession = true)]
        public CApplication[] TWS_GetAllApplications()
        {
            try
            {
                // Returns every application record, including the ones TWS_GetClientApplications
                // filters out.
                return CContext.Controllers.Admin.GetAllApplications();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CApplication[] TWS_GetClientApplications()
        {
            try
            {
                // A new list is built from the controller's array so that entries can be removed
                // without touching that array.
                List<CApplication> result = new List<CApplication>(CContext.Controllers.Admin.GetAllApplications());
                // Each line removes the first entry with that exact short name; when none matches,
                // FirstOrDefault gives null and List.Remove(null) just returns false, so missing
                // names are harmless.
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Bot"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Queue"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Quickview"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Admin"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Server"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Info"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Service"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Phone State"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Debug"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Intercom"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Collaboration"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Licences Reporting"));
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS User Reporting"));
                // Because each line removes only one match, repeating a name removes a second
                // entry with that name if one exists.
                result.Remove(result.FirstOrDefault(t => t.ShortName == "TWS Licences Reporting"));
                // What remains is every application not named in the lines above.
                return result.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CApplication TWS_SaveApplication(CApplication application)
        {
            try
            {
                DoPs(true);
                // The saved application is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveApplication(application).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteApplications(string[] guidsApplications)
        {
            try
            {
                DoPs(true);
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteApplications(guidsApplications).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public CApplication TWS_GetApplicationByShortName(string shortName)
        {
            try
            {
                DoPs();
                // Returns the application with that short name, or null on exception.
                return CContext.Controllers.Admin.GetApplicationByShortName(shortName);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }
        #endregion

        /// ***** BOTSGROUP *****
        #region BotsGroup
        [WebMethod(EnableSession = true)]
        public CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Looks up the bots group by application short name within one domain.
                return CContext.Controllers.Admin.GetBotsGroupByApplicationShortName(applicationShortName, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup)
        {
            try
            {
                DoPs();
                // The saved bots group is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveBotsGroup(botsGroup).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteBotsGroups(string[] guidsBotsGroups)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteBotsGroups(guidsBotsGroups).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** PHONEQUEUE *****
        #region PhoneQueue
        [WebMethod(EnableSession = true)]
        public CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the phone queues of the domain, or null on exception.
                return CContext.Controllers.Admin.GetPhoneQueuesByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue)
        {
            try
            {
                DoPs();
                // The saved queue is taken from Result without an error check.
                return CContext.Controllers.Admin.SavePhoneQueue(phoneQueue).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeletePhoneQueues(string[] guidsPhoneQueues)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeletePhoneQueues(guidsPhoneQueues).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** SCRIPT *****
        #region Script
        [WebMethod(EnableSession = true)]
        public CScript[] TWS_GetScriptsByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the scripts of the domain, or null on exception.
                return CContext.Controllers.Admin.GetScriptsByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CScript TWS_SaveScript(CScript script)
        {
            try
            {
                DoPs();
                // The saved script is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveScript(script).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteScripts(string[] guidsScripts)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteScripts(guidsScripts).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** COLLABORATIONSERVER *****
        #region CollaborationServer
        [WebMethod(EnableSession = true)]
        public CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the collaboration servers of the domain, or null on exception.
                return CContext.Controllers.Admin.GetCollaborationServersByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer)
        {
            try
            {
                // Looks up one server by guid; no domain argument is involved.
                return CContext.Controllers.Admin.GetCollaborationServerByGuid(guidCollaborationServer);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer)
        {
            try
            {
                DoPs();
                // The saved server is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveCollaborationServer(collaborationServer).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteCollaborationServers(guidsCollaborationServers).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** APPOINTEDINTERCOMSERVER *****
        #region IntercomGroup
        [WebMethod(EnableSession = true)]
        public CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the intercom groups of the domain, or null on exception.
                return CContext.Controllers.Admin.GetIntercomGroupsByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CIntercomGroup TWS_SaveIntercomGroup(CIntercomGroup intercomGroup)
        {
            try
            {
                DoPs();
                // The saved intercom group is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveIntercomGroup(intercomGroup).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteIntercomGroups(guidsIntercomGroups).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** MAILSERVER *****
        #region MailServer
        [WebMethod(EnableSession = true)]
        public CMailServer[] TWS_GetMailServersByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the mail servers of the domain, or null on exception.
                return CContext.Controllers.Admin.GetMailServersByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CMailServer TWS_SaveMailServer(CMailServer mailServer)
        {
            try
            {
                DoPs();
                // The saved mail server is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveMailServer(mailServer).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteMailServers(string[] guidsMailServers)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteMailServers(guidsMailServers).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** SMSPROVIDER *****
        #region SmsProvider
        [WebMethod(EnableSession = true)]
        public CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the SMS providers of the domain, or null on exception.
                return CContext.Controllers.Admin.GetSmsProvidersByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider)
        {
            try
            {
                DoPs();
                // The saved provider is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveSmsProvider(smsProvider).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteSmsProviders(string[] guidsSmsProviders)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteSmsProviders(guidsSmsProviders).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** DIALINGPLAN *****
        #region DialingPlan
        [WebMethod(EnableSession = true)]
        public CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Uses the DialingPlan controller with a false flag passed through unchanged; it
                // returns a single plan, where TWS_GetDialingPlansByDomain returns all of them.
                return CContext.Controllers.DialingPlan.GetByDomain(guidDomain, false);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns every dialing plan of the domain.
                return CContext.Controllers.DialingPlan.GetAllByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid)
        {
            try
            {
                DoPs(guidDomain);
                // The query filters on the plan guid alone; guidDomain is not part of the filter,
                // so a plan from any domain with that guid is returned.
                return CContext.Database.Queryable<CDialingPlan>().Where(t => t.Guid == guid).FirstOrDefault();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan)
        {
            try
            {
                DoPs();
                // The saved plan is taken from Result without an error check.
                return CContext.Controllers.DialingPlan.Save(dialingPlan).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteDialingPlans(string[] guidsDialingPlans)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.DialingPlan.Delete(guidsDialingPlans).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content)
        {
            try
            {

                DoPs();
                // The controller's own integer status is returned unchanged; only an exception
                // turns it into -10.
                return CContext.Controllers.DialingPlan.ImportDialingPlanRules(guidDomain, type, content);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type)
        {
            try
            {
                DoPs();
                // Like the import, the controller's integer is returned as is, and only an
                // exception gives -10.
                return CContext.Controllers.DialingPlan.ExportDialingPlanRules(guidDomain, type);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;

            }
        }

        [WebMethod(EnableSession = true)]
        public string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true)
        {
            try
            {
                // All arguments, including the cache flag that defaults to true, go straight to
                // the controller; the normalized number string is returned, or null on exception.
                return CContext.Controllers.DialingPlan.NormalizeNumberByDialingPlan(guidDomain, guidDialingPlan, number, type, direction, useCache);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;

            }
        }

        #endregion

        /// ***** PBXLINK *****
        #region PbxLink
        [WebMethod(EnableSession = true)]
        public CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the PBX links of the domain, or null on exception.
                return CContext.Controllers.Admin.GetPbxLinksByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol)
        {
            try
            {
                DoPs(guidDomain);
                // Narrows the domain's PBX links to one protocol inside the controller.
                return CContext.Controllers.Admin.GetPbxLinksByProtocol(guidDomain, protocol);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CPbxLink TWS_SavePbxLink(CPbxLink pbxLink)
        {
            try
            {
                DoPs();
                // The saved link is taken from Result without an error check.
                return CContext.Controllers.Admin.SavePbxLink(pbxLink).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeletePbxLinks(string[] guidsPbxLinks)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeletePbxLinks(guidsPbxLinks).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Has no WebMethod attribute, so it is not published as a web operation.
        /// </summary>
        public string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink)
        {
            try
            {
                DoPs();
                CResult<string[]> result = CContext.Controllers.Admin.GetUsernamesUsedPbxLink(guidPbxLink);
                // Checked before Result is read, so a controller error yields null through the
                // catch.
                result.ThrowIfError();
                return result.Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }
        #endregion

        /// ***** TELENORLINK *****
        #region TelenorLink
        [WebMethod(EnableSession = true)]
        public CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the links of this kind for the domain, or null on exception.
                return CContext.Controllers.Admin.GetTelenorLinksByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink)
        {
            try
            {
                DoPs();
                // The saved link is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveTelenorLink(telenorLink).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteTelenorLinks(guidsTelenorLinks).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** CALLBACKGROUP *****
        #region CallbackGroup
        [WebMethod(EnableSession = true)]
        public CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the callback groups of the domain, or null on exception.
                return CContext.Controllers.Admin.GetCallbackGroupsByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CCallbackGroup TWS_SaveCallbackGroup(CCallbackGroup callbackGroup)
        {
            try
            {
                DoPs();
                // The saved callback group is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveCallbackGroup(callbackGroup).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteCallbackGroups(guidsCallbackGroups).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** AUTHORIZATION *****
        #region Authorization
        [WebMethod(EnableSession = true)]
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain)
        {
            try
            {
                DoPs();
                // Passes the target type and guid, the accepted holder types and the domain to the
                // Authorizations controller and returns its light records.
                return CContext.Controllers.Authorizations.GetAuthorizedMiniDataBySomething(guidWhatType, guidWhat, guidWhoTypes, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_AddAuthorizations(CAuthorization[] authorizations)
        {
            // Created before the try so that the status mapping below also runs after an
            // exception.
            CResult result = new CResult();
            try
            {
                 DoPs();
                 // The false flag is passed through to the controller unchanged.
                 result = CContext.Controllers.Authorizations.AddAuthorizations(authorizations, false);
            }
            catch (Exception e)
            {
                // The exception is folded into the result instead of returning early, so both
                // paths share the mapping below.
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            // 0 on success, the already-exists enum value for that specific failure, otherwise -1;
            // this method never returns -10.
            if (result.Ok)
                return 0;
            if (result.ErrorMessage == EError.EE_AlreadyExist.ToString())
                return Convert.ToInt32(EError.EE_AlreadyExist);
            return -1;
        }

        [WebMethod(EnableSession = true)]
        public int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType)
        {
            CResult result = new CResult();
            try
            {
                // Removes the authorizations that link each given holder guid to one target of the
                // given type.
                result = CContext.Controllers.Authorizations.RemoveAuthorizations(guidsWho, guidWhat, guidWhatType);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            // Any failure, from the controller or an exception, is reported as -10.
            if (!result.Ok)
                return -10;
            return 0;
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteAuthorizations(string[] guidsAuthorizations)
        {
            CResult result = new CResult();
            try
            {
                DoPs();
                // Deletes authorization records by their own guids, unlike
                // TWS_RemoveAuthorizations, which matches on holder and target.
                result = CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            // Any failure is reported as -10.
            if (!result.Ok)
                return -10;
            return 0;
        }
        #endregion

        /// ***** DIRECTORYSERVERA5000 *****
        #region DirectoryServerA5000
        [WebMethod(EnableSession = true)]
        public CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the directory servers of this type for the domain, or null on exception.
                return CContext.Controllers.Admin.GetDirectoryServersA5000ByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000)
        {
            try
            {
                DoPs();
                // The saved server is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveDirectoryServerA5000(directoryServerA5000).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteDirectoryServersA5000(guidsDirectoryServersA5000).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** DIRECTORYSERVERINTELLIGATE *****
        #region DirectoryServerIntelligate
        [WebMethod(EnableSession = true)]
        public CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the directory servers of this type for the domain, or null on exception.
                return CContext.Controllers.Admin.GetDirectoryServersIntelligateByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate)
        {
            try
            {
                DoPs();
                // The saved server is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveDirectoryServerIntelligate(directoryServerIntelligate).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteDirectoryServersIntelligate(guidsDirectoryServersIntelligate).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** RCCCONNECTION *****
        #region RccConnection
        [WebMethod(EnableSession = true)]
        public CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Returns the RCC connections of the domain, or null on exception.
                return CContext.Controllers.Admin.GetRccConnectionsByDomain(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection)
        {
            try
            {
                DoPs();
                // The saved connection is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveRccConnection(rccConnection).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteRccConnections(string[] guidsRccConnections)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteRccConnections(guidsRccConnections).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** EMAILCONFIGURATION *****
        #region EmailConfiguration
        [WebMethod(EnableSession = true)]
        public CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain)
        {
            try
            {
                DoPs(guidDomain);
                // Looks up the email configuration by application short name within one domain.
                return CContext.Controllers.Admin.GetEmailConfigurationByApplicationShortName(applicationShortName, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration)
        {
            try
            {
                DoPs();
                // The saved configuration is taken from Result without an error check.
                return CContext.Controllers.Admin.SaveEmailConfiguration(emailConfiguration).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations)
        {
            try
            {
                DoPs();
                // An error result throws and becomes -10.
                CContext.Controllers.Admin.DeleteEmailConfigurations(guidsEmailConfigurations).ThrowIfError();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** PARAMETER *****
        #region Parameter
        [WebMethod(EnableSession = true)]
        public string TWS_GetParameterDefaultValue(string parameterName)
        {
            try
            {
                // On success the default value is returned from inside the try; the final return
                // null is reached only after an exception.
                return CContext.Controllers.Parameters.GetDefaultValue(parameterName);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return null;
        }

        [WebMethod(EnableSession = true)]
        public CParameter[] TWS_GetParametersByApplication(string applicationShortName)
        {
            try
            {
                DoPs();
                // Returns the parameters attached to the application with that short name.
                return CContext.Controllers.Parameters.GetByApplication(applicationShortName);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CParameter TWS_SaveParameter(CParameter parameter)
        {
            try
            {
                DoPs();
                // The saved parameter is taken from Result without an error check.
                return CContext.Controllers.Parameters.Save(parameter).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// ***** PARAMETER *****
        #region TargtedParameter
        [WebMethod(EnableSession = true)]
        public CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain)
        {
            try
            {
                DoPs();
                // Returns the targeted overrides of one parameter within the domain.
                return CContext.Controllers.Parameters.GetTargetedParametersByParameter(guidParameter, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter)
        {
            try
            {
                DoPs();
                // The saved targeted parameter is taken from Result without an error check.
                return CContext.Controllers.Parameters.SaveTargetedParameter(targetedParameter).Result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters)
        {
            try
            {
                DoPs();
                // Returns the number of documents the delete affected, cast to int, rather than 0;
                // -10 still means an exception.
                return (int)CContext.Controllers.Parameters.DeleteTargetedParameters(guidsTargetedParameters).AffectedDocuments;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Has no WebMethod attribute; the returned CResult holds no error unless the controller
        /// call throws.
        /// </summary>
        public CResult TWS_SetParametersValuesForGroup(string guidGroup, CMiniParameter[] miniParameters)
        {
            CResult result = new CResult();
            try
            {
                // The controller call returns nothing checked here, so only an exception can mark
                // the result as failed.
                CContext.Controllers.Parameters.SetValuesForGroup(guidGroup, miniParameters);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Same shape as TWS_SetParametersValuesForGroup, for one parameter value on a parameters
        /// group.
        /// </summary>
        public CResult TWS_SetParameterValueForParametersGroup(string guidGroup, CMiniParameter miniParameter)
        {
            CResult result = new CResult();
            try
            {
                CContext.Controllers.Parameters.SetValueForParametersGroup(guidGroup, miniParameter);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }

            return result;
        }
        #endregion
        #endregion

        /// ***** Security & Licensing *****
        #region Security&Licensing
        public int TWS_RemotingTest()
        {
            try
            {
                // Returns the Security controller's integer as is; -10 on exception.
                return CContext.Controllers.Security.RemotingTest();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public CLicenceInfos[] TWS_GetLicencesStatus()
        {
            try
            {
                DoPs();
                // Returns the status of each licence, or null on exception.
                return CContext.Controllers.Security.GetLicencesStatus();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Plain WebMethod without session state, like the service management methods below.
        /// </summary>
        [WebMethod]
        public string TWS_GetDongleIdent()
        {
            try
            {
                // Returns the identifier reported by the Security controller, or null on
                // exception.
                return CContext.Controllers.Security.GetDongleIdent();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Has no WebMethod attribute; the licence text is handed to the controller and its integer
        /// status returned, -10 on exception.
        /// </summary>
        public int TWS_SaveLicenceFile(string content)
        {
            try
            {
                return CContext.Controllers.Security.SaveLicenceFile(content);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }
        #endregion

        /// ***** Services Management *****
        #region Services Management
        [WebMethod]
        public CTwsService[] TWS_GetServicesStatus()
        {
            try
            {
                // Returns the status of each service as reported by the controller, or null on
                // exception.
                return CContext.Controllers.Admin.GetServicesStatus();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod]
        public int TWS_StartService(string serviceName)
        {
            try
            {
                // Returns the controller's status for starting the named service; -10 on
                // exception.
                return CContext.Controllers.Admin.StartService(serviceName);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod]
        public int TWS_StopService(string serviceName)
        {
            try
            {
                // Returns the controller's status for stopping the named service; -10 on
                // exception.
                return CContext.Controllers.Admin.StopService(serviceName);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod]
        public void TWS_SetLocalAdminUser(string username, string domain, string password)
        {
            try
            {
                // The method returns void, so a failure is only logged and the caller cannot tell
                // it apart from success.
                CContext.Controllers.Admin.SetLocalAdminUser(username, domain, password);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        [WebMethod]
        public string TWS_GetConfigPath()
        {
            try
            {
                // Returns the configuration folder path held by CContext.
                return CContext.ConfigPath;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod]
        public string TWS_GetAdminMenu()
        {
            try
            {
                // The file name comes from a Parameter constant and is joined to the configuration
                // folder with the platform's separator; a missing or unreadable file returns null.
                return File.ReadAllText(CContext.ConfigPath + Path.DirectorySeparatorChar + Parameter.CSTAFFAdminMenu);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod]
        public string TWS_GetVersion()
        {
            try
            {
                // Same path building as TWS_GetAdminMenu, with the version file's constant; the
                // whole file text is returned.
                return File.ReadAllText(CContext.ConfigPath + Path.DirectorySeparatorChar + Parameter.CSTAFFVersion);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }
        #endregion

        /// ***** Misc *****
        #region Misc
        [WebMethod]
        public string[] TWS_GetHiddenItems(string guidDomain)
        {
            try
            {
                // Returns the hidden item names for the domain.
                return CContext.Controllers.Admin.GetHiddenItems(guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                // An empty array, not null, is the error value here.
                return new string[0];
            }
        }

        public CContactsList TWS_CreateContactsList(string userGuid, CContactsList contactsList)
        {
            try
            {
                // First throws when no user contact has that guid, which ends in the catch and a
                // null return.
                CContact user = CContext.Database.Queryable<CContact>().Where(t => t.Guid == userGuid && t.IsUser).First();
                // The contacts list is saved for the user loaded above, and the controller's saved
                // list is returned.
                return CContext.Controllers.ContactsLists.Save(user, contactsList);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        public CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons)
        {
            try
            {
                // Collects only the persons the controller actually added, in input order.
                List<CContact> result = new List<CContact>();
                // The owner must be a user contact; First throws and the method returns null when
                // it is not found.
                CContact user = CContext.Database.Queryable<CContact>().Where(t => t.Guid == userGuid && t.IsUser).First();
                foreach (string guidPerson in guidPersons)
                {
                    // Each person is added one at a time; a null return from the controller leaves
                    // that person out of the result without stopping the loop.
                    CContact person = CContext.Controllers.ContactsLists.AddPerson(user, guidContactsList, guidPerson);
                    if (person != null)
                    {
                        result.Add(person);
                    }
                }

                // A call with an empty guid array returns an empty array, not null.
                return result.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }
        #endregion

        [WebMethod(EnableSession = true)]
        public int TWS_InitDefaultData(ETwsVariant variant)
        {
            try
            {
                // The variant is passed to the controller and its integer status returned; -10 on
                // exception.
                return CContext.Controllers.Admin.InitDefaultData(variant);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod]
        public int TWS_InitAdminWebSvcIpAddrForCloud()
        {
            try
            {
                // Returns the controller's status as is; -10 on exception.
                return CContext.Controllers.Admin.InitAdminWebSvcIpAddrForCloud();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod(EnableSession = true)]
        public int TWS_KeepSessionAlive()
        {
            try
            {
                // Performs no other work and returns 0; the session-enabled call itself is what
                // the client relies on.
                DoPs();
                return 0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        [WebMethod]
        public object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain)
        {
            try
            {
                // The declared return type is object, so the controller's value is returned with
                // whatever type it has for the given type name.
                return CContext.Controllers.Admin.GetDefaultObject(typeName, parameter, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids)
        {
            try
            {
                DoPs();
                // Returns light records for the given guids of one type.
                return CContext.Controllers.Admin.GetMiniData(type, guids);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain)
        {
            try
            {
                DoPs();
                // Returns light records of every requested type in the domain.
                return CContext.Controllers.Admin.GetMiniDataByDomain(guidTypes, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain)
        {
            try
            {
                // Returns light records for whatever uses that device number in the domain.
                return CContext.Controllers.Admin.GetDeviceUse(deviceNumber, guidDomain);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress,
                int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix,
                string dialingPlanInternationalPrefix, string username, string encryptedPassword)
        {
            try
            {
                DoPs();
                // All ten setup values go to the controller in one call, which returns the
                // combined outcome object.
                return CContext.Controllers.Admin.RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public string TWS_GenerateLicencesReport()
        {
            try
            {
                // Returns the report text built by the Authorizations controller, or null on
                // exception.
                return CContext.Controllers.Authorizations.GenerateLicencesReport();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain)
        {
            try
            {
                // Results are gathered per requested type and concatenated in the order of
                // guidWhatTypes.
                List<CMiniData> result = new List<CMiniData>();

                // One query loads every authorization for this holder and domain whose target type
                // is in the list; the holder types are compared as int values.
                CAuthorization[] authorizations =
                    CContext.Database.Queryable<CAuthorization>().Where(t => ((int)t.GuidWhoType == (int)guidWhoType) && (t.GuidWho == guidWho) && guidWhatTypes.Contains(t.GuidWhatType) && t.GuidWhoDomainGuid == guidDomain).ToArray();
                // A type listed twice in guidWhatTypes is processed twice, so its records appear
                // twice in the output.
                foreach (EGuidType guidWhatType in guidWhatTypes)
                {
                    // The loaded authorizations are split in memory by target type, giving the
                    // guid array for each type.
                    string[] guidsWhat = authorizations.Where(u => u.GuidWhatType == guidWhatType).Select(t => t.GuidWhat).ToArray();
                    // The guids of one type are resolved to light records in a single controller
                    // call.
                    CMiniData[] res = CContext.Controllers.Admin.GetMiniData(guidWhatType, guidsWhat);
                    result.AddRange(res);
                }
                return result.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            try
            {
                // Count is set before any search; when a search text is given, the whole result
                // object is replaced below and Count comes from the search.
                CSearchResult result = new CSearchResult();
                result.Count = (CContext.Database.Queryable<CContact>()).Count(t => t.DomainGuid == domainGuid && t.IsUser == true);
                // The base query holds every user contact of the domain; it is narrowed, ordered
                // and paged before anything is loaded.
                IQueryable<CContact> queryable = (CContext.Database.Queryable<CContact>()).Where(t => t.DomainGuid == domainGuid && t.IsUser == true);
                if (!string.IsNullOrWhiteSpace(search))
                {
                    // The search returns a new result object, so the earlier Count is discarded.
                    result = CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);

                    // A null guid list means the search produced no page to build, and its result
                    // is returned as is without Results.
                    if (result.ResultsGuids == null)
                    {
                        return result;
                    }

                    // Only users whose guid was in the search result remain.
                    queryable = queryable.Where(t => result.ResultsGuids.Contains(t.Guid));
                }

                // A single parameter expression is shared by every key built below so each lambda
                // takes one CContact.
                ParameterExpression itemParam = System.Linq.Expressions.Expression.Parameter(typeof(CContact), "item");
                bool first = false;
                // Enabled users come first (true sorts above false in descending order); each
                // requested key is then added as a secondary ordering with ThenBy or
                // ThenByDescending, which is why the cast to IOrderedQueryable succeeds.
                queryable = queryable.OrderByDescending(t => t.UserInfos.Enabled);
                // sortBy is a comma-separated list of property paths; a null sortBy throws here
                // and the method returns null.
                foreach (string sortByItem in sortBy.Split(','))
                {
                    // Manage sort on subvalue
                    string[] sortByItemParts = sortByItem.Split('.');

                    // The first path segment must be a property of CContact; an unknown name makes
                    // expression building throw and the method returns null.
                    MemberExpression propertyExpression = System.Linq.Expressions.Expression.Property(itemParam, sortByItemParts[0]);
                    PropertyInfo propertyInfo = typeof(CContact).GetProperty(sortByItemParts[0]);
                    // Each further segment is resolved on the type of the previous one, e.g.
                    // UserInfos.Username builds item.UserInfos.Username.
                    for (int partIndex = 1; partIndex < sortByItemParts.Length; partIndex++)
                    {
                        propertyInfo = propertyInfo.PropertyType.GetProperty(sortByItemParts[partIndex]);
                        propertyExpression = System.Linq.Expressions.Expression.Property(propertyExpression, propertyInfo);
                    }

                    // The property value is boxed to object so that keys of any type fit one
                    // Func<CContact, object> lambda.
                    Expression<Func<CContact, object>> expression = Expression.Lambda<Func<CContact, object>>(Expression.Convert(propertyExpression, typeof(object)), itemParam);

                    // One direction applies to every key: "desc" in any letter case sorts
                    // descending, anything else ascending; e.g. sortBy
                    // "Lastname,UserInfos.Username" with "DESC" orders by Enabled, then Lastname
                    // and Username descending.
                    if (!string.IsNullOrWhiteSpace(sortDirection) && sortDirection.ToLower() == "desc")
                    {
                        if (first)
                        {
                            queryable = queryable.OrderByDescending(expression);
                        }
                        else
                        {
                            queryable = (queryable as IOrderedQueryable<CContact>).ThenByDescending(expression);
                        }
                    }
                    else
                    {
                        if (first)
                        {
                            queryable = queryable.OrderBy(expression);
                        }
                        else
                        {
                            queryable = (queryable as IOrderedQueryable<CContact>).ThenBy(expression);
                        }
                    }

                    first = false;
                }

                // Pages are 1-based: page 2 with count 25 skips 25 and takes 25; page 0 or below
                // is treated as the first page.
                int skipItem = page <= 0 ? 0 : ((page - 1) * count);
                queryable = queryable.Skip(skipItem).Take(count);
                result.Results = queryable.ToArray();
                // A page past the end returns an empty array and also resets Count to 0, e.g.
                // asking for page 10 of 3 pages.
                if (result.Results.Length == 0)
                {
                    result.Count = 0;
                }
                return result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            try
            {
                // Same pipeline as TWS_GetUsers, but both the count and the query keep only users
                // with at least one device on the given PBX link.
                CSearchResult result = new CSearchResult();
                result.Count = (CContext.Database.Queryable<CContact>()).Count(t => t.DomainGuid == domainGuid && t.IsUser == true && t.Devices.Any(d => d.PbxLinkGuid == pbxLinkGuid));
                IQueryable<CContact> queryable = (CContext.Database.Queryable<CContact>()).Where(t => t.DomainGuid == domainGuid && t.IsUser == true && t.Devices.Any(d => d.PbxLinkGuid == pbxLinkGuid));
                if (!string.IsNullOrWhiteSpace(search))
                {
                    // As in TWS_GetUsers, a search replaces the result object and its Count.
                    result = CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);

                    if (result.ResultsGuids == null)
                    {
                        return result;
                    }


                    // The search guids narrow the already filtered query, so a match must also use
                    // the PBX link.
                    queryable = queryable.Where(t => result.ResultsGuids.Contains(t.Guid));
                }


                ParameterExpression itemParam = System.Linq.Expressions.Expression.Parameter(typeof(CContact), "item");
                bool first = false;
                // Ordering, key building and direction handling match TWS_GetUsers: Enabled first,
                // then every key appended with ThenBy or ThenByDescending.
                queryable = queryable.OrderByDescending(t => t.UserInfos.Enabled);
                foreach (string sortByItem in sortBy.Split(','))
                {
                    // Manage sort on subvalue
                    string[] sortByItemParts = sortByItem.Split('.');

                    MemberExpression propertyExpression = System.Linq.Expressions.Expression.Property(itemParam, sortByItemParts[0]);
                    PropertyInfo propertyInfo = typeof(CContact).GetProperty(sortByItemParts[0]);
                    for (int partIndex = 1; partIndex < sortByItemParts.Length; partIndex++)
                    {
                        propertyInfo = propertyInfo.PropertyType.GetProperty(sortByItemParts[partIndex]);
                        propertyExpression = System.Linq.Expressions.Expression.Property(propertyExpression, propertyInfo);
                    }

                    Expression<Func<CContact, object>> expression = Expression.Lambda<Func<CContact, object>>(Expression.Convert(propertyExpression, typeof(object)), itemParam);

                    if (!string.IsNullOrWhiteSpace(sortDirection) && sortDirection.ToLower() == "desc")
                    {
                        if (first)
                        {
                            queryable = queryable.OrderByDescending(expression);
                        }
                        else
                        {
                            queryable = (queryable as IOrderedQueryable<CContact>).ThenByDescending(expression);
                        }
                    }
                    else
                    {
                        if (first)
                        {
                            queryable = queryable.OrderBy(expression);
                        }
                        else
                        {
                            queryable = (queryable as IOrderedQueryable<CContact>).ThenBy(expression);
                        }
                    }

                    first = false;
                }

                // 1-based paging as in TWS_GetUsers; page 0 or below reads from the start.
                int skipItem = page <= 0 ? 0 : ((page - 1) * count);
                queryable = queryable.Skip(skipItem).Take(count);
                result.Results = queryable.ToArray();
                // An empty page resets Count to 0.
                if (result.Results.Length == 0)
                {
                    result.Count = 0;
                }
                return result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Has no WebMethod attribute; it filters users by every PBX link of the domain whose
        /// PbxType matches.
        /// </summary>
        public CSearchResult TWS_GetUsersByPbxType(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search)
        {
            try
            {
                // The matching link guids are gathered first so the store query can test each
                // device against the whole set.
                string[] guidsPbxLink = CContext.Controllers.Admin.GetPbxLinksByDomain(domainGuid).Where(l => l.PbxType == pbxType).Select(t => t.Guid).ToArray();
                // With no link of that type the method stops early with Count 0 and an empty
                // Results array, without querying contacts.
                if (guidsPbxLink.Any() == false)
                {
                    return new CSearchResult
                    {
                        Count = 0,
                        Results = new CContact[0]
                    };
                }

                CSearchResult result = new CSearchResult();
                // A user counts when any of its devices is on any of the matching links.
                result.Count =
                    (CContext.Database.Queryable<CContact>()).Count(t => t.DomainGuid == domainGuid && t.IsUser == true && t.Devices.Any(d => guidsPbxLink.Contains(d.PbxLinkGuid)));
                IQueryable<CContact> queryable =
                    (CContext.Database.Queryable<CContact>()).Where(t => t.DomainGuid == domainGuid && t.IsUser == true && t.Devices.Any(d => guidsPbxLink.Contains(d.PbxLinkGuid)));
                if (!string.IsNullOrWhiteSpace(search))
                {
                    // As in TWS_GetUsers, a search replaces the result object and its Count.
                    result = CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);

                    if (result.ResultsGuids == null)
                    {
                        return result;
                    }

                    queryable = queryable.Where(t => result.ResultsGuids.Contains(t.Guid));
                }


                ParameterExpression itemParam = System.Linq.Expressions.Expression.Parameter(typeof(CContact), "item");
                bool first = false;
                // Ordering, key building and direction handling match TWS_GetUsers.
                queryable = queryable.OrderByDescending(t => t.UserInfos.Enabled);
                foreach (string sortByItem in sortBy.Split(','))
                {
                    // Manage sort on subvalue
                    string[] sortByItemParts = sortByItem.Split('.');

                    MemberExpression propertyExpression = System.Linq.Expressions.Expression.Property(itemParam, sortByItemParts[0]);
                    PropertyInfo propertyInfo = typeof(CContact).GetProperty(sortByItemParts[0]);
                    for (int partIndex = 1; partIndex < sortByItemParts.Length; partIndex++)
                    {
                        propertyInfo = propertyInfo.PropertyType.GetProperty(sortByItemParts[partIndex]);
                        propertyExpression = System.Linq.Expressions.Expression.Property(propertyExpression, propertyInfo);
                    }

                    Expression<Func<CContact, object>> expression = Expression.Lambda<Func<CContact, object>>(Expression.Convert(propertyExpression, typeof(object)), itemParam);

                    if (!string.IsNullOrWhiteSpace(sortDirection) && sortDirection.ToLower() == "desc")
                    {
                        if (first)
                        {
                            queryable = queryable.OrderByDescending(expression);
                        }
                        else
                        {
                            queryable = (queryable as IOrderedQueryable<CContact>).ThenByDescending(expression);
                        }
                    }
                    else
                    {
                        if (first)
                        {
                            queryable = queryable.OrderBy(expression);
                        }
                        else
                        {
                            queryable = (queryable as IOrderedQueryable<CContact>).ThenBy(expression);
                        }
                    }

                    first = false;
                }

                // 1-based paging: page 3 with count 10 skips 20 and takes 10.
                int skipItem = page <= 0 ? 0 : ((page - 1) * count);
                queryable = queryable.Skip(skipItem).Take(count);
                result.Results = queryable.ToArray();
                // An empty page resets Count to 0.
                if (result.Results.Length == 0)
                {
                    result.Count = 0;
                }
                return result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search)
        {
            try
            {
                // Count is computed before any search and replaced by the search result's Count
                // when a search text is given.
                CSearchResult result = new CSearchResult();
                result.Count =
                    (CContext.Database.Queryable<CContact>()).Count(t => t.DomainGuid == domainGuid && t.IsUser == true);
                IQueryable<CContact> queryable =
                    (CContext.Database.Queryable<CContact>()).Where(t => t.DomainGuid == domainGuid && t.IsUser == true);
                if (!string.IsNullOrWhiteSpace(search))
                {
                    // A null guid list from the search is returned as is without a page.
                    result = CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);

                    if (result.ResultsGuids == null)
                    {
                        return result;
                    }


                    // Unlike the other listing methods, a user also matches when its PersonGuid is
                    // among the search guids.
                    queryable = queryable.Where(t => result.ResultsGuids.Contains(t.Guid) || result.ResultsGuids.Contains(t.PersonGuid));
                }

                // A requested page size of exactly 200 is replaced by the MaxSearchResult
                // parameter, with 500 passed as the default; any other count is used unchanged.
                if (count == 200)
                {
                    count = CContext.Controllers.Parameters.GetValue("MaxSearchResult", 500);
                }

                // Users are ordered by username only; this method takes no sort arguments.
                queryable = queryable.OrderBy(t => t.UserInfos.Username);

                // Paging uses the possibly replaced count: with count 200 swapped for 500, page 3
                // skips 1000 and takes 500.
                int skipItem = page <= 0 ? 0 : ((page - 1) * count);
                queryable = queryable.Skip(skipItem).Take(count);
                result.Results = queryable.ToArray();
                // An empty page resets Count to 0.
                if (result.Results.Length == 0)
                {
                    result.Count = 0;
                }
                return result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [WebMethod(EnableSession = true)]
        public CResult<CContact> TWS_GetUser(string domainGuid, string userGuid)
        {
            // The result is created up front so a lookup failure comes back inside it instead of
            // as null.
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                // First throws when no user contact with that guid exists in that domain, so a
                // missing user yields an ErrorMessage and no Result.
                result.Result = (CContext.Database.Queryable<CContact>()).Where(t => t.Guid == userGuid && t.DomainGuid == domainGuid && t.IsUser).First();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }

            return result;
        }


        [WebMethod(EnableSession = true)]
        public CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username)
        {
            // Result stays at its default unless the count query completes.
            CResult<bool> result = new CResult<bool>();
            try
            {
                // Counts other contacts whose stored username equals the input trimmed and
                // lower-cased; the contact with userGuid is excluded so a user can keep its own
                // name.
                int count = (CContext.Database.Queryable<CContact>()).Count(t => t.Guid != userGuid && t.UserInfos.Username == username.Trim().ToLower());
                // true means no other contact holds the name.
                result.Result = (count == 0);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }

            return result;
        }

        [WebMethod(EnableSession = true)]
        public CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number)
        {
            // Result stays at its default unless the scan completes.
            CResult<bool> result = new CResult<bool>();
            try
            {
                // Selects the other contacts of the domain that have a device list; the filtering
                // on numbers happens in memory below.
                var test = (CContext.Database.Queryable<CContact>()).Where(t => t.Guid != userGuid && t.Devices != null && t.DomainGuid == domainGuid);
                int count = 0;
                // Iterating the query loads each selected contact and compares only its first
                // device's number, so a number held as a second or later device is not counted.
                foreach (CContact tmp in test)
                {
                    if (tmp.Devices.Count > 0 && tmp.Devices[0].Number == number)
                        count++;
                }
                // true means no other contact's first device uses the number.
                result.Result = (count == 0);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }

            return result;
        }
        [WebMethod(EnableSession = true)]
        public CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid)
        {
            // No try/catch here, so an exception reaches the caller as a web service fault instead
            // of a logged null.
            return CContext.Controllers.Parameters.GetParameter(parameterName, userGuid, domainGuid);
        }

        [WebMethod(EnableSession = true)]
        public string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName)
        {
            // Returns the controller's value string directly; exceptions are not caught here.
            return CContext.Controllers.Parameters.GetValue(parameterName, defaultValue, guidUserOrDomain, appShortName);
        }

        [WebMethod(EnableSession = true)]
        public CResult TWS_SetMiniParameter(string userGuid, CMiniParameter miniParameter)
        {
            // The returned CResult is created empty and never updated, so a normal return always
            // reports no error; only an exception, which is not caught, signals failure.
            CResult result = new CResult();
            CContext.Controllers.Parameters.SetParameter(userGuid, miniParameter);
            return result;
        }

        [WebMethod(EnableSession = true)]
        public CResult<CParameter[]> TWS_AllParameters()
        {
            // On exception the error is only logged: the result comes back with no Result and no
            // ErrorMessage set here.
            CResult<CParameter[]> result = new CResult<CParameter[]>();
            try
            {
                // All parameters are returned in one array inside the CResult.
                result.Result = CContext.Controllers.Parameters.GetAll();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            return result;
        }
    }
}
