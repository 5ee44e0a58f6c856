using System;
using DorsaLix;
using RaldaNo;
using TWS_Factory;
using TWS_Interfaces;

namespace TWS_MonitoringWebSvc
{
    /// <summary>
    /// Monitoring web service. Test lets a client see that the service answers; no caller reads
    /// the presence statistics (their result types carry no member yet), so
    /// those are not implemented here.
    /// </summary>
    public class TWS_MonitoringWebSvc : IMonitoringService
    {
        public TWS_MonitoringWebSvc()
        {
            CFactory.Init();
        }

        public string Test()
        {
            return "test";
        }

        public CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByDomain(string domainGuid, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode)
        {
            throw new NotImplementedException();
        }

        public CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByUser(string userGuid, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode)
        {
            throw new NotImplementedException();
        }

        public CPresenceRealTime TWS_GetStatsPresence(string domainGuid)
        {
            throw new NotImplementedException();
        }

        public CPresenceRealTimeUser TWS_GetStatsPresenceUser(string domainGuid, string userGuid)
        {
            throw new NotImplementedException();
        }
    }
}
