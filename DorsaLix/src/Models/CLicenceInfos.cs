using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Licence count of one application: available, used and free licences.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CLicenceInfos
    {
        /// <summary>
        /// Short name of the application.
        /// </summary>
        [DataMember]
        public string Application { get; set; }

        [DataMember]
        public string ApplicationName { get; set; }

        [DataMember]
        public int AvailableLicences { get; set; }

        [DataMember]
        public int UsedLicences { get; set; }

        /// <summary>
        /// AvailableLicences minus UsedLicences, as set by the licences manager.
        /// </summary>
        [DataMember]
        public int FreeLicenced { get; set; }
    }
}
