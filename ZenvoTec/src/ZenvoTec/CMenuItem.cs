/*
 * Bindable IMenuItem built on ObservableObject: setters store the value and raise PropertyChanged
 * by name, with UserData as the one property that notifies nothing. Selection and enablement are
 * linked, because IsEnabled reports false while the item is selected, so the IsSelected setter
 * announces both. Template, Style, CustomGuid, Sender and UserData are stored for consumers and
 * not read by the class itself.
 */
using GalaSoft.MvvmLight;
using System.Windows.Input;

using RaldaNo;

using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CMenuItem :ObservableObject,  IMenuItem
    {
        private string _text;
        private bool _isSelected;
        private ICommand _command;
        private ICommand _commandDelete;
        /// <summary>
        /// Stores the caller's enable wish; the IsEnabled getter masks it while _isSelected is
        /// true.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isVisible = true;
        private object _parameter;
        private string _template;
        private string _style;
        private string _customGuid;
        private bool _deletable;
        private object _sender;
        private object _userData;
        /// <summary>
        /// Starts at eNone until a presence is assigned.
        /// </summary>
        private EPresenceType _presenceType = EPresenceType.eNone;

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                RaisePropertyChanged(nameof(Text));

            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
                // IsEnabled is derived from _isSelected, so it must be re-announced here; without
                // this, a bound control would stay enabled after its item became selected.
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// Command and CommandDelete are stored as given; this class never executes them or checks
        /// CanExecute.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
                RaisePropertyChanged(nameof(Command));

            }
        }
    
        public bool IsEnabled
        {
            get
            {
                // Example: _isEnabled true and _isSelected true read as false; clearing the
                // selection makes it read true again without touching _isEnabled.
                return _isEnabled && !_isSelected;
            }
            set
            {
                // Setting true while selected still reads back false, since the getter combines
                // both fields.
                _isEnabled = value;
               
                RaisePropertyChanged(nameof(IsEnabled));

            }
        }
        

        public object Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                _parameter = value;
                RaisePropertyChanged(nameof(Parameter));

            }
        }

        public string Template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
                RaisePropertyChanged(nameof(Template));

            }
        }

        public string CustomGuid
        {
            get
            {
                return _customGuid;
            }
            set
            {
                _customGuid = value;
                RaisePropertyChanged(nameof(CustomGuid));

            }
        }

        public bool Deletable
        {
            get
            {
                return _deletable;
            }
            set
            {
                _deletable = value;
                RaisePropertyChanged(nameof(Deletable));

            }
        }

        public object Sender
        {
            get
            {
                return _sender;
            }
            set
            {
                _sender = value;
                RaisePropertyChanged(nameof(Sender));

            }
        }

        public object UserData
        {
            get
            {
                return _userData;
            }
            set
            {
                // No PropertyChanged here, so bound views keep showing the old UserData after a
                // change.
                _userData = value;
            }
        }

        public ICommand CommandDelete
        {
            get
            {
                return _commandDelete;
            }
            set
            {
                _commandDelete = value;
                RaisePropertyChanged(nameof(CommandDelete));

            }
        }

        public string Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                RaisePropertyChanged(nameof(Style));

            }
        }

        /// <summary>
        /// IsVisible is independent of selection, unlike IsEnabled.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                RaisePropertyChanged(nameof(IsVisible));

            }
        }

        public EPresenceType PresenceType 
        { 
            get
            {
                return _presenceType;
            }
            set
            {
                _presenceType = value;
                RaisePropertyChanged(nameof(PresenceType));

            }

        }
    }

}
