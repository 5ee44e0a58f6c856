using System;
using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Real-time presence statistics of a domain (IMonitoringService.TWS_GetStatsPresence): its
    /// users with a client connected now, connected before only, and never connected.
    /// </summary>
    [DataContract]
    public class CPresenceRealTime
    {
        [DataMember]
        public int Connected { get; set; }
        [DataMember]
        public int Disconnected { get; set; }
        [DataMember]
        public int NeverConnected { get; set; }
        [DataMember]
        public int Total { get; set; }
    }

    /// <summary>
    /// Real-time presence statistics of one user (IMonitoringService.TWS_GetStatsPresenceUser):
    /// whether a client of his is connected now, and the times of his latest connection
    /// (DisconnectedTime stays MinValue while it is open).
    /// </summary>
    [DataContract]
    public class CPresenceRealTimeUser
    {
        [DataMember]
        public string UserGuid { get; set; }
        [DataMember]
        public bool Connected { get; set; }
        [DataMember]
        public DateTime ConnectedTime { get; set; }
        [DataMember]
        public DateTime DisconnectedTime { get; set; }
    }
}
