/*
 * Holds one contact's data as plain strings: an owner identifier, name parts, a company, five
 * telephone numbers, two email addresses and an external key. Each property reads and writes its
 * backing field directly with no checks or conversion, so every value starts as null and accepts
 * null, empty or any text.
 */
namespace EvlaNex
{
    public class CContactZimbra
    {
        private string _ownerGuid;
        private string _lastName;
        private string _firstName;
        private string _companyName;
        private string _assistantTelephoneNumber;
        private string _companyMainTelephoneNumber;
        private string _businessTelephoneNumber;
        private string _mobileTelephoneNumber;
        private string _homeTelephoneNumber;
        private string _email1Address;
        private string _email2Address;
        private string _externalKey;
        /// <summary>
        /// OwnerGuid is typed as a string, not a Guid, so nothing checks its format, and its
        /// block-bodied setter stores the value unchanged.
        /// </summary>
        public string OwnerGuid
        {
            get => _ownerGuid; set
            {
                _ownerGuid = value;
            }
        }
        public string LastName { get => _lastName; set => _lastName = value; }
        public string FirstName { get => _firstName; set => _firstName = value; }
        public string CompanyName { get => _companyName; set => _companyName = value; }
        public string AssistantTelephoneNumber { get => _assistantTelephoneNumber; set => _assistantTelephoneNumber = value; }
        public string CompanyMainTelephoneNumber { get => _companyMainTelephoneNumber; set => _companyMainTelephoneNumber = value; }
        public string BusinessTelephoneNumber { get => _businessTelephoneNumber; set => _businessTelephoneNumber = value; }
        public string MobileTelephoneNumber { get => _mobileTelephoneNumber; set => _mobileTelephoneNumber = value; }
        public string HomeTelephoneNumber { get => _homeTelephoneNumber; set => _homeTelephoneNumber = value; }
        public string Email1Address { get => _email1Address; set => _email1Address = value; }
        public string Email2Address { get => _email2Address; set => _email2Address = value; }
        /// <summary>
        /// ExternalKey is stored as given; nothing here keeps it unique or non-empty.
        /// </summary>
        public string ExternalKey { get => _externalKey; set => _externalKey = value; }
    }
}
