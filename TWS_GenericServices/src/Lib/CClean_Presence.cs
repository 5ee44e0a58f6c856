/*
 * Deletes presence history records older than a configurable number of days. Clean() selects
 * CPresenceHistory entries whose ConnectedTime is before now minus GetDays(), newest first, and
 * hands that query and FillGetter to the inherited DoCleanWhilePages. FillGetter reduces a query
 * to an array of record Guids. Clean(string[]) deletes the records with the given Guids and logs
 * how many were removed out of how many were requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CClean_Presence : CTask
    {
        public override string GetTime()
        {
            return CContext.Controllers.Parameters.GetValue(CConstantsParameters.CLEAN_CallLog_Time, "00:30",
                null, null);
        }

        public int GetDays()
        {
            // 180 is the default passed to the parameter lookup.
            return CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_Presence_Days, 180);
        }

        private string[] FillGetter(IQueryable<CPresenceHistory> d, string o)
        {
            string[] u = null;
            // A null query gives back null, not an empty array.
            if (d != null)
            {
                u = d.Select(p => p.Guid).ToArray();
            }

            return u;
        }


        public override void Clean()
        {
            try
            {
                var max = GetDays();
                // Local time is used, so with the default 180 days any record connected more than
                // 180 days before this moment matches.
                var dateLimit = DateTime.Now.AddDays(-max);
                var query = CContext.Database.Queryable<CPresenceHistory>();
                query = query.Where(p => p.ConnectedTime < dateLimit);
                query = query.OrderByDescending(p => p.ConnectedTime);
                var result = query.Select(p => p);
                DoCleanWhilePages(result, FillGetter, "");
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed run does not throw to its caller.
                CLogger.Error(ex);
            }
        }

        public override void Clean(string[] ids, string userGuid = "")
        {
            // A null array counts as zero and takes the nothing-to-delete branch.
            var count = ids?.Length ?? 0;
            if (count > 0)
            {
                // An array implements ICollection<string>, so this cast succeeds.
                var res = CContext.Database.Delete<CPresenceHistory>((ICollection<string>)ids, 10000);
                CLogger.Info(
                    "Cleaner" + "\t" + (res?.AffectedDocuments ?? 0) + "\t" + count + "\t Presences plus vieilles que " +
                    GetDays() + " jours ont été supprimés");
            }
            else
            {
                CLogger.Info("Cleaner" + "\t" + "0" + "\t" + "0" + "\t Rien à supprimer");
            }
        }


        public override bool IsRepeatable => false;
        public override bool LaunchOnStarted => false;
    }
}
