using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// State of one PBX link of a connector, for the monitoring web methods.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CProviderInfos
    {
        [DataMember]
        public string Guid { get; set; }

        /// <summary>
        /// Name of the domain.
        /// </summary>
        [DataMember]
        public string Domain { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string Site { get; set; }

        /// <summary>
        /// Devices currently monitored through the link.
        /// </summary>
        [DataMember]
        public int Current { get; set; }

        /// <summary>
        /// Most devices the link may monitor.
        /// </summary>
        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public bool Connected { get; set; }
    }
}
