/*
 * Deletes old call-log documents for each user as a scheduled, non-repeating task. Clean takes
 * every contact marked as a user, builds a newest-first query of that owner's call-log documents,
 * and hands it with GetGuids to the base class's DoCleanWhilePages. GetGuids chooses which ids to
 * drop, by age or by a per-user cap. The Clean(ids, userGuid) overload deletes a given id list and
 * logs the counts. Age, cap and kept-count settings are read per user on each call, so each user
 * can have different limits.
 */
using System;
using System.Linq;
using TWS_Context;
using DorsaLix;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CClean_CallLog : CTask
    {
        public override string GetTime()
        {
            return CContext.Controllers.Parameters.GetValue(Constants.Parameters.TASK_CALLLOG_TIMER, Constants.Consts.DEFAULT_TIMER);
        }

        public int GetDays(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue<int>(Constants.Parameters.TASK_CALLLOG_DAYSTOKEEP, 30, userGuid);
        }

        public int GetMax(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue<int>(Constants.Parameters.TASK_CALLLOG_MAXDOCUMENTS, 300, userGuid);
        }

        public int GetToKeep(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue<int>(Constants.Parameters.TASK_CALLLOG_TOKEEP, 30, userGuid);
        }

        private string[] GetGuids(IQueryable<CDocument> documents, string tempGuid)
        {
            int days = GetDays(tempGuid);
            int max = GetMax(tempGuid);
            int toKeep = GetToKeep(tempGuid);

            // Documents created before this moment count as too old; for example, 30 days means
            // anything older than the same time 30 days ago.
            DateTime dateToClean = DateTime.Now.AddDays(-days);

            var dbDocuments = documents.ToArray();
            // Only documents without child documents can be removed, and the whole page is loaded
            // into memory before filtering.
            dbDocuments = dbDocuments.Where(d => d.ChildDocuments == null || d.ChildDocuments.Count == 0).ToArray();
            // Because the query is ordered newest first, skipping here always spares the toKeep
            // newest childless documents, whatever their age.
            dbDocuments = dbDocuments.Skip(toKeep).ToArray();

            string[] result = dbDocuments.Where(u => u.CreateOn < dateToClean).Select(d => d.Guid).ToArray();

            // The cap example: with max 300 and toKeep 30, the list already starts after 30
            // documents, so skipping 270 more leaves everything past the 300th newest. When max is
            // not above toKeep, no cap applies.
            var more = max > toKeep ? dbDocuments.Skip(max - toKeep).Select(d => d.Guid).ToArray() : new string[] { };

            // The age and cap lists are not merged; the longer one wins. With 50 documents too old
            // and 120 over the cap, the 120 are returned.
            return result.Count() >= more.Count() ? result : more;
        }

        public override void Clean()
        {
            try
            {
                var activeUsers = CContext.Database.Queryable<CContact>().Where(c => c.IsUser).Select(c => c.Guid).ToArray();

                foreach(var tempGuid in activeUsers)
                {
                    IQueryable<CDocument> dbDocsToClean = CContext.Database.Queryable<CDocument>()
                        .Where(tr => tr.OwnerGuid == tempGuid && (int)tr.ActionType == (int)EActionType.CallLog).OrderByDescending(c => c.CreateOn);

                    DoCleanWhilePages(dbDocsToClean, GetGuids, tempGuid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override void Clean(string[] ids, string userGuid = "")
        {
            // A null id array counts as zero and only logs that nothing was cleaned.
            int affectedRows = ids?.Length ?? 0;

            if (affectedRows > 0)
            {
                CResult result = CContext.Database.Delete<CDocument>(ids, 10000);
                CLogger.Info("Calllog Task deleted => " + (result?.AffectedDocuments ?? 0).ToString() + " / " + affectedRows + " -- Days to keep => " + GetDays(userGuid).ToString() + " -- Max record per user => " + GetMax(userGuid).ToString() + " -- User => " + userGuid);
            }
            else
                CLogger.Info("No calllog to clean");
        }

        public override bool IsRepeatable => false;
        public override bool LaunchOnStarted => false;
    }
}
