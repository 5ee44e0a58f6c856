/*
 * ITwsDisplay entry with no content of its own; IsSelected raises PropertyChanged on each set,
 * while Guid stays null and IsFold never notifies.
 */
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CContactsSearchList : ViewModelBase, ITwsDisplay

    {
        private bool _isSelected;
        public bool IsSelected 
        {
            get {  return _isSelected; }
            set 
            {
                _isSelected = value;
                RaisePropertyChanged();
            }
        }

        public string Guid { get; }
        public bool IsFold { get; set; }
    }
}
