/*
 * Holds one row of call statistics for a user and group, keyed by year, month, weekday, day and
 * hour. It carries success counts and call, speaking and pickup times as integers, plus float
 * fields labelled in minutes and hours, which nothing here fills. The copy constructor starts a
 * fresh row for the same key.
 */
namespace ObbeLia
{
    public class CStatsData
    {
        public string UserGuid { get; set; }
        public string GroupGuid { get; set; }

        public int CallYear { get; set; }
        public int CallMonth { get; set; }
        public int CallDayOfWeek { get; set; }

        public int CallDay { get; set; }
        public int CallHour { get; set; }

        public int N { get; set; }

        public int Success { get; set; }
        public int UnSuccess { get; set; }

        public int TotalSpeakingTime { get; set; }
        public int TotalCallTime { get; set; }
        public int TotalPickupTime { get; set; }

        public int AvgCallTime { get; set; }
        public int AvgPickupTime { get; set; }

        /// <summary>
        /// Message is a public field rather than a property, and it starts empty instead of null.
        /// </summary>
        public string Message = string.Empty;

        public float TotalSpeakingTimeInMinute { get; set; }
        public float TotalCallTimeInMinute { get; set; }
        public float TotalPickupTimeInMinute { get; set; }

        public float AvgCallTimeInMinute { get; set; }
        public float AvgPickupTimeInMinute { get; set; }

        public float TotalSpeakingTimeInHour { get; set; }
        public float TotalCallTimeInHour { get; set; }
        public float TotalPickupTimeInHour { get; set; }

        public float AvgCallTimeInHour { get; set; }
        public float AvgPickupTimeInHour { get; set; }

        public CStatsData()
        {

        }

        /// <summary>
        /// Only the grouping keys (user, group and date parts) are copied. Counts, times and
        /// Message keep their defaults, so the result is an empty row for the same slot.
        /// </summary>
        public CStatsData(CStatsData template)
        {
            this.UserGuid = template.UserGuid;
            this.GroupGuid = template.GroupGuid;
            this.CallYear = template.CallYear;
            this.CallMonth = template.CallMonth;
            this.CallDayOfWeek = template.CallDayOfWeek;
            this.CallDay = template.CallDay;
            this.CallHour = template.CallHour;
        }
    }
}
