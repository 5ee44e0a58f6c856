/*
 * Wraps a CContact with its owning CUser for display: it computes the display name, resolves the
 * picture URI and exposes presence entries by type. The constructor normalises the shared contact
 * in place, filling a name for unnamed contacts, defaulting phone labels and typing mobile
 * numbers, then subscribes to presence updates. Dispose unsubscribes with the stored key and
 * clears Contact and OwnerUser; afterwards members such as Guid throw, while the Presence getters
 * return null. Derived classes extend Dispose(bool).
 */
using System;
using System.Linq;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Extensions;
using ZenvoTec.Files;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using TWS_Logger;

// ReSharper disable once CheckNamespace
namespace ZenvoTec
{
    /// <summary>
    /// Contact Model
    /// </summary>
    public class CContactBase : ObservableObject, ITwsDisplay, ICloneable, IDisposable, IContact, IContactBase
    {
        /// <summary>
        /// Set to false by the constructor when the contact has no first name, last name or
        /// company.
        /// </summary>
        private bool _isKnown = true;
        private bool _disposed;
        /// <summary>
        /// The key used for the presence subscription, or null when none was made, so Dispose
        /// unsubscribes exactly what was registered.
        /// </summary>
        private string _presenceKey;

        #region PROPERTIES
        private CContact _contact;
        private bool _isSelected;
        private string _currentPicture;
        private string _currentServerName;

        public CContact Contact 
        {
            get 
            {
                return _contact;
            }
            set {
                _contact = value;
                RaisePropertyChanged("Contact");
            }
        }
        public string Guid 
        {
            get { return Contact.Guid; }
        }
        public CUser OwnerUser { get; private set; }
        public bool IsFold { get; set; }
        public bool IsSelected {
            get { return _isSelected; }
            set { this._isSelected = value; this.RaisePropertyChanged("IsSelected"); }
        }

        public string CurrentServerName {
            get { return _currentServerName; }
            set {
                this._currentServerName = value;
                this.RaisePropertyChanged("CurrentServerName");
            }
        }

        public string DisplayName {
            get {
                try 
                {
                    // Recomputed on every read with the owner's name-order setting; any exception
                    // is logged and an empty string returned instead.
                    return ZenvoTec.Tools.CTools.DisplayContactName(_contact?.Lastname, _contact?.Firstname, _contact?.Company, null, this.isLastnameFirst(), true, true, Contact?.UserInfos?.Username);
                }
                catch (Exception exception)
                {
                    CLogger.Error(exception);
                }

                return string.Empty;
            }
        }
        public string CurrentPicture {
            get { return _currentPicture; }
            set {
                this._currentPicture = value;
                this.RaisePropertyChanged("CurrentPicture");
            }
        }

        public bool ItKnown
        {
            get { return _isKnown; }
            set { _isKnown = value; RaisePropertyChanged("ItKnown"); }
        }

        public bool IsCompany 
        {
            get {
                // True only for a contact with no first or last name, a non-blank company and not
                // a user, e.g. Company "Acme" with blank names.
                if (string.IsNullOrWhiteSpace(_contact.Firstname) && string.IsNullOrWhiteSpace(_contact.Lastname)
                    && !string.IsNullOrWhiteSpace(_contact.Company) && !_contact.IsUser)
                {
                    return true;
                }

                return false;
            }
        }

        public bool CanSendSMS
        {
            get
            {
                // Needs both the owner's AuthorizeSms parameter and at least one phone typed
                // Mobile, which the constructor assigns from labels containing "mobile".
                var authorizeSms = OwnerUser.Parameters.AuthorizeSms.TypedValue;

                return authorizeSms && Contact.Phones.Any(u => u.Type == EContactInfoType.Mobile);
            }
        }
        #endregion

        public CContactBase(CContact contact, CUser ownerUser)
        {
            CurrentServerName = ownerUser.CurrentServerName;

            this.Contact = contact;
            this.OwnerUser = ownerUser;

            // Server-relative pictures, detected case-insensitively by "tws/tws_data", become
            // absolute against the owner's TWS_URI; any other value is used unchanged.
            if (contact.Picture != null && contact.Picture.ToLower().Contains("tws/tws_data"))
            {
                this.CurrentPicture = ZenvoTec.Tools.CTools.BuildUri(ownerUser.TWS_URI, contact.Picture);
            }
            else
            {
                this.CurrentPicture = contact.Picture;
            }

            if (string.IsNullOrWhiteSpace(contact.Firstname) && string.IsNullOrWhiteSpace(contact.Lastname) && string.IsNullOrWhiteSpace(contact.Company))
            {
                this.ItKnown = false;
                // Writes into the shared CContact, so every view of this contact shows the first
                // phone number as its name; a contact without phones falls back to the public
                // number when it is a CGenericUser.
                this.Contact.Lastname = this.Contact.Phones.FirstOrDefault()?.Value;
                if (string.IsNullOrWhiteSpace(this.Contact.Lastname))
                {
                    var genericUser = contact as CGenericUser;
                    if (genericUser != null)
                    {
                        // User with public Number
                        this.Contact.Lastname = genericUser.m_publicUserNumber;
                    }
                }
            }

            // DisplayName is computed, so name changes on the contact are forwarded as a
            // DisplayName notification for bindings.
            Contact.PropertyChanged += (s, e) => {
                switch (e.PropertyName)
                {
                    case "Firstname":
                    case "Lastname":
                        this.RaisePropertyChanged("DisplayName");
                        break;
                }
            };

            if (!string.IsNullOrWhiteSpace(Guid))
            {
                // For Collab contacts presence is followed for the first member other than the
                // owner; Dispose unsubscribes with the same key.
                if (contact.Type == EContactType.Collab) {
                    var jidUser = contact.GroupCollab.Userguids.FirstOrDefault(u => u != ownerUser.User.Guid);
                    if (!string.IsNullOrWhiteSpace(jidUser))
                    {
                        _presenceKey = jidUser;
                        CMessengerManager.GENERICEVENT_PRESENCE.Receive(this, jidUser, onPresenceChanged);
                    }
                }
                else
                {
                    _presenceKey = Guid;
                    CMessengerManager.GENERICEVENT_PRESENCE.Receive(this, Guid, onPresenceChanged);
                }
            }

            if (Contact.Phones != null)
            {
                foreach (var phone in Contact.Phones)
                {
                    // A phone without a label is labelled "[Work]"; one labelled "Mobile Phone"
                    // becomes type Mobile, which CanSendSMS relies on.
                    if (phone.Label == null)
                        phone.Label = "[Work]";

                    if (phone.Label.ToLower().Contains("mobile"))
                    {
                        phone.Type = EContactInfoType.Mobile;
                    }
                }
            }
        }

        private void onPresenceChanged(NotificationMessage<CGenericPresence> obj)
        {
            // Applies the update to the contact, but only PresenceTWS is announced; the other
            // Presence getters refresh only when re-read.
            this.Contact.ChangePresence(obj.Content);
            RaisePropertyChanged("PresenceTWS");
        }

		/// <summary>
		/// Each Presence getter returns the first entry of its type, or null when there is none or
		/// the contact is already disposed.
		/// </summary>
		public CPresenceInfo PresenceTWS {
			get {
				if(Contact == null)
				{
					return null;
				}
				return this.Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.ALIVE_SDK);
			}
		}
		public CPresenceInfo PresenceTELEPHONY {
			get {
				if(Contact == null)
				{
					return null;
				}
				return this.Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.ALIVE_STANDARD);
			}
		}
        public CPresenceInfo PresenceMOBILE
        {
            get
            {
                if (Contact == null)
                {
                    return null;
                }
                return this.Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.MOBILE);
            }
        }
        public CPresenceInfo PresenceCALENDAR
        {
            get
            {
                if (Contact == null)
                {
                    return null;
                }
                return this.Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.CALENDAR);
            }
        }

        public object Clone()
        {
            CLogger.Trace("Clone");
            // Shallow copy: the clone shares Contact and OwnerUser and copies _presenceKey and
            // _disposed, while the presence registration stays with the original instance.
            return this.MemberwiseClone();
        }

        public CContact GetContact()
        {
            return this.Contact;
        }

        public void ChangePicture(CPictureChanged pictureChanged)
        {
            // Matches on either the contact's Guid or its PersonGuid; the new picture is always
            // made absolute against TWS_URI, and a null result becomes an empty string.
            if (pictureChanged.UserGuid == this.Contact.Guid || pictureChanged.UserGuid == this.Contact.PersonGuid)
            {
                this.Contact.Picture = pictureChanged.Uri;
                this.CurrentPicture = ZenvoTec.Tools.CTools.BuildUri(OwnerUser.TWS_URI, this.Contact.Picture);
                if (this.CurrentPicture == null)
                {
                    this.CurrentPicture = "";
                }
            }
        }

        private bool isLastnameFirst()
        {
            // False when there is no owner or the parameter is absent, so names default to
            // first-name-first order.
            return (this.OwnerUser != null
                    && this.OwnerUser.Parameters.IsLastNameFirst != null
                    && this.OwnerUser.Parameters.IsLastNameFirst.TypedValue);
        }

        public override string ToString()
        {
            // Appends the display name, passed through RaldaNo's conversion and lowercased, to the
            // base text after a dash.
            return base.ToString() + "-" + RaldaNo.CTools.ConvertirChaineSansAccent(this.DisplayName).ToLower();
        }

        ~CContactBase()
        {
            this.Dispose(false);
        }

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing; the finalizer path only marks the object disposed without
            // unsubscribing or clearing references.
            if (_disposed) return;

            if (disposing)
            {
                if (_presenceKey != null)
                    CMessengerManager.GENERICEVENT_PRESENCE.Unreceive(this, _presenceKey, onPresenceChanged);

                // Clearing Contact raises its PropertyChanged and makes Guid and the other
                // Contact-based members throw from here on.
                this.Contact = null;
                this.OwnerUser = null;
            }

            _disposed = true;
        }
        #endregion
    }
}
