/*
 * Named static message channels for the statistics screens, each created once and named after its
 * own field. The type argument is the payload: a stats type, a string, a call type or a set of
 * display owners; the last two channels carry no payload.
 */
using System.Collections.Generic;
using ZenvoTec.Messenger;
using static BelteVel.StatsManager.SStatsType;
using static BelteVel.StatsManager.SCallType;
using ZenvoTec.Interfaces;

namespace BelteVel.StatsManager
{
    public class CStatsMessenger
    {
        public static CMessenger<SStatsType> STATS_PAGE_CHANGED = new CMessenger<SStatsType> { Name = nameof(STATS_PAGE_CHANGED) };
        public static CMessenger<string> STATS_QUEUES_PAGE_CHANGED = new CMessenger<string> { Name = nameof(STATS_QUEUES_PAGE_CHANGED) };
        public static CMessenger<SCallType> STATS_CHANGE_PAGE = new CMessenger<SCallType> { Name = nameof(STATS_CHANGE_PAGE) };
        /// <summary>
        /// Carries the owners to plot, the same ITwsDisplay kind that CStatsDatasExt takes as
        /// OwnersStats.
        /// </summary>
        public static CMessenger<IEnumerable<ITwsDisplay>> STATS_UPDATE_GRAPH = new CMessenger<IEnumerable<ITwsDisplay>> { Name = nameof(STATS_UPDATE_GRAPH) };
        public static CMessenger STATS_UPDATE_CONTACTS_LISTS = new CMessenger { Name = nameof(STATS_UPDATE_CONTACTS_LISTS) };
        public static CMessenger STATS_UPDATE_DISPLAY_CALLQUEUES = new CMessenger { Name = nameof(STATS_UPDATE_DISPLAY_CALLQUEUES) };
    }
}
