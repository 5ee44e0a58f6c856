/*
 * Deletes call history records older than a configurable number of days. Clean() selects
 * CCallHistory entries whose TimeStart is before now minus GetDays(), newest first, and hands that
 * query and FillGetter to the inherited DoCleanWhilePages. FillGetter reduces a query to an array
 * of record Guids. Clean(string[]) deletes the records with the given Guids and logs the deleted
 * count next to the requested count.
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
    public class CClean_Stats : CTask
    {
        public override string GetTime()
        {
            return CContext.Controllers.Parameters.GetValue(CConstantsParameters.CLEAN_Stats_Time, "00:30", null,
                null);
        }

        public int GetDays()
        {
            // 1095 is the default, which is 3 × 365 days.
            return CContext.Controllers.Parameters.GetValue<int>(CConstantsParameters.CLEAN_Stats_Days, 1095);
        }

        private string[] FillGetter(IQueryable<CCallHistory> d, string o)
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
                // With 1095 days and local time, any call that started more than 1095 days before
                // this moment matches.
                var dateLimit = DateTime.Now.AddDays(-max);
                var query = CContext.Database.Queryable<CCallHistory>();
                query = query.Where(p => p.TimeStart < dateLimit);
                query = query.OrderByDescending(p => p.TimeStart);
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
            var count = ids?.Length ?? 0;
            // A null array gives a count of 0 and is logged as nothing to delete.
            if (ids != null && count > 0)
            {
                // An array implements ICollection<string>, so this cast succeeds. A null result is
                // logged as 0 affected.
                var res = CContext.Database.Delete<CCallHistory>((ICollection<string>)ids, 10000);
                CLogger.Info(
                    "Cleaner" + "\t" + (res?.AffectedDocuments ?? 0) + "\t" + count + "\t Statistiques plus vieilles que " +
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
