using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// One party of a logged call, with the way it took part in it and when.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CSpeaker
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        /// <summary>
        /// Set only when the speaker is an internal user.
        /// </summary>
        [DataMember]
        public string UserGuid { get; set; }

        [DataMember]
        public string PersonGuid { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Picture { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public ESpeakerType Type { get; set; }

        [DataMember]
        public ESpeakerCause Cause { get; set; }

        [DataMember]
        public DateTime On { get; set; }
    }
}
