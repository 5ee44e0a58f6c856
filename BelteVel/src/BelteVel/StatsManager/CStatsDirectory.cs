/*
 * Bindable directory entry used as a statistics owner: updateDatasAsync recognises this type,
 * queries the current user's stats filtered by its Guid, and labels the group with Name.
 */
using System;
using ZenvoTec;
using ZenvoTec.Interfaces;

namespace BelteVel.StatsManager
{
    public class CStatsDirectory : GalaSoft.MvvmLight.ViewModelBase, ITwsDisplay
    {
        private string _guid;
        private string _name;
        private bool _isDisplay;

        /// <summary>
        /// Plain auto-properties: changing IsSelected or IsFold raises no change notification,
        /// unlike Guid, Name and IsDisplay.
        /// </summary>
        public bool IsSelected { get; set; }

        public bool IsFold { get; set; }

        public string Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
                RaisePropertyChanged(nameof(Guid));
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }
        public bool IsDisplay
        {
            get
            {
                return _isDisplay;
            }
            set
            {
                _isDisplay = value;
                RaisePropertyChanged(nameof(IsDisplay));
            }
        }
    }
}
