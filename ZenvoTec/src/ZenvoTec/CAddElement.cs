using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    /// <summary>
    /// Entry shown in a list that can be added and selected. Guid and IsFold raise no change
    /// notification, so bindings do not see later changes to them.
    /// </summary>
    public class CAddElement : ViewModelBase, ITwsDisplay
    {
        /// <summary>
        /// Contact Guid for the addelement
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// SelectedItem
        /// </summary> 
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Raises the change notification even when the value is unchanged; Icon, Name and
                // Command behave the same way.
                _isSelected = value; RaisePropertyChanged("IsSelected");
            }
        }
        
        /// <summary>
        /// Icon to be displayed
        /// <remarks>Use IconConvert to have the associated icon path</remarks>
        /// </summary>
        private string _icon;
        public string Icon{
            get => _icon;
            set
            {
                _icon = value;
                RaisePropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Name to be disaplyed
        /// </summary>
        private string _name;
        public string Name {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        
        /// <summary>
        /// Does the item allow to expand childrend
        /// </summary>
        public bool IsFold { get; set; }

        /// <summary>
        /// Command to be executed
        /// </summary>
        private RelayCommand _command;
        /// <summary>
        /// Replacing the command raises a notification so bound controls pick up the new instance.
        /// </summary>
        public RelayCommand Command
        {
            get => _command;
            set
            {
                _command = value;
                RaisePropertyChanged("Command");
            }
        }
    }
}
