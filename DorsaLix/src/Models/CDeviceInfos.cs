using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// State of one device as a PBX connector sees it, for the monitoring web methods.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDeviceInfos
    {
        /// <summary>
        /// The device number.
        /// </summary>
        [DataMember]
        public string Device { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public int Site { get; set; }

        [DataMember]
        public int Cluster { get; set; }

        /// <summary>
        /// Address of the PBX link the device is on.
        /// </summary>
        [DataMember]
        public string Provider { get; set; }

        /// <summary>
        /// Number of calls the device holds.
        /// </summary>
        [DataMember]
        public int Ccos { get; set; }

        [DataMember]
        public string vmNumber { get; set; }
    }
}
