using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    /// <summary>
    /// IAdminController members: admin login, device use, groups and the groups bound to a queue or
    /// intercom group, directories and user imports, applications and bots groups.
    /// </summary>
    public partial class CAdminController : IAdminController
    {
        #region Admin login

        /// <summary>
        /// Finds the admin user by username and accepts the password as stored or as the MD5 hash
        /// of the given text, the rule the admin token login of the tokens controller follows. A
        /// disabled user is refused.
        /// </summary>
        public CResult<CAdminUser> CheckAdminUser(string username, string password)
        {
            CResult<CAdminUser> result = new CResult<CAdminUser>();
            try
            {
                CAdminUser adminUser = CContext.Database.Queryable<CAdminUser>().Where(u => u.Username == username).FirstOrDefault();
                if (adminUser == null)
                    throw new CTwsException("Admin user not found");

                string passwordHash = CHelps.IsMd5(password) ? "" : CHelps.Md5Hash(password ?? "");
                if (adminUser.Password != password && adminUser.Password != passwordHash)
                    throw new CTwsException("Wrong admin password");

                if (!adminUser.IsEnabled)
                    throw new CTwsException("Admin user disabled");

                if (adminUser.CompaniesGuids != null)
                    adminUser.CompaniesList = GetMiniData(EGuidType.Customer, adminUser.CompaniesGuids.ToArray()).ToList();

                result.Result = adminUser;
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        #endregion

        #region Device use

        /// <summary>
        /// Lists what uses a device number in the domain: users, phone queues, intercom, bots and
        /// callback groups, each once, labelled by name (users by username, bots groups by their
        /// application). Null when a query fails.
        /// </summary>
        public CMiniData[] GetDeviceUse(string deviceNumber, string guidDomain)
        {
            try
            {
                List<CMiniData> uses = new List<CMiniData>();

                uses.AddRange(CContext.Database.Queryable<CContact>()
                    .Where(c => c.IsUser && c.DomainGuid == guidDomain && c.Devices.Any(d => d.Number == deviceNumber))
                    .ToList()
                    .Select(c => new CMiniData { Guid = c.Guid, Label = c.UserInfos != null ? c.UserInfos.Username : c.GetFullName(), Type = EGuidType.USER }));

                uses.AddRange(CContext.Database.Queryable<CPhoneQueue>()
                    .Where(q => q.DomainGuid == guidDomain && q.Device.Number == deviceNumber)
                    .ToList()
                    .Select(q => new CMiniData { Guid = q.Guid, Label = q.Name, Type = EGuidType.PHONEQUEUE }));

                uses.AddRange(CContext.Database.Queryable<CIntercomGroup>()
                    .Where(g => g.DomainGuid == guidDomain && g.Devices.Any(d => d.Number == deviceNumber))
                    .ToList()
                    .Select(g => new CMiniData { Guid = g.Guid, Label = g.Name, Type = EGuidType.INTERCOMGROUP }));

                CBotsGroup[] bots = CContext.Database.Queryable<CBotsGroup>()
                    .Where(g => g.DomainGuid == guidDomain && g.Devices.Any(d => d.Number == deviceNumber))
                    .ToArray();
                if (bots.Length > 0)
                {
                    string[] guidsApplications = bots.Select(b => b.ApplicationGuid).Distinct().ToArray();
                    CMiniData[] applications = GetMiniData(EGuidType.Application, guidsApplications) ?? new CMiniData[0];
                    uses.AddRange(bots.Select(b => new CMiniData
                    {
                        Guid = b.Guid,
                        Label = applications.Where(a => a.Guid == b.ApplicationGuid).Select(a => a.Label).FirstOrDefault(),
                        Type = EGuidType.BOTSGROUP
                    }));
                }

                uses.AddRange(CContext.Database.Queryable<CCallbackGroup>()
                    .Where(g => g.DomainGuid == guidDomain && g.Devices.Any(d => d.Number == deviceNumber))
                    .ToList()
                    .Select(g => new CMiniData { Guid = g.Guid, Type = EGuidType.CALLBACKGROUP }));

                return uses.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #endregion

        #region Groups

        public CGroup[] GetGroupsByDomain(string guidDomain)
        {
            CGroup[] groups = null;
            try
            {
                // Sorted by name in memory, as companies and domains are.
                groups = CContext.Database.Queryable<CGroup>().Where(g => g.DomainGuid == guidDomain).ToArray().OrderBy(g => g.Name).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            // Null when the query failed, an empty array for a domain without groups.
            return groups;
        }

        public CResult<CGroup> SaveGroup(CGroup group)
        {
            CResult<CGroup> result = new CResult<CGroup>();
            try
            {
                if (string.IsNullOrEmpty(group.DomainGuid))
                    throw new CTwsException("Cannot save a group without guid domain");

                result = CContext.Database.Save(group);
                if (result.Result != null)
                {
                    // Members may have changed, so the authorizations given through the group
                    // are read again.
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Group_UPDATE, result.Result.Guid);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Keeps the group bound to a phone queue or an intercom group in step with it: the group
        /// carries the same guid as the thing it stands for, its name and domain, and the kind of
        /// that thing in WhatType. Created on the first save, renamed on later ones.
        /// </summary>
        public CResult SaveBoundGroup(string guidWhat, EGuidType guidWhatType, string name, string guidDomain)
        {
            CResult result = new CResult();
            try
            {
                CGroup group = CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidWhat).FirstOrDefault();
                if (group == null)
                    group = new CGroup { Guid = guidWhat, UsersGuids = new List<string>() };

                group.Name = name;
                group.DomainGuid = guidDomain;
                group.WhatType = guidWhatType;

                result = SaveGroup(group);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Deletes the groups bound to the given things; a group of the same guid but of another
        /// kind stays.
        /// </summary>
        public CResult DeleteBoundGroups(string[] guidsWhat, EGuidType guidWhatType)
        {
            CResult result = new CResult();
            try
            {
                string[] guidsGroups = CContext.Database.Queryable<CGroup>().Where(g => guidsWhat.Contains(g.Guid) && g.WhatType == guidWhatType).Select(g => g.Guid).ToArray();
                if (guidsGroups.Length > 0)
                    result = DeleteGroups(guidsGroups);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        #endregion

        #region Directories

        /// <summary>
        /// The user imports of a domain: its directories of type IMPORT, which create users rather
        /// than contacts.
        /// </summary>
        public CDirectory[] GetUserImportsByDomain(string guidDomain)
        {
            CDirectory[] directories = null;
            try
            {
                directories = CContext.Database.Queryable<CDirectory>().Where(d => d.DomainGuid == guidDomain && d.Type == EDirectoryType.IMPORT).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return directories;
        }

        /// <summary>
        /// The directories of a domain, user imports left out (GetUserImportsByDomain lists them).
        /// </summary>
        public CDirectory[] GetDirectoriesByDomain(string guidDomain)
        {
            CDirectory[] directories = null;
            try
            {
                directories = CContext.Database.Queryable<CDirectory>().Where(d => d.DomainGuid == guidDomain && d.Type != EDirectoryType.IMPORT).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return directories;
        }

        public CDirectory GetDirectoryByGuid(string guidDirectory)
        {
            CDirectory directory = null;
            try
            {
                directory = CContext.Database.Queryable<CDirectory>().Where(d => d.Guid == guidDirectory).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return directory;
        }

        public CResult<CDirectory> SaveDirectory(CDirectory directory)
        {
            CResult<CDirectory> result = new CResult<CDirectory>();
            try
            {
                if (string.IsNullOrEmpty(directory.DomainGuid))
                    throw new CTwsException("Cannot save a directory without guid domain");

                result = CContext.Database.Save(directory);
                // The directory cache drops its copy on either signal.
                if (result.Result != null)
                    CContext.Controllers.Update.SignalUpdate(result.WasNew ? EUpdateWhat.DirectoryCreate : EUpdateWhat.DirectoryModify, result.Result.Guid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Saves the directory, then its source file where the directory reader looks for it: the
        /// Google Apps credential file, Data\_ClientSecrets\DOMAIN\Cred_GUID.EXT (guid without
        /// dashes). No file, no write.
        /// </summary>
        public CResult<CDirectory> SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension)
        {
            CResult<CDirectory> result = SaveDirectory(directory);
            try
            {
                result.ThrowIfError();
                if (dataFile != null && dataFile.Length > 0)
                {
                    string path = GetSourceFilePath(result.Result.Guid, result.Result.DomainGuid, fileExtension);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, dataFile);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Tells whether the Google Apps credential file of the directory is in place.
        /// </summary>
        public CResult<bool> GetGoogleAppsFile(string guidDirectory, string domainGuid)
        {
            CResult<bool> result = new CResult<bool>();
            try
            {
                result.Result = File.Exists(GetSourceFilePath(guidDirectory, domainGuid, "json"));
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        private static string GetSourceFilePath(string guidDirectory, string guidDomain, string fileExtension)
        {
            string extension = string.IsNullOrEmpty(fileExtension) ? "" : "." + fileExtension.TrimStart('.');
            return Path.Combine(CContext.DataPath, "_ClientSecrets", guidDomain, "Cred_" + guidDirectory.Replace("-", "") + extension);
        }

        /// <summary>
        /// Deletes the directories with the contacts read from them (users stay: they are deleted
        /// with their domain) and the authorizations given on them.
        /// </summary>
        public CResult DeleteDirectories(string[] guidsDirectories)
        {
            CResult result = new CResult();
            try
            {
                string[] guidsContacts = CContext.Database.Queryable<CContact>().Where(c => !c.IsUser && guidsDirectories.Contains(c.DirectoryInfos.DirectoryGuid)).Select(c => c.Guid).ToArray();
                string[] guidsAuthorizations = CContext.Database.Queryable<CAuthorization>().Where(a => guidsDirectories.Contains(a.GuidWhat)).Select(a => a.Guid).ToArray();
                if (guidsContacts.Length > 0)
                    CContext.Controllers.Contacts.Delete(guidsContacts).ThrowIfError();
                if (guidsAuthorizations.Length > 0)
                    CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);

                result = CContext.Database.Delete<CDirectory>(guidsDirectories);
                result.ThrowIfError();
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Directory_DELETE, guidsDirectories);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        #endregion

        #region Applications

        public CApplication[] GetAllApplications()
        {
            CApplication[] applications = null;
            try
            {
                applications = CContext.Database.Queryable<CApplication>().ToArray().OrderBy(a => a.Name).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return applications;
        }

        /// <summary>
        /// Null when no application has that short name or the query fails.
        /// </summary>
        public CApplication GetApplicationByShortName(string applicationShortName)
        {
            CApplication application = null;
            try
            {
                application = CContext.Database.Queryable<CApplication>().Where(a => a.ShortName == applicationShortName).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return application;
        }

        public CResult<CApplication> SaveApplication(CApplication application)
        {
            CResult<CApplication> result = new CResult<CApplication>();
            try
            {
                result = CContext.Database.Save(application);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Deletes the applications and the authorizations given on them.
        /// </summary>
        public CResult DeleteApplications(string[] guidsApplications)
        {
            CResult result = new CResult();
            try
            {
                string[] guidsAuthorizations = CContext.Database.Queryable<CAuthorization>().Where(a => guidsApplications.Contains(a.GuidWhat)).Select(a => a.Guid).ToArray();
                if (guidsAuthorizations.Length > 0)
                    CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);

                result = CContext.Database.Delete<CApplication>(guidsApplications);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        #endregion

        #region Bots groups

        /// <summary>
        /// The bots group of an application in a domain, found like the email configuration: an
        /// unknown short name gives null.
        /// </summary>
        public CBotsGroup GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain)
        {
            CBotsGroup botsGroup = null;
            try
            {
                CApplication application = GetApplicationByShortName(applicationShortName);
                if (application != null)
                    botsGroup = CContext.Database.Queryable<CBotsGroup>().Where(b => b.DomainGuid == guidDomain && b.ApplicationGuid == application.Guid).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return botsGroup;
        }

        public CResult<CBotsGroup> SaveBotsGroup(CBotsGroup botsGroup)
        {
            CResult<CBotsGroup> result = new CResult<CBotsGroup>();
            try
            {
                if (string.IsNullOrEmpty(botsGroup.DomainGuid))
                    throw new CTwsException("Cannot save a bots group without guid domain");

                result = CContext.Database.Save(botsGroup);
                if (result.Result != null)
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.BotsGroup_UPDATE, result.Result.Guid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult DeleteBotsGroups(string[] guidsBotsGroups)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Database.Delete<CBotsGroup>(guidsBotsGroups);
                result.ThrowIfError();
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.BotsGroup_DELETE, guidsBotsGroups);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        #endregion
    }
}
