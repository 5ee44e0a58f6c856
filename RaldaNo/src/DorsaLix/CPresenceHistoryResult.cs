/*
 * Holds connection counts for one period: connected, disconnected, never connected and a total.
 * Nothing here checks the total against their sum.
 */
using System;
using RaldaNo;

namespace DorsaLix
{
    public class CPresenceHistoryResult
    {
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        public EStatsPeriode Periode { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public int Connected { get; set; }
        public int Disconnected { get; set; }
        public int NeverConnected { get; set; }
        public int Total { get; set; }

    }
}
