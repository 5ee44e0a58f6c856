/*
 * Bindable selection entry whose Enabled state is derived from how many items are selected.
 */
using GalaSoft.MvvmLight;

namespace ZenvoTec
{
    public class CSelectionExt : ViewModelBase, Interfaces.ITwsDisplay
    {
        public string Guid { get; }

        private string _name;
        private bool _isSelected;
        private int _countSelection;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.RaisePropertyChanged(nameof(Name));
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                this.RaisePropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// No backing field: true only when CountSelection is above zero, e.g. 0 gives false and 3
        /// gives true; negative counts also give false.
        /// </summary>
        public bool Enabled
        {
            get { return _countSelection > 0; }
        }

        public int CountSelection
        {
            get { return _countSelection; }
            set
            {
                _countSelection = value;
                this.RaisePropertyChanged(nameof(CountSelection));
                // Enabled has no setter, so this notification is what refreshes views bound to it.
                this.RaisePropertyChanged(nameof(Enabled));
            }
        }
        /// <summary>
        /// Unlike the other properties, IsFold raises no change notification.
        /// </summary>
        public bool IsFold { get; set; }

        public CSelectionExt()
        {
        }
    }
}
