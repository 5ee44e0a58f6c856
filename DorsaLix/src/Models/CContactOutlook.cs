using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A contact as read from Outlook, field names as Outlook's ContactItem has them, so that a
    /// directory's field map can name them. Sent by clients to import their Outlook contacts.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CContactOutlook
    {
        /// <summary>
        /// Hash of the Outlook entry id (see getMd5Hash).
        /// </summary>
        [DataMember]
        public string ExternalKey { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string MobileTelephoneNumber { get; set; }

        [DataMember]
        public string HomeTelephoneNumber { get; set; }

        [DataMember]
        public string Home2TelephoneNumber { get; set; }

        [DataMember]
        public string BusinessTelephoneNumber { get; set; }

        [DataMember]
        public string Business2TelephoneNumber { get; set; }

        [DataMember]
        public string AssistantTelephoneNumber { get; set; }

        [DataMember]
        public string CompanyMainTelephoneNumber { get; set; }

        [DataMember]
        public string Email1Address { get; set; }

        [DataMember]
        public string Email2Address { get; set; }

        [DataMember]
        public string Email3Address { get; set; }

        [DataMember]
        public string BusinessAddress { get; set; }

        [DataMember]
        public string HomeAddress { get; set; }

        [DataMember]
        public string OtherAddress { get; set; }

        [DataMember]
        public string WebPage { get; set; }

        [DataMember]
        public string PersonalHomePage { get; set; }

        /// <summary>
        /// The contact's picture as image bytes; null when it has none.
        /// </summary>
        [DataMember]
        public byte[] PictureData { get; set; }

        /// <summary>
        /// MD5 of the UTF-8 bytes as 32 lowercase hex characters (CTools.md5); null for null input.
        /// </summary>
        public static string getMd5Hash(string input)
        {
            return CTools.md5(input);
        }
    }
}
