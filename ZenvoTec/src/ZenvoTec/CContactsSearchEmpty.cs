/*
 * Data-less ITwsDisplay entry: only IsSelected notifies bindings, Guid has no setter or
 * initializer and reads null, and IsFold is a plain flag.
 */
using System;
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CContactsSearchEmpty : ViewModelBase, ITwsDisplay

    {
        private bool _isSelected;

        public string Guid { get; }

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
