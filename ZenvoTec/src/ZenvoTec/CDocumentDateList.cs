/*
 * ITwsDisplay entry pairing a display Name with an EDateNames value; Name, IsSelected, IsFold and
 * DateName each raise PropertyChanged on every set.
 */
using System;
using GalaSoft.MvvmLight;

using ZenvoTec.Interfaces;
using ZenvoTec.Enums;

namespace ZenvoTec
{
    public class CDocumentDateList : ViewModelBase, ITwsDisplay
    {


        #region Implements ITwsDisplay

        /// <summary>
        /// Get-only with no initializer and no constructor, so it always reads null.
        /// </summary>
        public string Guid { get; }

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the plain IsFold of several other display entries, folding here notifies
        /// bindings.
        /// </summary>
        private bool _isFold;
        public bool IsFold
        {
            get
            {
                return _isFold;
            }
            set
            {
                _isFold = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Holds the enum's default (zero) value until DateName is first set.
        /// </summary>
        private EDateNames _dateName;
        public EDateNames DateName
        {
            get
            {
                return _dateName;
            }
            set
            {
                _dateName = value;
                RaisePropertyChanged();
            }
        }
        #endregion

    }
}
