using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_DirectoryWebSvc
{
    /// <summary>
    /// Directory sync, contact import and indexing over the contacts controller. Operations that
    /// take a token act for the token's user; a token that names no user gives an error result.
    /// </summary>
    public class TWS_DirectoryWebSvc : IDirectoryService
    {
        public TWS_DirectoryWebSvc()
        {
            CFactory.Init();
        }

        public CResult TWS_SyncDirectory(string guidDirectory)
        {
            try
            {
                return CContext.Controllers.Contacts.SyncDirectory(guidDirectory);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CResult TWS_SyncDirectoryByUser(CCollaborationInfos collaborationInfos)
        {
            try
            {
                if (collaborationInfos == null)
                    return new CResult { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                return CContext.Controllers.Contacts.SyncDirectory(collaborationInfos.DirectoryGuid, collaborationInfos.UserGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CSyncResult[] TWS_GetSyncsResults()
        {
            try
            {
                return CContext.Controllers.Contacts.GetSyncsResults();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CSyncResult[] TWS_GetSyncsByUserResults(CCollaborationInfos collaborationInfos)
        {
            try
            {
                CDirectory directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(d => d.Guid == collaborationInfos.DirectoryGuid);
                return CContext.Controllers.Contacts.GetSyncsResultByUser(collaborationInfos.UserGuid, directory != null ? directory.ServerType : EDirectoryServerType.OUTLOOK);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult TWS_ImportContacts(string guidDirectory, string guidUser, List<object> contacts, bool isFirstCall, bool isLastCall)
        {
            try
            {
                return CContext.Controllers.Contacts.ImportContacts(guidDirectory, guidUser, contacts, isFirstCall, isLastCall);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// The contacts go into the Outlook directory of the user's domain.
        /// </summary>
        public CResult TWS_ImportContactsOutlook(string guidUser, List<CContactOutlook> contacts, bool isFirstCall, bool isLastCall)
        {
            try
            {
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidUser);
                if (user == null)
                    return new CResult { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                CDirectory directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(d => d.DomainGuid == user.DomainGuid && d.ServerType == EDirectoryServerType.OUTLOOK);
                if (directory == null)
                    return new CResult { ErrorMessage = "No Outlook directory in the user's domain" };
                List<object> items = contacts != null ? contacts.Cast<object>().ToList() : new List<object>();
                return CContext.Controllers.Contacts.ImportContacts(directory.Guid, guidUser, items, isFirstCall, isLastCall);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CResult TWS_IndexDirectory(string guidDirectory)
        {
            try
            {
                return CContext.Controllers.Contacts.IndexDirectory(guidDirectory);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CResult TWS_IndexContact(string guidContact)
        {
            try
            {
                return CContext.Controllers.Contacts.IndexContact(guidContact);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CResult<CSyncResult> TWS_GetLastSyncCollaboration(CCollaborationInfos collaborationInfos)
        {
            CResult<CSyncResult> result = new CResult<CSyncResult>();
            try
            {
                CCollaborationInfos stored = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(c => c.Guid == collaborationInfos.Guid);
                if (stored == null)
                    result.ErrorMessage = EError.eINVALID_PARAMETER.ToString();
                else
                    result.Result = stored.LastSync;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The sync of the token's user on the directory (the callers pass the directory guid of
        /// the collaboration infos).
        /// </summary>
        public CResult<CSyncResult> TWS_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid)
        {
            try
            {
                string userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (string.IsNullOrEmpty(userGuid))
                    return new CResult<CSyncResult> { ErrorMessage = EError.eINVALID_TOKEN.ToString() };
                return CContext.Controllers.Contacts.GetSyncsResultByDirectory(userGuid, collaborationInfosGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult<CSyncResult> { ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// The last sync stored with the token's user's collaboration infos.
        /// </summary>
        public CResult<CSyncResult> TWS_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid)
        {
            CResult<CSyncResult> result = new CResult<CSyncResult>();
            try
            {
                string userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (string.IsNullOrEmpty(userGuid))
                {
                    result.ErrorMessage = EError.eINVALID_TOKEN.ToString();
                    return result;
                }
                CCollaborationInfos infos = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(c => c.Guid == collaborationInfosGuid && c.UserGuid == userGuid);
                if (infos == null)
                    result.ErrorMessage = EError.eINVALID_PARAMETER.ToString();
                else
                    result.Result = infos.LastSync;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}
