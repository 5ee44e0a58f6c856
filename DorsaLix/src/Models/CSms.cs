using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// The SMS part of an SMS document; the document queries find the SMS received from a number by
    /// Sms.direction (IN).
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CSms
    {
        [DataMember]
        public ESMSDirectionType direction { get; set; }
    }
}
