using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// One typed entry of a contact, used for phones, e-mails, addresses, urls and custom fields
    /// alike; Type tells them apart.
    /// </summary>
    public class CContactInfo : INotifyPropertyChanged
    {
        private string _key;
        private string _label;
        private EContactInfoType _type;
        private string _value;
        private string _rawValue;

        private string _redList;
        /// <summary>
        /// EmitDefaultValue = false omits null strings and the enum's zero value when writing;
        /// readers get defaults for absent members.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Key { get { return _key; } set { _key = value; RaisePropertyChanged("Key"); } }
        [DataMember(EmitDefaultValue = false)]
        public string Label { get { return _label; } set { _label = value; RaisePropertyChanged("Label"); } }
        [DataMember(EmitDefaultValue = false)]
        public EContactInfoType Type { get { return _type; } set { _type = value; RaisePropertyChanged("Type"); } }
        [DataMember(EmitDefaultValue = false)]
        public string Value { get { return _value; } set { _value = value; RaisePropertyChanged("Value"); } }
        [DataMember(EmitDefaultValue = false)]
        public string RawValue { get { return _rawValue; } set { _rawValue = value; RaisePropertyChanged("RawValue"); } }
        [DataMember(EmitDefaultValue = false)]
        public string RedList { get { return _redList; } set { _redList = value; RaisePropertyChanged("RedList"); } }
        /// <summary>
        /// The number of a phone entry as the dialing plan normalizes it, and the three uses it is
        /// marked for (the contacts controller reads them when it resolves a speaker).
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string PhoneNumber { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IndicateUse1 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IndicateUse2 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IndicateUse3 { get; set; }

        /// <summary>
        /// Value as entries are compared when contacts are merged: lower case, without blanks and
        /// the separators written inside numbers and names (- . / ( )). Not stored: read from Value.
        /// </summary>
        public string Mangled
        {
            get
            {
                if (_value == null) return null;
                var sb = new System.Text.StringBuilder();
                foreach (char c in _value.ToLowerInvariant())
                {
                    if (!char.IsWhiteSpace(c) && c != '-' && c != '.' && c != '/' && c != '(' && c != ')')
                        sb.Append(c);
                }
                return sb.ToString();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
