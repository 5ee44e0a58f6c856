/*
 * Manages group membership and group deletion. Membership is a list of user GUIDs stored on each
 * CGroup record, which is loaded from CContext.Database, changed in memory and saved back. Each
 * method catches exceptions, logs them through CLogger and reports failure through
 * CResult.ErrorMessage or a null array instead of throwing. Adding members asks the security
 * controller for permission first. Removing members reports each changed group back to it.
 * Membership edits are followed by clearing the authorization cache. Deleting groups removes
 * dependent authorizations and targeted parameters before the groups themselves, then signals an
 * update.
 */
using TWS_Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using TWS_Context;
using RaldaNo;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        public CResult DeleteGroups(string[] guidsGroups)
        {
            CResult ret = new CResult();
            try
            {
                // An authorization depends on a group if the group appears on either side, as the
                // GuidWho or as the GuidWhat, so both sides are matched.
                string[] guidsAuthorizations = CContext.Database.Queryable<CAuthorization>().Where(a => guidsGroups.Contains(a.GuidWho) || guidsGroups.Contains(a.GuidWhat)).Select(a => a.Guid).ToArray();
                string[] guidsTargetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where(p => guidsGroups.Contains(p.GuidWho)).Select(p => p.Guid).ToArray(); ;
                CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);
                CContext.Controllers.Parameters.DeleteTargetedParameters(guidsTargetedParameters);
                CContext.Controllers.Security.DeleteGroups(guidsGroups);
                // ret is replaced by the delete result. ThrowIfError turns a failed delete into an
                // exception, so the catch logs it and SignalUpdate is skipped.
                ret = CContext.Database.Delete<CGroup>(guidsGroups, 10000);
                ret.ThrowIfError();
                // Listeners are signalled only after the group rows were deleted without error.
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Groups, guidsGroups);
            }
            catch(Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return ret;
        }

        #region Groups

        /// <summary>
        /// Returns null when no group has this GUID or when an exception occurs. Returns an empty
        /// array when the group has no member list.
        /// </summary>
        public string[] GetUsersGuidsByGroup(string guidGroup)
        {
            string[] ret = null;
            try
            {
                CGroup group = CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidGroup).FirstOrDefault();
                if (group != null)
                {
                    // A null list is replaced only on the in-memory object. It is not saved here.
                    if (group.UsersGuids == null)
                    {
                        group.UsersGuids = new List<string>();
                    }
                    ret = group.UsersGuids.ToArray();
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return ret;
        }
        /// <summary>
        /// Returns an empty array when the user is in no group, and null only when the query
        /// throws.
        /// </summary>
        public string[] GetGroupsGuidsByUser(string guidUser)
        {
            string[] ret = null;
            try
            {
                ret = CContext.Database.Queryable<CGroup>().Where(g => g.UsersGuids.Contains(guidUser)).Select(g => g.Guid).ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return ret;
        }

        public CResult AddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            CResult ret = new CResult();
            try
            {
                // A denied request returns Wrong_Command before anything is read or written.
                if (!CContext.Controllers.Security.CanAddUsersToGroup(guidsUsers, guidGroup)) { ret.ErrorMessage = EError.Wrong_Command.ToString(); return ret; }

                CGroup group = CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidGroup).FirstOrDefault();
                // An unknown group GUID falls through and returns a CResult without an error
                // message and without any change.
                if (group != null)
                {
                    if (group.UsersGuids == null)
                    {
                        group.UsersGuids = new List<string>();
                    }
                    // Users already present are skipped, so no GUID is listed twice. For example,
                    // members [A] plus request [A, B] gives [A, B].
                    foreach(string guidUser in guidsUsers)
                    {
                        if (!group.UsersGuids.Contains(guidUser))
                        {
                            group.UsersGuids.Add(guidUser);
                        }
                    }
                    // The group is saved even when every user was already a member.
                    CContext.Database.Save<CGroup>(group);
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }

        public CResult AddUserToGroups(string guidUser, string[] guidsGroups)
        {
            CResult ret = new CResult();
            try
            {
                string[] guidsUsers = new string[] { guidUser };
                foreach (string guidGroup in guidsGroups)
                {
                    // Every group is checked before any is modified, so a single denied group
                    // aborts the whole request with nothing saved.
                    if (!CContext.Controllers.Security.CanAddUsersToGroup(guidsUsers, guidGroup)) { ret.ErrorMessage = EError.Wrong_Command.ToString(); return ret; }
                }

                // GUIDs that match no group are left out of the result, so they are ignored
                // without an error.
                CGroup[] groups = CContext.Database.Queryable<CGroup>().Where(g => guidsGroups.Contains(g.Guid)).ToArray();
                if (groups != null)
                {
                    foreach (CGroup group in groups)
                    {
                        if (group != null)
                        {
                            if (group.UsersGuids == null)
                            {
                                group.UsersGuids = new List<string>();
                            }
                            if (!group.UsersGuids.Contains(guidUser))
                            {
                                group.UsersGuids.Add(guidUser);
                                // Only groups that actually gained the user are saved.
                                CContext.Database.Save<CGroup>(group);
                            }
                        }
                    }
                    // The cache is cleared once after the loop, whether or not any group changed.
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }

        public CResult RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            CResult ret = new CResult();
            try
            {
                List<CGroup> groups = new List<CGroup>();
                // A null guidGroup means the users are removed from every group in the database.
                if (guidGroup == null)
                    groups = CContext.Database.Queryable<CGroup>().ToList();
                else
                    groups = CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidGroup).ToList();

                if (groups != null)
                {
                    foreach (CGroup group in groups)
                    {
                        if (group != null)
                        {
                            // modified makes sure that only groups which lost at least one member
                            // are saved and reported.
                            bool modified = false;
                            if (group.UsersGuids == null)
                            {
                                group.UsersGuids = new List<string>();
                            }

                            foreach (string guidUser in guidsUsers)
                                if (group.UsersGuids.Contains(guidUser))
                                {
                                    // List.Remove removes only the first occurrence. The add
                                    // methods keep each GUID unique, so one removal is enough for
                                    // lists they built.
                                    group.UsersGuids.Remove(guidUser);
                                    modified = true;
                                }

                            if (modified)
                            {
                                CContext.Database.Save<CGroup>(group);
                                // The security controller receives the full guidsUsers list,
                                // including users that were not in this group.
                                CContext.Controllers.Security.RemoveUsersFromGroup(guidsUsers, group.Guid);
                                // The cache is cleared once for each modified group, so removing
                                // from several groups clears it several times.
                                CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }

        public CResult RemoveUserFromGroups(string guidUser, string[] guidsGroups)
        {
            CResult ret = new CResult();
            try
            {
                // Unknown group GUIDs are skipped, as in AddUserToGroups.
                CGroup[] groups = CContext.Database.Queryable<CGroup>().Where(g => guidsGroups.Contains(g.Guid)).ToArray();
                if (groups != null)
                {
                    foreach (CGroup group in groups)
                    {
                        if (group != null)
                        {
                            if (group.UsersGuids == null)
                            {
                                group.UsersGuids = new List<string>();
                            }
                            if (group.UsersGuids.Contains(guidUser))
                            {
                                group.UsersGuids.Remove(guidUser);
                                // Each group is saved and reported to the security controller as
                                // soon as the user is removed. An exception in a later group
                                // leaves the earlier removals in place.
                                CContext.Database.Save<CGroup>(group);
                                string[] guids = new string[] { guidUser };
                                CContext.Controllers.Security.RemoveUsersFromGroup(guids, group.Guid);
                            }
                        }
                    }
                    // Cleared once after the loop, even when the user was in none of the listed
                    // groups.
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }
        #endregion
    }
}
