/*
 * Holds a contact's call-forwarding targets in three groups (immediate, on no answer, on busy),
 * each with a general, an external and an internal variant, plus a personal number and two flags.
 * Only the [DataMember] properties take part in data-contract serialization, and ToString flattens
 * most of them into one tagged string.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    [Serializable]
    [DataContract]
    public class CForwardInfo
    {
        /// <summary>
        /// Excluded from XML serialization and, lacking [DataMember], from data-contract output
        /// too.
        /// </summary>
        [XmlIgnore]
        public int Count;

        private string _busy;
        private string _busyExt;
        private string _busyInt;

        private string _imm;
        private string _immExt;
        private string _immInt;
        private bool _isSoftPhone;
        private bool _isUpdated;
        private string _noAns;
        private string _noAnsExt;
        private string _noAnsInt;
        private string _personnalNumber;
        [DataMember]
        public string Imm
        {
            get { return _imm; }
            set { _imm = value; }
        }

        [DataMember]
        public string ImmExt
        {
            get { return _immExt; }
            set { _immExt = value; }
        }
        [DataMember]
        public string ImmInt
        {
            get { return _immInt; }
            set { _immInt = value; }
        }

        [DataMember]
        public string NoAns
        {
            get { return _noAns; }
            set { _noAns = value; }
        }
        [DataMember]
        public string NoAnsExt
        {
            get { return _noAnsExt; }
            set { _noAnsExt = value; }
        }
        [DataMember]
        public string NoAnsInt
        {
            get { return _noAnsInt; }
            set { _noAnsInt = value; }
        }

        [DataMember]
        public string Busy
        {
            get { return _busy; }
            set { _busy = value; }
        }
        [DataMember]
        public string BusyExt
        {
            get { return _busyExt; }
            set { _busyExt = value; }
        }
        [DataMember]
        public string BusyInt
        {
            get { return _busyInt; }
            set { _busyInt = value; }
        }

        [DataMember]
        public string PersonnalNumber
        {
            get { return _personnalNumber; }
            set { _personnalNumber = value; }
        }

        [DataMember]
        public bool IsSoftPhone
        {
            get { return _isSoftPhone; }
            set { _isSoftPhone = value; }
        }

        [DataMember]
        public bool IsUpdated
        {
            get { return _isUpdated; }
            set { _isUpdated = value; }
        }

        /// <summary>
        /// Every target starts as an empty string rather than null, so ToString and callers can
        /// concatenate the values without null checks; IsUpdated starts true.
        /// </summary>
        public CForwardInfo()
        {
            _isUpdated = true;
            _isSoftPhone = false;

            _imm = string.Empty;
            _immExt = string.Empty;
            _immInt = string.Empty;
            _noAns = string.Empty;
            _noAnsExt = string.Empty;
            _noAnsInt = string.Empty;
            _busy = string.Empty;
            _busyExt = string.Empty;
            _busyInt = string.Empty;

            _personnalNumber = string.Empty;
        }

        /// <summary>
        /// Concatenates tagged pairs in the order busy, immediate, no answer, then the two flags;
        /// PersonnalNumber and Count are left out. A new object gives
        /// "B-;Bi-;Be-;I-;Ii-;Ie-;N-;Ni-;Ne-;IsS-False;Upd-True;".
        /// </summary>
        public override string ToString()
        {
            string res = "";

            if (this != null)
            {
                res = res + "B-" + Busy + ";";
                res = res + "Bi-" + BusyInt + ";";
                res = res + "Be-" + BusyExt + ";";

                res = res + "I-" + Imm + ";";
                res = res + "Ii-" + ImmInt + ";";
                res = res + "Ie-" + ImmExt + ";";

                res = res + "N-" + NoAns + ";";
                res = res + "Ni-" + NoAnsInt + ";";
                res = res + "Ne-" + NoAnsExt + ";";

                // bool.ToString yields "True" or "False" with a capital letter.
                res = res + "IsS-" + IsSoftPhone.ToString() + ";";
                res = res + "Upd-" + IsUpdated.ToString() + ";";
            }
            else
            {
                res = "null";
            }

            return res;
        }
    }
}
