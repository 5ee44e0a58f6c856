/*
 * Records one quality-of-service sample for a call: when it was taken and matching counters for
 * the sending and receiving directions, covering bytes, packets, losses, codec, jitter and audio
 * level. Samples are stored as MongoDB documents in the stats database. Several samples can share
 * a CallId and are told apart by their generated Guid and timestamp.
 */
using System;
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix.DorsaLix.Models.Stats
{
    [Serializable]
    [DataContract]
    [CTargetDatabase(EDorsaLix.STATS)]
    [BsonIgnoreExtraElements]
    public class CCallQOS
    {
        /// <summary>
        /// Guid is the document _id and is generated when empty on insert.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        /// <summary>
        /// CallId is a plain string; nothing here checks that it refers to an existing call.
        /// </summary>
        [DataMember]
        public string CallId { get; set; }
        [DataMember]
        public DateTime timerStamp { get; set; }
        [DataMember]
        public int sendBytes { get; set; }
        [DataMember]
        public int sendPackets { get; set; }
        [DataMember]
        public int sendPacketsLost { get; set; }
        /// <summary>
        /// The send and receive counters are plain ints with no range checks; only rttMS exists on
        /// the send side alone.
        /// </summary>
        [DataMember]
        public int sendFractionLost { get; set; }
        [DataMember]
        public int sendRttMS { get; set; }
        [DataMember]
        public int sendCodecType { get; set; }
        [DataMember]
        public int sendJitterMS { get; set; }
        [DataMember]
        public int sendAudioLevel { get; set; }
        [DataMember]
        public int recvBytes { get; set; }
        [DataMember]
        public int recvPackets { get; set; }
        [DataMember]
        public int recvPacketsLost { get; set; }
        [DataMember]
        public int recvFractionLost { get; set; }
        [DataMember]
        public int recvCodecType { get; set; }
        [DataMember]
        public int recvJitterMS { get; set; }
        [DataMember]
        public int recvAudioLevel { get; set; }
    }
}
