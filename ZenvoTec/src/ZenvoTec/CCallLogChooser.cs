using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using RaldaNo;

namespace ZenvoTec
{
    /// <summary>
    /// Entry offered when picking from the call log. Every setter raises a change notification,
    /// even when the value is unchanged.
    /// </summary>
    public class CCallLogChooser : ViewModelBase
    {
        /// <summary>
        /// Guid de l'utilisateur
        /// </summary>
        private string _userGuid;
        public string UserGuid
        {
            get => _userGuid;
            set { _userGuid = value; RaisePropertyChanged("UserGuid"); }
        }

        /// <summary>
        /// Nom de l'utilisateur
        /// </summary>
        private string _name;
        public string Name
        {
            get => _name;
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        /// <summary>
        /// Type de l'objet (contact, candidat, etc)
        /// </summary>
        private EGuidType _type;
        public EGuidType Type
        {
            get => _type;
            set { _type = value; RaisePropertyChanged("Type"); }
        }

        /// <summary>
        /// Numéro de téléphone
        /// </summary>
        private string _number;
        public string Number
        {
            get => _number;
            set { _number = value; RaisePropertyChanged("Number"); }
        }
    }
}
