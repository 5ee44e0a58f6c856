using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// SIP account and media settings of a device or a PBX link. The password is kept crypted
    /// (CHelps.Crypt) and uncrypted by its users.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CSipConfiguration
    {
        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Host of the SIP proxy, possibly written "host:port".
        /// </summary>
        [DataMember]
        public string Proxy { get; set; }

        [DataMember]
        public int ProxyPort { get; set; }

        [DataMember]
        public string Realm { get; set; }

        [DataMember]
        public string Stun { get; set; }

        /// <summary>
        /// Registration expiry, in seconds.
        /// </summary>
        [DataMember]
        public int ExpireInterval { get; set; }

        /// <summary>
        /// True when the server registers and monitors the SIP line itself.
        /// </summary>
        [DataMember]
        public bool IsMonitoredByServer { get; set; }

        [DataMember]
        public EDtmfMethod DtmfMethod { get; set; }

        [DataMember]
        public ESipTransport SipTransport { get; set; }

        [DataMember]
        public EMediaTransport MediaTransport { get; set; }

        [DataMember]
        public ECodec[] AudioCodec { get; set; }

        /// <summary>
        /// Null when video is not allowed.
        /// </summary>
        [DataMember]
        public EVideoCodec[] VideoCodec { get; set; }
    }
}
