/*
 * Records one connection period of a user in a domain: connect and disconnect times, the
 * application and its version, and a Connected flag. Guid alone has no DataMember attribute.
 */
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CPresenceHistory
    {
        public string Guid { get; set; }

        [DataMember]
        public string UserGuid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public DateTime ConnectedTime { get; set; }
        [DataMember]
        public DateTime DisconnectedTime { get; set; }
        [DataMember]
        public EApplication Application { get; set; }
        [DataMember]
        public string AppVersion { get; set; }
        [DataMember]
        public bool Connected { get; set; }
       
    }
}
