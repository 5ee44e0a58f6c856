using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Real-time presence statistics of a domain (IMonitoringService.TWS_GetStatsPresence). No
    /// caller reads a member of it yet.
    /// </summary>
    [DataContract]
    public class CPresenceRealTime
    {
    }

    /// <summary>
    /// Real-time presence statistics of one user (IMonitoringService.TWS_GetStatsPresenceUser).
    /// </summary>
    [DataContract]
    public class CPresenceRealTimeUser
    {
    }
}
