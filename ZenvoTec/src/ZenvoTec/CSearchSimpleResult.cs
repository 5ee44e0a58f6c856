/*
 * Holds one simple search hit: identifier, display name, number, rule-filter category, phone type
 * key and the linked person. Each is a field behind a get/set property with no checks or change
 * notification.
 */
using RaldaNo;

namespace ZenvoTec
{
    public class CSearchSimpleResult
    {
        private string _guid;

        private string _displayName;

        private string _number;

        private ERuleFilterWhatType _type;

        private string _phoneTypeKey;

        private string _personGuid;

        private CContactExt _person;

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public ERuleFilterWhatType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string PersonGuid
        {
            get { return _personGuid; }
            set { _personGuid = value; }
        }

        public string PhoneTypeKey
        {
            get { return _phoneTypeKey; }
            set { _phoneTypeKey = value; }
        }

        /// <summary>
        /// Holds the contact object, while PersonGuid holds an identifier string; the setters don't
        /// keep the two in step.
        /// </summary>
        public CContactExt Person
        {
            get { return _person; }
            set { _person = value; }
        }
    }
}
