/*
 * Keeps per-user licence records in step with group and application authorizations, and checks
 * them against licence limits. Each public operation reloads every stored CUserLicence into
 * _usersLicences and edits the affected users in memory, flagging them with HasChanged. It then
 * saves the flagged records, so initDataTable must run before the edits and commitDataTable after
 * them. Records list applications by licence name ("TWS-" plus the short name), while
 * authorizations and callers use application guids; licenceName and applicationGuid convert
 * between the two. Only applications in LicencedApplications are tracked, and errors are logged
 * and turned into false, null or no action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
namespace TWS_SecurityController
{

public class CUsersLicencesManager
{
    /// <summary>
    /// Working copy of the stored licence records. initDataTable replaces it at the start of each
    /// operation, and commitDataTable writes it back. All callers share it through the single
    /// instance.
    /// </summary>
    private List<CUserLicence> _usersLicences = new List<CUserLicence>();
    private CLicencesManager _licencesManager = CLicencesManager.Instance;

    private static CUsersLicencesManager _instance;
    /// <summary>
    /// Created on first access and then reused, so every caller works on the same _usersLicences
    /// list.
    /// </summary>
    public static CUsersLicencesManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CUsersLicencesManager();
            }
            return _instance;
        }
    }


    #region public methods

    public bool CanAddUsersToGroup(string[] guidsUsers, string guidGroup)
    {
        try
        {
            // A fresh load before editing, so the counts start from what is stored.
            initDataTable();

            // Licence names of the group's licensed applications. If the lookup fails it returns
            // null, the foreach throws, and the catch below returns false.
            var guidsApplications = this.getAuthorizedApplicationsByGroup(guidGroup);
            bool canSave = true;
            foreach (string guidApp in guidsApplications)
            {
                foreach (var guidUser in guidsUsers)
                {
                    // Every new user is added before the check, so the count includes all of them.
                    // Example: with a limit of 10, 8 users already licensed and 3 new users, the
                    // count is 11, so the result is false and nothing is saved.
                    this.addUserLicence(guidUser, guidApp);
                }
                // The loop goes on after a failure; any one application over its limit blocks the
                // save for all of them.
                canSave = canSave && this.checkLicenceCountOk(guidApp);
            }

            // When the result is false, the edits stay only in memory, and the next operation's
            // initDataTable discards them.
            if (canSave)
            {
                commitDataTable();
            }

            return canSave;
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
            return false;
        }
    }

    public bool CanAddSomeonesToApplication(string[] guidsSomeones, string guidApplication)
    {
        try
        {
            var shortNameApplication = licenceName(guidApplication);
            // Applications outside the licensed list have no limit, and that includes guids
            // licenceName cannot map. For these the method returns true without touching any
            // records.
            if (_licencesManager.LicencedApplications.Contains(shortNameApplication))
            {
                initDataTable();

                // A mix of user and group guids, resolved to user guids; groups are expanded to
                // their members.
                var guidsUsers = this.getUsersGuidsBySomesones(guidsSomeones);
                foreach (var guidUser in guidsUsers)
                {
                    this.addUserLicence(guidUser, shortNameApplication);
                }
                bool canSave = this.checkLicenceCountOk(shortNameApplication);

                if (canSave)
                {
                    commitDataTable();
                }

                return canSave;
            }
            return true;
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
            return false;
        }
    }

    public void RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
    {
        try
        {
            initDataTable();
            foreach (string s in guidsUsers)
            {
                // Each user's list is rebuilt from the stored authorizations of the user and its
                // groups. An application is therefore dropped only when no stored authorization
                // still grants it.
                this.setUserLicences(s, getAuthorizedApplicationsByUser(s));
            }
            commitDataTable();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }

    public void RemoveSomeonesFromApplication(string[] guidsSomeones, string guidApplication)
    {
        try
        {
            var shortNameApplication = licenceName(guidApplication);
            if (_licencesManager.LicencedApplications.Contains(shortNameApplication))
            {
                initDataTable();

                var guidsUsers = this.getUsersGuidsBySomesones(guidsSomeones);
                foreach (var guidUser in guidsUsers)
                {
                    // The same rebuild as in RemoveUsersFromGroup, applied to every resolved user.
                    this.setUserLicences(guidUser, this.getAuthorizedApplicationsByUser(guidUser));
                }

                commitDataTable();
            }
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }

    public void DeleteGroups(string[] guidsGroups)
    {
        try
        {
            initDataTable();
            // Guids not found as contacts are taken as groups and expanded to their members, and
            // each member's list is then rebuilt.
            var guidsUsers = this.getUsersGuidsBySomesones(guidsGroups);
            foreach (var guidUser in guidsUsers)
            {
                this.setUserLicences(guidUser, getAuthorizedApplicationsByUser(guidUser));
            }
            commitDataTable();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }

    #endregion


    #region private methods

    // Licences name an application "TWS-" + its short name (TWS-CAL), CTwsApplicationsGuids by
    // its short name alone (CAL).
    private static string licenceName(string guidApplication)
    {
        string shortName = CTwsApplicationsGuids.Parse(guidApplication);
        // Null when the guid is not a known application, so it never matches an entry in
        // LicencedApplications.
        return shortName == null ? null : "TWS-" + shortName;
    }

    /// <summary>
    /// Inverse of licenceName: it drops the four-character "TWS-" prefix and looks up the guid. For
    /// example, "TWS-CAL" becomes "CAL".
    /// </summary>
    private static string applicationGuid(string licenceName)
    {
        return CTwsApplicationsGuids.Get(licenceName.Substring(4));
    }

    /// <summary>
    /// Compares the in-memory user count for one licence name with its limit from
    /// GetAvailableLicences, an array indexed in the order of LicencedApplications. A name missing
    /// from that list gives index -1, which throws and yields false.
    /// </summary>
    private bool checkLicenceCountOk(string applicationShortName)
    {
         try
         {
            int usedLicenceCount = this.getUsedLicencesByApplication(applicationShortName);
            int[] availableLicenceCounts = new CSecurityManagerSvc().GetAvailableLicences();

            // For these two applications, the limit is measured against channels in use, so the
            // user count is replaced.
            if (applicationShortName == "TWS-CNF")
            {
                 usedLicenceCount = CChannelLicencesManager.GetAudioChannelUsedCount();
            }

            if (applicationShortName == "TWS-CNV")
            {
                 usedLicenceCount = CChannelLicencesManager.GetVideoChannelUsedCount();
            }

            // A count equal to the limit passes; only exceeding it fails.
            return usedLicenceCount <= availableLicenceCounts[CLicencesManager.Instance.LicencedApplications.IndexOf(applicationShortName)];
         }
         catch (Exception ex)
         {
              CLogger.Error(ex);
              return false;
         }
    }

    private int getUsedLicencesByApplication(string applicationShortName)
    {
         try
         {
            // Counts the users whose list holds the licence name, including additions not yet
            // saved.
            return _usersLicences.Where(ul => ul.Applications.Contains(applicationShortName)).Count();
         }
         catch (Exception ex)
         {
              CLogger.Error(ex);
              return -1;
         }
    }

    private string[] getAuthorizedApplicationsByGroup(string guidGroup)
    {
        try
        {
            List<string> guids;
            // ToArray ends the database query, so licenceName runs in memory. Guids it cannot map
            // become null and are removed along with the unlicensed names.
            guids = CContext.Database.Queryable<DorsaLix.CAuthorization>().Where(a => a.GuidWhatType == EGuidType.Application && a.GuidWho == guidGroup).Select(a => a.GuidWhat).ToArray().Select(guid => licenceName(guid)).ToList();
            guids.RemoveAll(guid => !_licencesManager.LicencedApplications.Contains(guid));
            return guids.ToArray();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
            return null;
        }
    }

    private string[] getAuthorizedApplicationsByUser(string guidUser)
    {
        try
        {
            // The user's own guid is added so that direct authorizations count along with those
            // given through its groups.
            var guids = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUser).ToList();
            guids.Add(guidUser);
            List<string> guidsApplications = CContext.Database.Queryable<DorsaLix.CAuthorization>().Where(a => a.GuidWhatType == EGuidType.Application && guids.Contains(a.GuidWho)).Select(a => a.GuidWhat).ToArray().Select(guid => licenceName(guid)).ToList();
            guidsApplications.RemoveAll(guid => !_licencesManager.LicencedApplications.Contains(guid));
            return guidsApplications.ToArray();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
            return null;
        }
    }

    /// <summary>
    /// Filters the application guids requested for a user: a licensed application is kept only if
    /// the user's stored licence lists it.
    /// </summary>
    public string[] DropUnauthorizedApplications(string guidUser, string[] guidsApplications)
    {
        try
        {
            initDataTable();
            // A user with no stored record gets a new empty one here, so every licensed guid is
            // dropped for that user.
            var userLicence = this.getUserLicence(guidUser);
            var authorizedApplications = new List<string>();
            foreach (var app in CLicencesManager.Instance.LicencedApplications)
            {
                if (userLicence.Applications.Contains(app))
                {
                    authorizedApplications.Add(applicationGuid(app));
                }
            }
            var apps = new List<string>(guidsApplications);
            // Only licensed applications without a user licence are removed. Unlicensed
            // application guids always pass through.
            apps.RemoveAll(guid => !authorizedApplications.Contains(guid) && CLicencesManager.Instance.LicencedApplications.Contains(licenceName(guid)));
            return apps.ToArray();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
            return null;
        }
    }

    private string[] getUsersGuidsBySomesones(string[] guidsSomeones)
    {
        try
        {
            // Guids that match a contact are kept as user guids.
            List<string> guids = CContext.Database.Queryable<CContact>().Where(c => guidsSomeones.Contains(c.Guid)).Select(c => c.Guid).ToList();
            foreach (string guidSomeone in guidsSomeones)
            {
                // Any other guid is taken as a group and replaced by its members. The result can
                // hold duplicates when a user is given both directly and through a group.
                if (!guids.Contains(guidSomeone)) // group
                {
                    var guidUsers = CContext.Controllers.Admin.GetUsersGuidsByGroup(guidSomeone);
                    if (guidUsers != null) guids.AddRange(guidUsers);
                }
            }
            return guids.ToArray();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
            return null;
        }
    }

    private CUserLicence getUserLicence(string guidUser)
    {
        // A missing record is created empty and flagged as changed, so commitDataTable saves it
        // even if nothing is added to it.
        var userLicence = _usersLicences.Where(ul => ul.Guid == guidUser).FirstOrDefault();
        if (userLicence == null)
        {
            userLicence = new CUserLicence();
            userLicence.Guid = guidUser;
            userLicence.Applications = new List<string>();
            userLicence.HasChanged = true;
            _usersLicences.Add(userLicence);
        }
        return userLicence;
    }

    private void addUserLicence(string guidUser, string applicationShortName)
    {
        try
        {
            var userLicence = this.getUserLicence(guidUser);
            // Adding the same licence name twice leaves the record unchanged.
            if (!userLicence.Applications.Contains(applicationShortName))
            {
                userLicence.Applications.Add(applicationShortName);
                userLicence.HasChanged = true;
            }

        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }

    private void setUserLicences(string guidUser, string[] applicationShortNames)
    {
        try
        {
            var userLicence = this.getUserLicence(guidUser);
            // A null list, which getAuthorizedApplicationsByUser returns after a failed lookup,
            // clears the user's applications.
            userLicence.Applications = applicationShortNames == null ? new List<string>() : new List<string>(applicationShortNames);
            userLicence.HasChanged = true;
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }
    private void initDataTable()
    {
        try
        {
            // If loading fails, the error is logged and the previous list stays in use.
            _usersLicences = CContext.Database.Queryable<DorsaLix.CUserLicence>().ToList();
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }

    private void commitDataTable()
    {
        try
        {
            // Only flagged records are written. A failing save stops the loop, leaving later
            // records unsaved and still flagged.
            foreach (var ul in _usersLicences.Where(ul => ul.HasChanged))
            {
                CContext.Database.Save(ul);
                ul.HasChanged = false;
            }
        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }


    /// <summary>
    /// Removes guids that are not users from every group's member list and saves only the groups
    /// that changed. It then deletes the licence records whose guid is not a user.
    /// </summary>
    public void Clean()
    {
        try
        {
            string[] guidsUsers = CContext.Database.Queryable<DorsaLix.CContact>().Where(c => c.IsUser).Select(c => c.Guid).ToArray();
            foreach (var group in CContext.Database.Queryable<DorsaLix.CGroup>().ToArray())
            {
                if (group.UsersGuids != null && group.UsersGuids.Count > 0)
                {
                    int initalCount = group.UsersGuids.Count;
                    // Example: with members A, B and C, where only A and C are users, the list
                    // becomes A and C. The count drops from 3 to 2, so the group is saved.
                    group.UsersGuids = group.UsersGuids.Intersect(guidsUsers).ToList();
                    if (group.UsersGuids.Count != initalCount) CContext.Database.Save(group);
                }
            }
            var guids = CContext.Database.Queryable<DorsaLix.CUserLicence>().Select(ul => ul.Guid).ToArray().Where(guid => !guidsUsers.Contains(guid)).ToArray();
            if (guids != null && guids.Length > 0) CContext.Database.Delete<DorsaLix.CUserLicence>(guids, 10000);

        }
        catch (Exception ex)
        {
            CLogger.Error(ex);
        }
    }


    #endregion
}
}
