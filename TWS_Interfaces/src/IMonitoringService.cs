/*
 * Declares a WCF monitoring contract whose operations are all GET calls: a Test probe returning a
 * string, presence history statistics by domain or user over a date range grouped by an
 * EStatsPeriode, and real-time presence snapshots for a domain or one user.
 */
using System;
using RaldaNo;
using DorsaLix;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Security;

namespace TWS_Interfaces
{
    /// <summary>
    /// The contract sets an explicit XML namespace, which becomes part of its message and metadata
    /// identity.
    /// </summary>
    [ServiceContract(Namespace = "http://telvirex.fr")]
    public interface IMonitoringService
    {
        [OperationContract]
        [WebInvoke(Method = "GET")]
        string Test();

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByDomain(string domainGuid, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByUser(string userGuid, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CPresenceRealTime TWS_GetStatsPresence(string domainGuid);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CPresenceRealTimeUser TWS_GetStatsPresenceUser(string domainGuid, string userGuid);

    }
}
