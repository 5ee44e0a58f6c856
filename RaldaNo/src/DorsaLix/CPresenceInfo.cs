/*
 * Describes one presence of a contact: its type, status, busy status, summary and user presence
 * guid, each paired with a Last counterpart, plus start and end times and a private flag. Most
 * setters raise PropertyChanged with the property's name. IsPresent and StatusAfterEnd are
 * auto-properties and raise none.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CPresenceInfo : INotifyPropertyChanged
    {
        private EPresenceType _type;
        private string _status;
        private string _statusBusy;
        /// <summary>
        /// Nothing here copies Status into LastStatus, or any other current value into its Last
        /// pair, when it changes. The code that sets one must set the other itself.
        /// </summary>
        private string _lastStatus;
        private string _lastStatusBusy;
        private string _summary;
        private string _lastSummary;
        /// <summary>
        /// Start and End are plain DateTime values, with no check that End follows Start. An unset
        /// one holds DateTime.MinValue.
        /// </summary>
        private DateTime _start;
        private DateTime _end;
        private bool _isPrivate;
        private string _userPresenceGuid;
        private string _lastUserPresenceGuid;

        /// <summary>
        /// With EmitDefaultValue = false, a serializer that honours it skips members at their
        /// default value. An unset Start or End, false flags and the zero Type value are therefore
        /// not written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EPresenceType Type { get { return _type; } set { _type = value; RaisePropertyChanged("Type"); } }
        [DataMember(EmitDefaultValue = false)]
        public string Status { get { return _status; } set { _status = value; RaisePropertyChanged("Status"); } }
        [DataMember(EmitDefaultValue = false)]
        public string StatusBusy { get { return _statusBusy; } set { _statusBusy = value; RaisePropertyChanged("StatusBusy"); } }
        [DataMember(EmitDefaultValue = false)]
        public string LastStatusBusy { get { return _lastStatusBusy; } set { _lastStatusBusy = value; RaisePropertyChanged("LastStatusBusy"); } }
        [DataMember(EmitDefaultValue = false)]
        public string LastStatus { get { return _lastStatus; } set { _lastStatus = value; RaisePropertyChanged("LastStatus"); } }
        [DataMember(EmitDefaultValue = false)]
        public string Summary { get { return _summary; } set { _summary = value; RaisePropertyChanged("Summary"); } }
        [DataMember(EmitDefaultValue = false)]
        public string LastSummary { get { return _lastSummary; } set { _lastSummary = value; RaisePropertyChanged("LastSummary"); } }
        [DataMember(EmitDefaultValue = false)]
        public DateTime Start { get { return _start; } set { _start = value; RaisePropertyChanged("Start"); } }
        [DataMember(EmitDefaultValue = false)]
        public DateTime End { get { return _end; } set { _end = value; RaisePropertyChanged("End"); } }
        [DataMember(EmitDefaultValue = false)]
        public bool IsPrivate { get { return _isPrivate; } set { _isPrivate = value; RaisePropertyChanged("IsPrivate"); } }
        [DataMember(EmitDefaultValue = false)]
        public string UserPresenceGuid { get { return _userPresenceGuid; } set { _userPresenceGuid = value; RaisePropertyChanged("UserPresenceGuid"); } }
        [DataMember(EmitDefaultValue = false)]
        public string LastUserPresenceGuid { get { return _lastUserPresenceGuid; } set { _lastUserPresenceGuid = value; RaisePropertyChanged("LastUserPresenceGuid"); } }
        /// <summary>
        /// Whether this presence is the one in effect, and whether its status stays after its end
        /// (046 warns a caller whose line is in use by such a presence).
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsPresent { get; set; }
        /// <summary>
        /// Like IsPresent, this is an auto-property, so changing it raises no PropertyChanged.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool StatusAfterEnd { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
