/*
 * Minimal list view model holding a Guid, a Name and a selection flag; each setter stores the
 * value and raises PropertyChanged, through ViewModelBase, under the property's own name.
 */
using System;
using GalaSoft.MvvmLight;
using RaldaNo;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    /// <summary>
    /// Représentation des liste de contacts light
    /// </summary>
    public class CContactsListLigth : ViewModelBase
    {
        private string _guid;
        public string Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                // Raises on every assignment with no equality check, so assigning the same value
                // again still notifies; the parameterless call picks up the caller's property
                // name.
                _guid = value;
                RaisePropertyChanged();

            }
        }


        /// <summary>
        /// Etat de selection de la liste
        /// </summary>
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

    }
}
