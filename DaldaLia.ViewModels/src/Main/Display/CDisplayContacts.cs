/*
 * View model that exposes a bindable collection of display items for contacts.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using ZenvoTec.Interfaces;
using ZenvoTec;
using TWS_Localizing;

namespace DaldaLia.ViewModels.Main.Display
{
    public class CDisplayContacts : ViewModelBase
    {
        private ObservableCollection<ITwsDisplay> _display;
        /// <summary>
        /// The getter creates an empty collection on first read, so bindings never get null, and
        /// assigning null makes the next read create a new one. The setter raises a change
        /// notification so that bound views pick up the new collection.
        /// </summary>
        public ObservableCollection<ITwsDisplay> Display
        {
            get
            {
                if (_display == null)
                {
                    _display = new ObservableCollection<ITwsDisplay>();
                }
                return _display;
            }
            set
            {
                _display = value;
                RaisePropertyChanged(() => Display);

            }
        }

        public CDisplayContacts()
        {
        }


    }



}
