using System.Collections.Generic;
using TWS_Localizing.Languages;

namespace BelteVel.StatsManager
{
    /// <summary>
    /// The figure a graph shows: Data is the name of the ObbeLia.CStatsData property read (by
    /// reflection) for each bucket, Label the axis title, DisplayStatsType how values are shown.
    /// Equality compares Data only.
    /// </summary>
    public struct SStatsType
    {
        public string Data { get; set; }
        public string Label { get; set; }
        public EDisplayStatsType DisplayStatsType { get; set; }

        public static bool operator ==(SStatsType c1, SStatsType c2)
        {
            return c1.Equals(c2);
        }

        public static bool operator !=(SStatsType c1, SStatsType c2)
        {
            return !c1.Equals(c2);
        }

        public override bool Equals(object obj)
        {
            return obj is SStatsType other && Data == other.Data;
        }

        public override int GetHashCode()
        {
            return Data?.GetHashCode() ?? 0;
        }

        public static SStatsType TOTALCALL = new SStatsType() { Data = "N", Label = Language.STATS_NumberOfCalls, DisplayStatsType = EDisplayStatsType.VALUE };
        public static SStatsType SUCCESS = new SStatsType() { Data = "Success", Label = Language.STATS_SuccessfulCalls, DisplayStatsType = EDisplayStatsType.VALUE };
        public static SStatsType UNSUCCESS = new SStatsType() { Data = "UnSuccess", Label = Language.STATS_LostCalls, DisplayStatsType = EDisplayStatsType.VALUE };
        public static SStatsType TOTALSPEAKINGTIME = new SStatsType() { Data = "TotalSpeakingTime", Label = Language.STATS_SpeakingTime, DisplayStatsType = EDisplayStatsType.TIME };
        public static SStatsType AVGCALLTIME = new SStatsType() { Data = "AvgCallTime", Label = Language.STATS_AverageDuration, DisplayStatsType = EDisplayStatsType.TIME };
        public static SStatsType TOTALPICKUPTIME = new SStatsType() { Data = "TotalPickupTime", Label = "TotalPickupTime", DisplayStatsType = EDisplayStatsType.TIME };

        /// <summary>The figures in menu order.</summary>
        public static List<SStatsType> ToCollection()
        {
            return new List<SStatsType> { TOTALCALL, SUCCESS, UNSUCCESS, TOTALSPEAKINGTIME, AVGCALLTIME, TOTALPICKUPTIME };
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
