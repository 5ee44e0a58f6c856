/*
 * Phone queue shown in statistics, identified by the Guid that saved dashboard entries are matched
 * against; Guid, Name and IsDisplay notify bindings on every assignment, even when the value is
 * unchanged.
 */
using GalaSoft.MvvmLight;
using System;

namespace BelteVel.StatsManager
{
    public class CStatsPhoneQueue : ViewModelBase, ZenvoTec.Interfaces.ITwsDisplay
    {
        string _guid;
        public string Guid
        {
            get { return _guid; }
            set
            {
                _guid = value;
                RaisePropertyChanged("Guid");
            }
        }

        string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        bool _isDisplay;
        public bool IsDisplay
        {
            get { return _isDisplay; }
            set
            {
                _isDisplay = value;
                RaisePropertyChanged("IsDisplay");
            }
        }

        /// <summary>
        /// IsSelected and IsFold exist for ITwsDisplay but throw NotImplementedException on any get
        /// or set, so nothing may read them or bind to them on a queue.
        /// </summary>
        public bool IsSelected { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool IsFold { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }
}
