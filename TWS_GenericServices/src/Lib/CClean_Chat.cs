/*
 * Deletes old chat conversation documents for each user. Clean reads the guid of every contact
 * flagged as a user and builds that user's chat query, newest first. It passes the query,
 * GetElements and the user guid to the inherited DoCleanWhilePages. The override Clean(ids)
 * deletes the documents whose guids it receives.
 */
using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CClean_Chat : CTask
    {
        public override string GetTime()
        {
            return CContext.Controllers.Parameters.GetValue(CParameters.TWS_CLEAN_CHAT_TIME, "23:00");
        }

        public int GetDays(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue(CParameters.TWS_CLEAN_CHAT_DAYS, 180, userGuid);
        }

        public int GetToKeep(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue(CParameters.TWS_CLEAN_CHAT_TO_KEEP, 300, userGuid);
        }

        private string[] GetElements(IQueryable<CDocument> d, string o)
        {
            int days = GetDays(o);
            int toKeep = GetToKeep(o);
            // Zero or negative days turns cleaning off for that user and returns null.
            if (days > 0)
            {
                var dt = DateTime.Now.AddDays(-days);
                // The query is newest first, so Skip keeps the latest toKeep chats, and only older
                // ones past the cutoff are chosen. With the defaults of 180 days and 300 kept, 350
                // chats leave 50 candidates.
                return d.ToArray().Skip(toKeep).ToArray().Where(u => u.CreateOn < dt).Select(c => c.Guid).ToArray();
            }
            return null;
        }

        public override void Clean()
        {
            try
            {
                // Any exception stops the whole run, and it is only logged.
                var users = CContext.Database.Queryable<CContact>().Where(d => d.IsUser).Select(d => d.Guid).ToArray();
                for (int i = 0; i < users.Length; i++)
                {
                    string o = users[i];
                    DoCleanWhilePages(CContext.Database.Queryable<CDocument>().Where(d => d.OwnerGuid == o && (int)d.ActionType == (int)CClientDocumentType.Chat_Conversation).OrderByDescending(d => d.CreateOn), GetElements, o);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override void Clean(string[] ids, string userGuid = "")
        {
            var nb = ids?.Length ?? 0;
            if (nb > 0)
            {
                var result = CContext.Database.Delete<CDocument>(ids, 10000);
                // The days in this message are read with no user guid.
                CLogger.Info("Deleting " + (result?.AffectedDocuments ?? 0) + " removed." + " for " + nb + " ids" + " and days = " + GetDays().ToString() + "...");
            }
            else CLogger.Info("No clean to do");
        }

        public override bool IsRepeatable => false;
        public override bool LaunchOnStarted => false;
    }
}
