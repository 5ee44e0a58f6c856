/*
 * ITwsDisplay entry carrying a Name, a selection flag and a fold flag, each raising
 * PropertyChanged on every set, while IsEnabled, IsVisible and IsSelectable are fixed at true.
 */
using System;
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CHeaderList : ViewModelBase, ITwsDisplay
    {
        #region ITwsDisplay implementation
        /// <summary>
        /// No setter, initializer or constructor assigns it, so it always reads null.
        /// </summary>
        public string Guid { get; }

        public bool IsEnabled => true;

        public bool IsVisible => true;
        #endregion

        #region Properties
        public bool IsSelectable => true;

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


        /// <summary>
        /// Backed by a field so that, unlike the auto-property IsFold elsewhere, folding refreshes
        /// bound views.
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
        #endregion
    }
}
