/*
 * Wraps a CDocument for display together with the current user and a contact, working out
 * ownership, which share types to offer and whether the share type may change. The constructor
 * copies the owner's server name into CurrentServerName, which getPictureUrl uses to rewrite
 * picture URLs. ShareType and LastShareType work as a pair: a ShareType assignment made while
 * LastShareType is still empty also sets it, and ShareTypeList and CanChangeShareType compare the
 * two. Disposal releases the wrapped contact, so the instance takes ownership of the CContactExt
 * it was given.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using Sharpnado.Tasks;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace ZenvoTec
{
    public class CDocumentExt : ViewModelBase, ITwsDisplay, IDisposable
    {
        #region variables
        private CDocument _document;
        private CUser _user;
        private CContactExt _contact;
        private bool _contactIsOpen;
        private bool _isDisplayChildDocument;
        /// <summary>
        /// Starts as the enum name from ToString, while the setters substitute a lowercased name
        /// for null; comparisons below lowercase both sides, so either casing matches.
        /// </summary>
        private string _shareType = EShareType.Private.ToString();
        /// <summary>
        /// Stays null until LastShareType or ShareType is first assigned.
        /// </summary>
        private string _lastShareType;
        /// <summary>
        /// Created on the first ShareTypeList read and reused afterwards, so bindings keep seeing
        /// the same collection instance while it is cleared and refilled.
        /// </summary>
        private ObservableCollection<string> _shareTypeList = null;
        private RelayCommand _command_Open;
        private bool _isSelected;

        #endregion

        #region Methods
        private string getPictureUrl()
        {
            string strPictureUrl = null;


            if(!string.IsNullOrEmpty(Document.OwnerPicture))
            {
                strPictureUrl = Document.OwnerPicture.Replace("[-ServerName-]", CurrentServerName);
            }
            else if (!string.IsNullOrEmpty(Document.ToPicture))
            {
                strPictureUrl = Document.ToPicture.Replace("[-ServerName-]", CurrentServerName);
            }
            UriBuilder builder = new UriBuilder(strPictureUrl);
            builder.Host = CurrentServerName;
            strPictureUrl = builder.Uri.ToString();

            return strPictureUrl;
        }

        /// <summary>
        /// owner is dereferenced for its CurrentServerName, so it must not be null; document and
        /// contact are stored as given, and each assignment raises PropertyChanged.
        /// </summary>
        public CDocumentExt(CDocument document, CUser owner, CContactExt contact)
        {
            Document = document;
            User = owner;
            Contact = contact;
            CurrentServerName = owner.CurrentServerName;
        }

        private void loadContact(string userGuid)
        {
        }
        #endregion

        #region Properties
        public string Guid => Document.Guid;

        public bool IsDisplayChildDocument
        {
            get
            {
                return _isDisplayChildDocument;
            }
            set
            {
                _isDisplayChildDocument = value;
                RaisePropertyChanged();
            }
        }

        public CDocument Document
        {
            get
            {
                return _document;
            }
            set
            {
                _document = value;
                RaisePropertyChanged();
            }
        }
        public CUser User
        {
            get
            {
                return _user;
            }
            set
            {
                _user = value;
                RaisePropertyChanged();
            }
        }

        public CContactExt Contact
        {
            get
            {
                return _contact;
            }
            set
            {
                _contact = value;
                RaisePropertyChanged();
            }
        }

        public bool IsFold { get; set; }

        public bool ContactIsOpen
        {
            get
            {
                return _contactIsOpen;
            }
            set
            {
                _contactIsOpen = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A null assignment is stored as the lowercased Private name, so after any set the value
        /// is non-null.
        /// </summary>
        public string LastShareType
        {
            get
            {

                return _lastShareType;
            }
            set
            {
                if (value == null)
                {
                    _lastShareType = EShareType.Private.ToString().ToLower();
                }
                else
                {
                    _lastShareType = value;
                }
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// While LastShareType is still empty, the value assigned here is copied into it as the
        /// baseline that CanChangeShareType and ShareTypeList compare against; later assignments
        /// leave it alone. Null becomes the lowercased Private name in both. Example: setting
        /// "Together" then "Public" leaves LastShareType "Together" and ShareType "Public".
        /// </summary>
        public string ShareType
        {
            get
            {
                return _shareType;
            }
            set
            {
                if (string.IsNullOrEmpty(LastShareType))
                {
                    LastShareType = value;
                }

                if (value == null)
                {
                    _shareType = EShareType.Private.ToString().ToLower();
                }
                else
                {
                    _shareType = value;
                }

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Every read clears and refills the same collection according to the document's
        /// timestamps, so merely reading it changes what bound views show.
        /// </summary>
        public ObservableCollection<string> ShareTypeList
        {
            get
            {
                if (_shareTypeList == null)
                {
                    _shareTypeList = new ObservableCollection<string>();
                }

               // Created within the last five minutes (CreateOn converted to local time and
               // compared with DateTime.Now): all three types are offered.
               if(Document.CreateOn.ToLocalTime() > DateTime.Now.AddMinutes(-5))
                {
                    _shareTypeList.Clear();
                    _shareTypeList.Add(EShareType.Public.ToString());
                    _shareTypeList.Add(EShareType.Together.ToString());
                    _shareTypeList.Add(EShareType.Private.ToString());

                    return _shareTypeList;

                }

                

                // Never updated, or updated within five minutes: Public is always offered, plus
                // Together when LastShareType is together, or Together and Private when it is
                // private, compared case-insensitively. Example: LastShareType "private" gives
                // Public, Together, Private; "public" gives only Public.
                if(Document.UpdateOn == DateTime.MinValue || Document.UpdateOn.ToLocalTime() > DateTime.Now.AddMinutes(-5))
                {
                    _shareTypeList.Clear();
                    _shareTypeList.Add(EShareType.Public.ToString());
                    if (_lastShareType.ToLower() == EShareType.Together.ToString().ToLower())
                    {
                        _shareTypeList.Add(EShareType.Together.ToString());

                    }

                    if (_lastShareType.ToLower() == EShareType.Private.ToString().ToLower())
                    {
                        _shareTypeList.Add(EShareType.Together.ToString());
                        _shareTypeList.Add(EShareType.Private.ToString());

                    }

                    return _shareTypeList;


                }


                // Older documents: while the collection is still empty because no earlier read
                // filled it, all three are offered; otherwise the list narrows by the current
                // ShareType, keeping Public, adding Together unless it is public and Private only
                // when it is private. Example: ShareType "Together" gives Public, Together.
                if (_shareTypeList.Count == 0)
                {
                    _shareTypeList.Add(EShareType.Public.ToString());
                    _shareTypeList.Add(EShareType.Together.ToString());
                    _shareTypeList.Add(EShareType.Private.ToString());
                }
                else
                {
                    _shareTypeList.Clear();
                    _shareTypeList.Add(EShareType.Public.ToString());

                    if (_shareType.ToLower() != EShareType.Public.ToString().ToLower())
                    {
                        _shareTypeList.Add(EShareType.Together.ToString());
                    }


                    if (_shareType.ToLower() == EShareType.Private.ToString().ToLower())
                    {
                        _shareTypeList.Add(EShareType.Private.ToString());
                    }

                }

                return _shareTypeList;
            }
        }

        /// <summary>
        /// Matches the user's PersonGuid against the document's OwnerGuid; any null link or empty
        /// identifier gives false, so two empty values never count as a match. DisplayShareType
        /// relies on the Document null check here before it reads Document.IsOpen.
        /// </summary>
        public bool IsMine
        {
            get
            {
                return (User != null)
                    && (User.User != null)
                    && (!string.IsNullOrEmpty(User.User.PersonGuid))
                    && (Document != null)
                    && (!string.IsNullOrEmpty(Document.OwnerGuid))
                    && (User.User.PersonGuid == Document.OwnerGuid);
            }
        }

        public bool DisplayShareType
        {
            get
            {
                // Shown only for the owner's document that is not open and has at least one child
                // document with non-empty Text.
                if (IsMine && !Document.IsOpen)
                    if(Document.ChildDocuments != null && Document.ChildDocuments.Count > 0)
                    {
                        return (Document.ChildDocuments.FirstOrDefault(u => !string.IsNullOrEmpty(u.Text)) != null);
                    }
                  
                return false;
            }
        }

        public bool CanChangeShareType
        {
            get
            {
                // Example: LastShareType and ShareType both "Private" gives true, both "Public"
                // gives false, and any difference gives true. The equality test is case-sensitive,
                // so "Private" against "private" counts as a difference.
                if (DisplayShareType)
                {
                    if(LastShareType == ShareType)
                    {
                        return ShareType.ToLower() != EShareType.Public.ToString().ToLower();
                    }                    
                    else
                    {
                        return true;
                    }                    
                }
                    
                return false;
            }
        }

        public RelayCommand Command_Open
        {
            get
            {
                // Created on first read and cached, so later reads return the same command
                // instance.
                if (_command_Open == null)
                {
                    _command_Open = new RelayCommand(onOpen);
                }

                return _command_Open;
            }
        }

        #endregion

        #region Methodes
        /// <summary>
        /// This sends Contact, which may be null when none was given or set.
        /// </summary>
        private void onOpen()
        {
            CMessengerManager.OPEN_CONTACT_IN_NOTES_PAGE.Send(Contact);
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
                RaisePropertyChanged();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool disposed = false;

        private string _currentServerName;
        /// <summary>
        /// Host substituted into picture URLs by getPictureUrl; the constructor copies it from the
        /// owner.
        /// </summary>
        public string CurrentServerName
        {
            get
            {
                return _currentServerName;
            }
            set
            {
                _currentServerName = value;
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// The false path leaves Contact untouched, since other managed objects may already have
        /// been finalized.
        /// </summary>
        ~CDocumentExt()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppresses finalization so the finalizer doesn't run Dispose(false) after an
            // explicit Dispose.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Disposes the contact passed to the constructor, so callers must not keep using
                // it afterwards; clearing the property also raises PropertyChanged for Contact.
                Contact?.Dispose();
                this.Contact = null;
            }
            disposed = true;
        }
        #endregion
    }
}
