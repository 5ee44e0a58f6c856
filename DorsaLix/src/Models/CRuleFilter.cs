using System.ComponentModel;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// One filter of a rule: which calls the rule applies to (or not), by person, group,
    /// directory or number. The client class that derives from it raises PropertyChanged through
    /// RaisePropertyChanged.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRuleFilter : INotifyPropertyChanged
    {
        [DataMember]
        public ERuleFilterType FilterType { get; set; }

        /// <summary>
        /// Which number of the call the filter is checked against.
        /// </summary>
        [DataMember]
        public ERuleSearchType SearchType { get; set; }

        [DataMember]
        public ERuleFilterWhatType WhatType { get; set; }

        /// <summary>
        /// Guid of the person, group or directory filtered on.
        /// </summary>
        [DataMember]
        public string WhatGuid { get; set; }

        /// <summary>
        /// A number, or a regular expression, filtered on.
        /// </summary>
        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string PersonPhoneType { get; set; }

        [DataMember]
        public string PersonDisplay { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
