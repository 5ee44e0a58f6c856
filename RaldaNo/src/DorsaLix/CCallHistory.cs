/*
 * Carries one call as a flat, serializable record: identifiers, integer flags, start and end
 * times, durations, calendar parts, contact details held as plain strings, and the devices that
 * rang, called, answered or redirected. It holds no logic. Nothing here ties TimeTotal to
 * TimeStart and TimeEnd, or CallYear through CallHour to TimeStart, so whoever fills the record
 * must keep them consistent.
 */
using System;
using System.Runtime.Serialization;

namespace DorsaLix
{
    [Serializable]
    [DataContract]
    public class CCallHistory
    {
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string CallId { get; set; }
        /// <summary>
        /// Success, IncomingCall, InternalCall and DirectionCall are ints, not bools, so any
        /// integer value passes through unchecked.
        /// </summary>
        [DataMember]
        public int Success { get; set; }
        [DataMember]
        public int IncomingCall { get; set; }
        [DataMember]
        public int InternalCall { get; set; }
        [DataMember]
        public int DirectionCall { get; set; }
        [DataMember]
        public DateTime TimeStart { get; set; }
        [DataMember]
        public DateTime TimeStart1 { get; set; }
        [DataMember]
        public DateTime TimeEnd { get; set; }
        [DataMember]
        public int TimeTotal { get; set; }
        [DataMember]
        public int TimeRinging { get; set; }
        [DataMember]
        public int TimeSpeaking { get; set; }
        [DataMember]
        public int CallYear { get; set; }
        [DataMember]
        public int CallMonth { get; set; }
        [DataMember]
        public int CallDay { get; set; }
        [DataMember]
        public int CallDayOfMonth { get; set; }
        [DataMember]
        public int CallHour { get; set; }
        [DataMember]
        public int N { get; set; }
        /// <summary>
        /// The contact fields are plain strings with no link to a contact object, so a record keeps
        /// whatever values it was filled with.
        /// </summary>
        [DataMember]
        public string ContactGuid { get; set; }
        [DataMember]
        public string UserGuid { get; set; }
        [DataMember]
        public string ContactLastName { get; set; }
        [DataMember]
        public string ContactFirstName { get; set; }
        [DataMember]
        public string ContactCompanyName { get; set; }
        [DataMember]
        public string ContactPhoneNumber { get; set; }
        [DataMember]
        public string ContactPhoneType { get; set; }
        [DataMember]
        public string ContactDirectoryGuid { get; set; }
        [DataMember]
        public string ContactDirectoryName { get; set; }
        [DataMember]
        public string NumberRinging { get; set; }
        [DataMember]
        public string NumberCalled { get; set; }
        [DataMember]
        public string AlertingDevice { get; set; }
        [DataMember]
        public string CallingDevice { get; set; }
        [DataMember]
        public string CalledDevice { get; set; }
        [DataMember]
        public string AnsweringDevice { get; set; }
        [DataMember]
        public string LastRedirectionDevice { get; set; }
    }
}
