/*
 * Keeps each contact's IsAvailable and IsRinging flags in step with presence, supervision and
 * list-selection events received through the messenger. Each handler picks the affected contacts
 * from MyPeople, the displayed list or the search results and passes them to
 * refreshContactExtAvailability. That method moves onto the UI thread and combines
 * GetAvailabilityByContactExt with the ringing check. setIsAvailable then writes the flags and
 * sends an AVAILABILITY action, but only when availability changes and the contacts manager is
 * initialised. The refresh command reruns this for all of MyPeople.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Contacts
{
    /// <summary>
    /// classe qui gere la disponibilité des utilisateurs
    /// </summary>
    public class CPresencesManager
    {

        #region commands

        /// <summary>
        /// Created on the first read of the property and reused afterwards, so every binding gets
        /// the same command instance.
        /// </summary>
        private RelayCommand _command_RefreshAvailabilityParameters;
        public RelayCommand Command_RefreshAvailabilityParameters
        {
            get
            {
                if (this._command_RefreshAvailabilityParameters == null)
                {
                    this._command_RefreshAvailabilityParameters = new RelayCommand(this.onRefreshAvailabilityParameters, this.canRefreshAvailabilityParameters);
                }
                return this._command_RefreshAvailabilityParameters;
            }
        }

        private bool canRefreshAvailabilityParameters()
        {
            // The manual refresh can run only when the application runs as SmartAttendant;
            // onSupervisionChanged reuses this check as its own guard.
            return ViewModelLocator.IsSmartAttendant;
        }

        private void onRefreshAvailabilityParameters()
        {
            this.refreshAll();
        }

        #endregion

        #region constructeurs
        public CPresencesManager()
        {
            this.initMessenger();
        }
        #endregion


        #region methods

        private void initMessenger()
        {
            CMessengerManager.GENERICEVENT_PRESENCE.Receive(this, this.onPresenceChanged);
            CMessengerManager.GENERICEVENT_SUPERVISION.Receive(this, this.onSupervisionChanged);
            CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Receive(this, this.onListSelected);
        }

        private void onListSelected(NotificationMessage<ITwsDisplay> obj)
        {
            if (obj != null && obj.Content != null)
            {
                CContactsListExt contactsListExt = obj.Content as CContactsListExt;
                // Only a public list that does not belong to the current user triggers a refresh
                // of the displayed contacts; the user's own lists and private lists are left as
                // they are.
                if (contactsListExt != null && contactsListExt.IsPublic && !contactsListExt.IsMine)
                {
                    this.refreshAllContactsDisplayed();
                }
            }
        }

        private async void onSupervisionChanged(NotificationMessage<CGenericConnectionSupervision> obj)
        {
            // Supervision events are acted on only in SmartAttendant mode, matching the refresh
            // command's CanExecute.
            if (this.canRefreshAvailabilityParameters())
            {
                var listeContact = new System.Collections.Generic.List<CContactExt>();
                // An event without a device number cannot be matched to any contact and is
                // ignored.
                if (!string.IsNullOrEmpty(obj.Content.m_deviceNumber))
                {
                    var deviceNumber = obj.Content.m_deviceNumber;
                    // A contact matches when any of its phone values equals the device number
                    // exactly, so the same number written in another format does not match.
                    listeContact.AddRange(ViewModelLocator.Instance.ContactsManager.MyPeople.Where(u => u.Contact.Phones != null && u.Contact.Phones.Count > 0 && u.Contact.Phones.FirstOrDefault(d => d.Value == deviceNumber) != null));
                    if (ViewModelLocator.Instance.ContactsManager.ContactsManager.IsActiveSearch)
                    {
                        // Search results are added only while a search is active; a contact found
                        // both in MyPeople and in the results is refreshed once for each.
                        listeContact.AddRange(ViewModelLocator.Instance.ContactsManager.ContactsManager.SearchedContactsExt.Where(u => u.Contact.Phones != null && u.Contact.Phones.Count > 0 && u.Contact.Phones.FirstOrDefault(d => d.Value == deviceNumber) != null));
                    }

                    if (listeContact.Count() > 0)
                    {
                        listeContact.AsParallel().ForAll(async contactExt =>
                        {
                            await this.refreshContactExtAvailability(contactExt);
                        });
                    }
                }
            }
        }

        private async void onPresenceChanged(NotificationMessage<CGenericPresence> obj)
        {
            // The event's ContactGuid is looked up in MyPeople first; if the person is not there,
            // the displayed list and the search results are not refreshed either.
            var contactExt = ViewModelLocator.Instance.ContactsManager.MyPeople.
                                FirstOrDefault(u => u.Contact.PersonGuid == obj.Content.ContactGuid);
            if (contactExt != null)
            {
                await this.refreshContactExtAvailability(contactExt);

                // Entries for the same person in the displayed list and the search results are
                // refreshed as well, matched on PersonGuid.
                ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt.Where(contact => contact.Contact.PersonGuid == obj.Content.ContactGuid).
                    ForEach(contact =>
                    {
                        this.refreshContactExtAvailability(contact);
                    });

                ViewModelLocator.Instance.ContactsManager.ContactsManager.SearchedContactsExt.Where(contact => contact.Contact.PersonGuid == obj.Content.ContactGuid).
                    ForEach(contact =>
                    {
                        this.refreshContactExtAvailability(contact);
                    });
            }
        }
        /// <summary>
        /// indique si le contact est disponible ou non en fonction de ses presences et appels 
        /// </summary>
        public Boolean GetAvailabilityByContactExt(CContactExt contactExt)
        {
            try
            {
                // The checks run in a fixed order, and the first one that matches returns false:
                // an active telephony connection, then TWS status "offline", then calendar "oof",
                // then calendar "busy" combined with TWS "absent". Each check applies only when
                // its presence flag in the parameters is on. Statuses are compared in lower case.
                if (ViewModelLocator.Parameters.IsTelephonyPresence.TypedValue && contactExt.CurrentSupervisionState != null && contactExt.CurrentSupervisionState.State == ESupervisionsStates.CONNECTED)
                {
                    return false;
                }

                if (ViewModelLocator.Parameters.IsTWSPresence.TypedValue && contactExt.PresenceTWS != null && !string.IsNullOrEmpty(contactExt.PresenceTWS.StatusBusy) && 
                    contactExt.PresenceTWS.StatusBusy.ToLower() == "offline")
                {
                    return false;
                }

                if (ViewModelLocator.Parameters.IsCalendarPresence.TypedValue && contactExt.PresenceCALENDAR != null && !string.IsNullOrEmpty(contactExt.PresenceCALENDAR.StatusBusy))
                {
                    if (contactExt.PresenceCALENDAR.StatusBusy.ToLower() == "oof")
                    {
                        return false;
                    }

                    // Example: calendar "Busy" with TWS "Absent" gives false, while calendar
                    // "Busy" with TWS "Online" falls through to true.
                    if (contactExt.PresenceCALENDAR.StatusBusy.ToLower() == "busy" &&
                        ViewModelLocator.Parameters.IsTWSPresence.TypedValue &&
                        contactExt.PresenceTWS.StatusBusy.ToLower() == "absent")
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during the checks is logged, and the contact is then treated as
                // available.
                CLogger.Error(e);
            }

            return true;
        }

        private async void refreshAll()
        {
            
                await Task.Factory.StartNew(() =>
                {
                    ViewModelLocator.Instance.ContactsManager.MyPeople.ForEach(
                                      async c => await this.refreshContactExtAvailability(c));
                });
        }

        private async void refreshAllContactsDisplayed()
        {

            await Task.Factory.StartNew(() =>
            {
                ViewModelLocator.Instance.ContactsManager.ContactsManager.DisplayContactsExt.ForEach(
                                  async c => await this.refreshContactExtAvailability(c));
            });
        }

        private async Task refreshContactExtAvailability(CContactExt contactExt)
        {
            // The dispatcher helper is resolved from SimpleIoc on every call. Both flags are
            // computed inside the UI callback, so they read the contact's state at that moment.
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                try
                {
                    setIsAvailable(contactExt, this.GetAvailabilityByContactExt(contactExt), this.GetRingingByContactExt(contactExt));
                }
                catch (Exception)
                {
                    if (contactExt != null)
                    {
                        // If computing the flags throws, the contact falls back to available and
                        // not ringing.
                        setIsAvailable(contactExt, true, false);
                    }
                }
            });
        }

        private bool GetRingingByContactExt(CContactExt contactExt)
        {
            if(contactExt != null)
            {
                // Ringing is true only while the supervision state is RINGING; a null contact or a
                // null state gives false.
                if(contactExt.CurrentSupervisionState?.State == ESupervisionsStates.RINGING)
                {
                    return true;
                }
            }
            return false;
        }

        private static void setIsAvailable(CContactExt contactExt, bool isAvailable, bool isRinging)
        {
            // IsAvailable is written, and the action sent, only when the value changes, so
            // repeated refreshes with the same result send nothing. The action carries Update =
            // false and the contact's PersonGuid.
            if (contactExt.IsAvailable != isAvailable)
            {
                contactExt.IsAvailable = isAvailable;

                // While the contacts manager is not initialised, IsAvailable is still updated but
                // no action is sent.
                if (ViewModelLocator.Instance.ContactsManager.IsInit)
                {
                    CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction()
                    {
                        Update = false,
                        ActionName = EContactsListAction.AVAILABILITY,
                        ObjectGuid = contactExt.Contact.PersonGuid
                    });
                }
            }

            // IsRinging is assigned on every call, whether or not availability changed.
            contactExt.IsRinging = isRinging;
        }
        #endregion
    }
}
