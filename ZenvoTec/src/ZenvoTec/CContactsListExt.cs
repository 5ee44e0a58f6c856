using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;

using RaldaNo;
using DorsaLix;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    /// <summary>
    /// Représentation des liste de contacts à afficher
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    public class CContactsListExt : ViewModelBase,
                                    ITwsDisplay,
                                    IContactsList,
                                    ICloneable

    {
        #region Attributes
        /// <summary>
        ///  Liste des contacts à afficher
        /// </summary>
        private CContactsList _contactsList;

        /// <summary>
        /// Etat de selection de la liste
        /// </summary>
        private bool _isSelected;

        private bool _canPublic;
        private bool _isPublic;
        private string _myGuid;

        /// <summary>
        /// Current User
        /// </summary>
        private CUser _myUser;

        private bool _isDirectory;
        private bool _isSupervised;

        #endregion


        #region ITwsDisplay implementation

        /// <summary>
        /// Delegates to the wrapped list, so this and every other member that reads ContactsList
        /// throws when the constructor returned early on a null list.
        /// </summary>
        public string Guid => ContactsList.Guid;

        public bool IsEnabled => true;

        public bool IsVisible => true;

        /// <summary>
        /// A list is mine unless it is public and owned by someone else. Private lists always count
        /// as mine. Without a user _myGuid stays null, so every public list then counts as someone
        /// else's.
        /// </summary>
        public bool IsMine
        {
            get
            {
                if (IsPublic && ContactsList.OwnerGuid != _myGuid)
                    return false;


                return true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Contacts qui doivent être affichés
        /// </summary>
        public CContactsList ContactsList
        {
            get
            {
                return _contactsList;
            }
            set
            {
                _contactsList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Représente si la liste peut être sélectionnée pour afficher ses contacts
        /// </summary>
        public bool IsSelectable => true;

        /// <summary>
        /// Représente la liste qui est sélectionnés pour afficher ses contacts
        /// </summary>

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

        /// <summary>
        /// Représente si la liste est supervisée
        /// </summary>
        public bool IsSupervised
        {
            get
            {
                return _isSupervised;
            }
            set
            {
                _isSupervised = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Représente si la liste provient d'un annuaire
        /// </summary>
        public bool IsDirectory
        {
            get
            {
                return _isDirectory;
            }
            set
            {
                _isDirectory = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// changeVisibility runs before the notifications so that PublicIdentifier is already
        /// updated when bound views re-read the derived flags.
        /// </summary>
        public bool IsPublic
        {
            get
            {
                return _isPublic;
            }
            set
            {
                _isPublic = value;
                changeVisibility();

                RaisePropertyChanged(nameof(IsPublic));
                RaisePropertyChanged(nameof(IsPublicAndInList));
                RaisePropertyChanged(nameof(IsPublicAndAddable));
                RaisePropertyChanged(nameof(IsPublicDirectory));
            }
        }

        /// <summary>
        /// Only the owner's own public list qualifies, and only while IsPublicAndInList also holds.
        /// </summary>
        public bool IsPublicAndSupervisable
        {
            get
            {
               
                return this.IsMine && this.IsPublic && this.IsPublicAndInList;
            }
        }
        /// <summary>
        /// The owner's own public list has PublicIdentifier equal to its Guid, as set by
        /// changeVisibility. A different value marks a copy of someone else's public list.
        /// </summary>
        public bool IsPublicAndInList
        {
            get
            {       
                return (_isPublic) && (ContactsList.PublicIdentifier != ContactsList.Guid) && !IsDirectory;
            }
        }

        /// <summary>
        /// This is the owner's original public list, seen by another user. It is not a directory
        /// list, and the user can still add it.
        /// </summary>
        public bool IsPublicAndAddable
        {
            get
            {
                return (_isPublic) && (ContactsList.PublicIdentifier == ContactsList.Guid) && !IsDirectory && !IsMine;
            }
        }

        public bool IsPublicDirectory
        {
            get
            {
                return (_isPublic) && IsDirectory;
            }
        }
        /// <summary>
        /// Représente si la liste est repliée ou non
        /// </summary>
        public bool IsFold
        {
            get { return ContactsList.IsFold; }
            set
            {
                ContactsList.IsFold = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Null means not yet decided. It is kept separate from false so a bound three-state
        /// control can show an indeterminate state.
        /// </summary>
        private bool? _canAddContacts = null;

        /// <summary>
        /// Représente si l'on peut ajouter un contact à la liste
        /// </summary>
        public bool? CanAddContacts
        {
            get
            {
                return _canAddContacts;
            }
            set
            {
                _canAddContacts = value;
                RaisePropertyChanged();
            }
        }

        private bool _canAddSelectedContact = false;

        /// <summary>
        /// Représente si l'on peut ajouter le contact courant à la liste
        /// </summary>
        public bool CanAddSelectedContact
        {
            get
            {
                return _canAddSelectedContact;
            }
            set
            {
                _canAddSelectedContact = value;
                RaisePropertyChanged();
            }
        }


        private bool _selectionThreeState;
        public bool SelectionThreeState
        {
            get
            {
                return _selectionThreeState;
            }
            set
            {
                _selectionThreeState = value;
                RaisePropertyChanged();

            }
        }
        #endregion

        #region Propriétés Read Only

        /// <summary>
        /// An already public list owned by me can be toggled only if it is the original, where
        /// PublicIdentifier equals Guid. Otherwise only my own basic, non-directory lists with no
        /// GroupCollabGuid can be published.
        /// </summary>
        public bool CanPublic
        {
            get
            {
                // Si on est déjà dans une liste publique  et si c'est moi
                if (IsPublic && IsMine)
                    return ContactsList.PublicIdentifier == ContactsList.Guid; 

                return !IsDirectory && IsMine
                        && ContactsList.Type == ETypeList.Basic
                        && ContactsList.GroupCollabGuid == null;
            }
        }

        /// <summary>
        /// Deleting follows exactly the same rule as editing.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                return CanEdit;
            }
        }

        /// <summary>
        /// Unlike CanEdit, a directory list that is mine and Basic passes the last check here.
        /// </summary>
        public bool CanEditAndAddContact
        {
            get
            {
                // Si on est déjà dans une liste publique  et si c'est moi
                if (IsPublic && IsMine && !IsDirectory)
                    return ContactsList.PublicIdentifier == ContactsList.Guid;

                return IsMine && ContactsList.Type == ETypeList.Basic;
            }
        }

        /// <summary>
        /// For my own public, non-directory list, editing is allowed only on the original, not on
        /// an imported copy.
        /// </summary>
        public bool CanEdit
        {
            get
            {

                // Si on est déjà dans une liste publique  et si c'est moi
                if (IsPublic && IsMine && !IsDirectory)
                    return ContactsList.PublicIdentifier == ContactsList.Guid;

                
                return !IsDirectory && IsMine && ContactsList.Type == ETypeList.Basic;

            }
        }


        public bool CanSort
        {
            get
            {
                return IsMine;
            }
        }


        public bool CanDisplayContact
        {
            get
            {
                return IsMine && ContactsList.Type == ETypeList.Basic;
            }
        }

        /// <summary>
        /// Check if it's possible to open the contacts list `NewContactPage`
        /// Possible to open on Basic user list type and GroupCollab
        /// </summary>
        public bool CanOpenDetail
            => !ContactsList.Type.Equals(ETypeList.News);

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CContactsListExt(CContactsList contactsList, CUser user = null, string supervisedList = "")
        {
            if (contactsList == null)
                return;

            CLogger.Trace("new CContactsListExt : " + contactsList.Name);

            // With no user, _myGuid and _myUser stay null. See IsMine.
            if (user != null)
            {
                _myGuid = user.User.Guid;
                _myUser = user;

            }


            // ContactsList must be assigned before IsPublic, because the IsPublic setter reads it
            // through changeVisibility and the derived flags.
            ContactsList = contactsList;
            // Setting IsPublic here also runs changeVisibility. A list that is not public and is
            // mine gets its PublicIdentifier reset to null. A public list keeps its existing
            // identifier.
            IsPublic = (!string.IsNullOrEmpty(ContactsList?.PublicIdentifier));

            // This is a substring test on the supervisedList string, not a match on separate
            // items. The default empty string matches nothing.
            if (ContactsList.Guid != null)
                IsSupervised = supervisedList.Contains(ContactsList.Guid);

            // This guarantees that at least one sort key exists. A missing or empty sort list
            // defaults to Last_First_Name.
            if (ContactsList.SortContact == null)
                ContactsList.SortContact = new List<ESortContact>();

            if (ContactsList.SortContact.Count == 0)
                ContactsList.SortContact.Add(ESortContact.Last_First_Name);
        }
        #endregion

        /// <summary>
        /// Met à jour l'identifiant public de la liste selon sa visibilité
        /// </summary>
        private void changeVisibility()
        {
            if (IsMine && ContactsList != null)
            {
                if (IsPublic)
                {
                    if (string.IsNullOrEmpty(ContactsList.PublicIdentifier))
                    {
                        ContactsList.PublicIdentifier = ContactsList.Guid;
                        ContactsList.OwnerFirstname = this._myUser.User.Firstname;
                        ContactsList.OwnerLastname = this._myUser.User.Lastname;
                    }
                }
                else
                {
                    ContactsList.PublicIdentifier = null;
                }
            }
            // IsDirectory is raised even when nothing changed, so views re-evaluate any bindings
            // that depend on it.
            RaisePropertyChanged(nameof(IsDirectory));
        }

        /// <summary>
        /// MemberwiseClone copies every flag and the user. The wrapped CContactsList is cloned
        /// separately so that editing the copy leaves the original list unchanged.
        /// </summary>
        public object Clone()
        {

            var c = (CContactsListExt)this.MemberwiseClone();
            c.ContactsList = (CContactsList)this.ContactsList.Clone();

            return c;
        }

        public override string ToString()
        {
            return this.ContactsList.Name;
        }
    }
}
