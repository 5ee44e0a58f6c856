/*
 * Reads and records the outcome of a user's last sync for one server type. GetCollaborationInfo
 * loads the matching record and, unless a failure is recent, returns it marked successful with its
 * errors cleared, in memory only. The Upset and Failed methods write a connection result into
 * LastSync and then save the whole record. Each of them expects LastSync to be non-null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using TWS_Interfaces;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System.Drawing.Imaging;
using System.Security;


using System.Net;
using TWS_Logger;
using System.Data.SqlClient;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {

        public CCollaborationInfos GetCollaborationInfo(String userGuid, EServerType serverType)
        {
            // FirstOrDefault yields null when no record matches, and null is then returned
            // unchanged.
            CCollaborationInfos lCollaboration = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(cc => cc.UserGuid == userGuid && cc.ServerType == serverType);
            if (lCollaboration != null)
            {
                if (lCollaboration.LastSync == null)
                {
                    // A default result is created so the checks below cannot dereference null, but
                    // it is not saved here.
                    lCollaboration.LastSync = new CSyncResult();
                }
                if (lCollaboration.LastSync.Successful == false)
                {
                    // A failed result that ended within the last four hours is returned with its
                    // error details intact. DateEnd is written in UTC, so it is compared with
                    // UtcNow. Example: a failure ending at 09:00, read at 12:00, compares
                    // 09:00 > 08:00 and is kept.
                    if (lCollaboration.LastSync.DateEnd > DateTime.UtcNow.AddHours(-4))
                    {
                        return lCollaboration;
                    }
                }

                // Reached for successful results and for failures older than four hours; these
                // resets change only the returned object, not the database.
                lCollaboration.LastSync.Successful = true;
                lCollaboration.LastSync.AuthenticationError = false;
                lCollaboration.LastSync.ErrorMessage = null;
            }
            return lCollaboration;
        }

        public void UpsetConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos)
        {
            // Ends the attempt: status goes back to Idle and the error text becomes an empty
            // string rather than null.
            collaborationsInfos.LastSync.Status = EDirectoryUpdateStatus.Idle;
            collaborationsInfos.LastSync.Successful = true;
            collaborationsInfos.LastSync.ErrorMessage = String.Empty;

            CContext.Database.Save(collaborationsInfos);
        }

        public void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos)
        {
            // ErrorMessage and AuthenticationError keep whatever values they held before.
            collaborationsInfos.LastSync.Successful = false;

            CContext.Database.Save(collaborationsInfos);
        }

        public void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos, WebException ex)
        {
            collaborationsInfos.LastSync.Successful = false;
            collaborationsInfos.LastSync.ErrorMessage = ex.Message;
            if(ex.Response != null)
            {
                // Set only when a response exists: HTTP 401 sets it true and any other status sets
                // it false. Without a response, the earlier value stays.
                collaborationsInfos.LastSync.AuthenticationError = (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized);
            }

            CContext.Database.Save(collaborationsInfos);
        }

        public void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos, String errorMessage)
        {
            collaborationsInfos.LastSync.Successful = false;
            collaborationsInfos.LastSync.ErrorMessage = errorMessage;

            CContext.Database.Save(collaborationsInfos);
        }
    }
}
