/*
 * Records one quality sample of a call, keyed by its own Guid and the CallId, with a time stamp
 * and matching send and receive counters for bytes, packets, loss, jitter, codec and audio level.
 * DataContractSerializer writes only the [DataMember] properties.
 */
using System;
using System.Runtime.Serialization;

namespace DorsaLix.DorsaLix.Models.Stats
{
    [Serializable]
    [DataContract]
    public class CCallQOS
    {
        [DataMember]
        public string        Guid { get; set; }
        [DataMember]
        public string        CallId { get; set; }
        [DataMember]
        public DateTime      timerStamp { get; set; }
        [DataMember]
        public int           sendBytes { get; set; }
        [DataMember]
        public int           sendPackets { get; set; }
        [DataMember]
        public int           sendPacketsLost { get; set; }
        [DataMember]
        public int           sendFractionLost { get; set; }
        /// <summary>
        /// Round-trip time exists only on the send side; the receive half has no counterpart, so
        /// the two halves are not fully symmetric.
        /// </summary>
        [DataMember]
        public int           sendRttMS { get; set; }
        [DataMember]
        public int           sendCodecType { get; set; }
        [DataMember]
        public int           sendJitterMS { get; set; }
        [DataMember]
        public int           sendAudioLevel { get; set; }
        [DataMember]
        public int           recvBytes { get; set; }
        [DataMember]
        public int           recvPackets { get; set; }
        [DataMember]
        public int           recvPacketsLost { get; set; }
        [DataMember]
        public int           recvFractionLost { get; set; }
        [DataMember]
        public int           recvCodecType { get; set; }
        [DataMember]
        public int           recvJitterMS { get; set; }
        [DataMember]
        public int           recvAudioLevel { get; set; }
    }
}
