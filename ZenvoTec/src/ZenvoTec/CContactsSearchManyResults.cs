/*
 * ITwsDisplay entry carrying a result Count; only IsSelected raises PropertyChanged, so later
 * changes to Count or IsFold don't refresh bound views.
 */
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CContactsSearchManyResults : ViewModelBase, ITwsDisplay
    {
        private bool _isSelected;

        public int Count { get; set; }

        public bool IsSelected
        {
            get
            { return _isSelected; }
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
