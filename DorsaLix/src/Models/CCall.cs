using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// The call held by a call-log document: its device, direction, times and speakers.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CCall : ICloneable
    {
        [DataMember]
        public string Guid { get; set; }

        /// <summary>
        /// The application that made the log entry.
        /// </summary>
        [DataMember]
        public EApplication App { get; set; }

        [DataMember]
        public string Device { get; set; }

        [DataMember]
        public string UserGuid { get; set; }

        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// The connection direction as an int.
        /// </summary>
        [DataMember]
        public int IncomingCall { get; set; }

        /// <summary>
        /// 0 when the call was not answered, 1 when it was.
        /// </summary>
        [DataMember]
        public int Success { get; set; }

        [DataMember]
        public DateTime TimeStart { get; set; }

        /// <summary>
        /// Answer time.
        /// </summary>
        [DataMember]
        public DateTime TimeStart1 { get; set; }

        [DataMember]
        public DateTime TimeEnd { get; set; }

        [DataMember]
        public List<CSpeaker> Speakers { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the speakers list.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
