/*
 * ITwsDisplay entry carrying a CDirectory; only IsSelected raises PropertyChanged, Guid has no
 * setter or initializer so it reads null, and IsFold is a plain flag.
 */
using System;
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CContactsListFromDirectory : ViewModelBase, ITwsDisplay
    {
        private bool _isSelected;

        public string Guid { get; }

        public DorsaLix.CDirectory Directory {get; set; }


        public bool IsSelected 
        {
            get {  return _isSelected; }
            set 
            {
                _isSelected = value;
                RaisePropertyChanged();
            }
        }
        public bool IsFold { get; set; }
    }
}
