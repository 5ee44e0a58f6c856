/*
 * Decides which infocard pages to offer for the CContactExt given to the constructor; every flag
 * is recomputed on each read and none raises PropertyChanged. CanShowManageContactsListsPage is
 * fixed at true, so CanShowInfocard never returns false.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using RaldaNo;

namespace ZenvoTec

{
    public class CInfocardContent : ViewModelBase

    {
        CContactExt _contact;

        public bool CanShowInfocard
        {
            get
            {
                return this.CanShowAlerterPage || this.CanShowPhonesPage || this.CanShowInternetPage || this.CanShowPresencePage || this.CanShowInformationsPage ||
                    this.CanShowManageContactsListsPage || this.CanShowHotKeysPage||this.CanShowCallDetails;
            }
        }

        public bool CanShowAlerterPage
        {
            get
            {
                // Driven by the owner's TWS_ALT authorization, not by the contact's own data.
                return _contact.OwnerUser.Authorizations.TWS_ALT;
            }
        }
        public bool CanShowPhonesPage
        {
            get
            {
                // Needs at least one phone with a non-blank Label; a null Phones list makes the
                // lifted null > 0 comparison false.
                return _contact.Contact.Phones?.Count() > 0 && _contact.Contact.Phones.Any(u=>!string.IsNullOrWhiteSpace(u.Label));
            }
        }
        public bool CanShowInternetPage
        {
            get
            {
                // Any one of emails, addresses or URLs suffices; each null collection counts as
                // empty through the same lifted comparison.
                return _contact.Contact.Emails?.Count() > 0 || _contact.Addresses?.Count() > 0 || _contact.Contact.Urls?.Count() > 0;
            }
        }
        public bool CanShowPresencePage
        {
            get
            {
                return _contact.Contact.IsUser;
            }
        }
        public bool CanShowInformationsPage
        {
            get
            {
                return _contact.Informations?.Count() > 0;
            }
        }
        public bool CanShowManageContactsListsPage
        {
            get
            {
                return true;
            }
        }
        public bool CanShowHotKeysPage
        {
            get
            {
                return false;
            }
        }

        public bool CanShowCallDetails
        {
            get
            {
                // Only tests that CallDetails exists, not its content.
                return _contact.CallDetails != null;
            }
        }
        public CInfocardContent(CContactExt content)
        {
            _contact = content;
        }
    }
}
