/*
 * Holds the settings for connecting to one PBX: address, port, protocol and version, credentials,
 * capacity, owning domain, SIP configuration and dialing plan guid.
 */
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CPbxLink
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public int Capacity { get; set; }
        public int Audit { get; set; }
        public EPbxType PbxType { get; set; }
        public EProtocol Protocol { get; set; }

        public string ProtocolVersion { get; set; }
        public string SiteGrappe { get; set; }
        public int FrameLength { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }
        public string DomainGuid { get; set; }

		public string PbxDomain { get; set; }

		public CSipConfiguration SipConfiguration {get;set;}

		/// <summary>
		/// Guid, PbxLinkGuid and GuidDialingPlan are separate values; nothing here relates them to
		/// each other.
		/// </summary>
		public string GuidDialingPlan { get; set; }

        public bool InitDeviceConfiguration { get; set; }
		public string PbxLinkGuid { get; set; }
    }
}
