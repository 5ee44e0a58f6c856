using System.Collections.Generic;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Everything a client gets about its user when it connects: the user, his rights, profiles,
    /// lists, queues, presences and parameters. Built on each request, not stored.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CUserProfile
    {
        [DataMember]
        public CContact User { get; set; }

        /// <summary>
        /// PBX type of the user's device.
        /// </summary>
        [DataMember]
        public EPbxType PbxType { get; set; }

        /// <summary>
        /// Guids (CTwsApplicationsGuids) of the applications the user may use.
        /// </summary>
        [DataMember]
        public string[] AuthorizedApplications { get; set; }

        [DataMember]
        public string[] CollaborationGuids { get; set; }

        [DataMember]
        public CProfile[] Profiles { get; set; }

        [DataMember]
        public CContactsList[] ContactsLists { get; set; }

        [DataMember]
        public CPhoneQueue[] PhoneQueues { get; set; }

        [DataMember]
        public CUserPresence[] UserPresences { get; set; }

        [DataMember]
        public CContact[] People { get; set; }

        [DataMember]
        public List<CMiniParameter> Parameters { get; set; }
    }
}
