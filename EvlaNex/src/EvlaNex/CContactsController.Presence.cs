/*
 * Reads, evaluates and writes the per-channel presence records stored on contacts, and also
 * handles a default-phone setting and user lookups. Reads go through GetContactActualPresence,
 * which UserIsConnectedByPresence uses to check the mobile channel first and then the web client
 * (TWS) channel. All writes end in SetPresence. It holds a process-wide lock on typeof(CContact),
 * compares the new record with the stored one of the same type, persists it and publishes a
 * presence event through the event socket client. SetUserClientConnectedPresence restores a
 * remembered TWS status and can force an event when SetPresence did not send one, which it detects
 * through SetPresence's InfoMessage. Every public method catches exceptions and reports them as an
 * ErrorMessage or a null return.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Looks up the contact by Guid and returns its presence records as an array. An unknown
        /// Guid, or a contact with no presence collection, leaves Result unset without any error
        /// message, so callers must cope with a missing array.
        /// </summary>
        public CResult<CPresenceInfo[]> GetContactActualPresence(string guidContact)
        {
            CResult<CPresenceInfo[]> res = new CResult<CPresenceInfo[]>();
            CLogger.Info("GetContactActualPresence of guidContact=[{0}] ", guidContact);
            try
            {
                CContact contact = CContext.Database.Queryable<CContact>()
                    .FirstOrDefault(c => c.Guid == guidContact);

                if (contact != null && contact.Presences != null)
                {
                    // ToArray builds a new array, but the CPresenceInfo objects in it are the same
                    // references the contact holds.
                    res.Result = contact.Presences.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level, and only the exception message reaches the
                // caller.
                CLogger.Info("GetContactActualPresence error={0}, stackTrace={1}", ex.Message, ex.StackTrace);
                res.ErrorMessage = ex.Message;
            }

            return res;
        }

        /// <summary>
        /// Returns the presence that decided the outcome. A failing mobile record ends the check.
        /// Otherwise the TWS record is examined, and Result is null when it passes or holds the TWS
        /// record (possibly null) when it does not.
        /// </summary>
        public CResult<CPresenceInfo> UserIsConnectedByPresence(string guidContact)
        {
            bool userConnected = false;
            CResult<CPresenceInfo> userConnectedPresence = new CResult<CPresenceInfo>();

            try
            {
                CResult<CPresenceInfo[]> actualPresence = GetContactActualPresence(guidContact);

                if (actualPresence?.Ok == true)
                {
                    // A missing mobile presence counts as connected. A user with only a TWS record
                    // therefore goes straight to the web client check. Example: a mobile
                    // StatusBusy equal to the name of EMobileState.Connected passes, and any other
                    // value stops here with that mobile record as Result.
                    CPresenceInfo presence = actualPresence.Result.FirstOrDefault(p => p.Type == EPresenceType.Mobile);
                    userConnected = presence == null || presence.StatusBusy == EMobileState.Connected.ToString();
                    // When the mobile check passes, Result keeps whatever the fresh CResult held;
                    // otherwise it carries the failing mobile presence.
                    userConnectedPresence.Result = userConnected ? userConnectedPresence.Result : presence;

                    if (userConnected)
                    {
                        // v√©rification pr√©sence client Web
                        presence = actualPresence.Result.FirstOrDefault(p => p.Type == EPresenceType.TWS);
                        // StatusBusy is compared with the enum name and Status with the literal
                        // "Connected". A missing TWS presence yields false through the
                        // null-conditional comparisons.
                        userConnected = presence?.StatusBusy == (ETWSState.Connected.ToString())
                        && presence?.Status == "Connected";
                        userConnectedPresence.Result = userConnected ? null : presence;
                    }

                    userConnectedPresence.ErrorMessage = userConnected ? "User is not connected !" : "";
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                userConnectedPresence.ErrorMessage = ex.Message;
            }
            return userConnectedPresence;
        }


        /// <summary>
        /// Writes one Debug line per presence, including its Last* history and its Start and End
        /// converted to local time. A null presence gets a short marker line instead, so callers
        /// can log before validating.
        /// </summary>
        private void LogPresence(string title, string guidContact, CPresenceInfo presence)
        {
            if (presence == null)
            {
                CLogger.Debug(title + " contact = " + guidContact + " >> Pr√©sence NULL !!");
                return;
            }
            CLogger.Debug(title + " contact = " + guidContact + " >> Nouvelle Pr√©sence  = { "
                + "Type :" + presence.Type.ToString()
                + ", StatusBusy :" + presence.StatusBusy
                + ", Status = " + presence.Status
                + ", Summary = " + presence.Summary
                + ", UserPresenceGuid = " + presence.UserPresenceGuid
                + ", Start = " + presence.Start.ToLocalTime().ToString()
                + ", End = " + presence.End.ToLocalTime().ToString()
                + ", IsPrivate = " + presence.IsPrivate.ToString()
                + ", LastStatusBusy = " + presence.LastStatusBusy
                + ", LastStatus = " + presence.LastStatus
                + ", LastSummary = " + presence.LastSummary
                + ", LastUserPresenceGuid = " + presence.LastUserPresenceGuid);
        }

        /// <summary>
        /// Acts only when the contact's TWS presence is Connected/Connected or
        /// Inactivity/Disconnected. It rebuilds an available-or-remembered TWS status, writes it
        /// through SetPresence and optionally forces an event with the stored state.
        /// </summary>
        public CResult SetUserClientConnectedPresence(string guidContact, bool forceSendEventIfNot = false, bool isInInactivity = false)
        {
            CResult result = null;
            CLogger.Debug(String.Format("SetUserClientConnectedPresence guidContact=[{0}], forceSendEvent=[{1}], isInInactivity=[{2}] ", guidContact ?? "", forceSendEventIfNot, isInInactivity));

            try
            {
                CResult<CPresenceInfo> actualPresence = GetContactActualPresenceByType(guidContact, EPresenceType.TWS);
                // Because && binds tighter than ||, this reads as (Connected and "Connected") or
                // (Inactivity and "Disconnected"). A null presence or null Result fails both sides
                // and leaves result null.
                if (actualPresence?.Result?.StatusBusy == ETWSState.Connected.ToString()
                    && actualPresence?.Result?.Status == "Connected"
                    || actualPresence?.Result?.StatusBusy == ETWSState.Inactivity.ToString()
                    && actualPresence?.Result?.Status == "Disconnected")
                {
                    // Pr√©sence d√©ja positionn√©e √† connect√© par Timeout => passage en disponible
                    // Pr√©sence d√©ja positionn√©e √† connect√© par deconnexion et kill de session => passage en disponible
                    String StatusBusy = ETWSState.Available.ToString();
                    // These defaults apply when no previous status is remembered: Available, with
                    // an empty status, summary and presence guid.
                    string LastSummary = string.Empty;
                    string LastUserPresenceGuid = string.Empty;
                    String Status = string.Empty;

                    // A remembered LastStatusBusy takes priority over Available, together with
                    // LastStatus, LastSummary and LastUserPresenceGuid.
                    if (!string.IsNullOrEmpty(actualPresence.Result.LastStatusBusy))
                    {
                        StatusBusy = actualPresence.Result.LastStatusBusy;
                        Status = actualPresence.Result.LastStatus; ;

                        // cas d'inactivit√© et de reconection mobile 
                        if (StatusBusy == ETWSState.Inactivity.ToString() && Status == "Disconnected" && !isInInactivity)
                        {
                            // Restoring a remembered Inactivity/Disconnected while the caller is
                            // not reporting inactivity would leave the user inactive, so Available
                            // with an empty status is used instead. The summary and presence guid
                            // are still carried over.
                            StatusBusy = ETWSState.Available.ToString();
                            Status = "";
                        }

                        LastSummary = actualPresence.Result.LastSummary;
                        LastUserPresenceGuid = actualPresence.Result.LastUserPresenceGuid;
                    }
                    // Status set here is replaced with "Connected" by SetPresence, because
                    // isEventSvcUpdate is true. Start is also kept from the stored record when
                    // StatusBusy does not change.
                    CPresenceInfo presence = new CPresenceInfo()
                    {
                        Type = EPresenceType.TWS,
                        StatusBusy = StatusBusy,
                        Status = Status,
                        Summary = LastSummary,
                        UserPresenceGuid = LastUserPresenceGuid,
                        Start = DateTime.Now
                    };
                    // Passing the fetched TWS presence as existingPresence makes SetPresence
                    // compare against it instead of searching the contact's collection.
                    result = SetPresence(guidContact, presence, true, actualPresence.Result);
                }

                // SetPresence sets InfoMessage to "SendGenericEvent" only when it published an
                // event. This branch therefore covers the cases where no event went out: the
                // status condition was false, or SetPresence failed or found no change.
                if (forceSendEventIfNot && (result == null || !result.Ok || string.IsNullOrEmpty(result.InfoMessage)))
                {
                    // The presence is re-read so the event carries the stored state after any
                    // update just made.
                    actualPresence = GetContactActualPresenceByType(guidContact, EPresenceType.TWS);
                    if (actualPresence.Ok)
                    {
                        CPresenceInfo presence = actualPresence.Result;
                        // Here ContactGuid is the contact Guid, while SetPresence sends
                        // contact.PersonGuid. No Updated flag is set, and the event number is
                        // empty.
                        CGenericPresence presenceEvent = new CGenericPresence()
                        {
                            PresenceType = presence.Type,
                            ContactGuid = guidContact,
                            Status = presence.Status,
                            StatusBusy = presence.StatusBusy,
                            Summary = presence.Summary,
                            IsPrivate = presence.IsPrivate,
                            TimeStart = presence.Start,
                            TimeEnd = presence.End,
                            ObjectGuid = guidContact,
                            UserPresenceGuid = presence.UserPresenceGuid
                        };
                        CGenericEvent presencesEvent = new CGenericEvent(EEventType.PresenceEvent, null, guidContact, "", new CGenericPresence[] { presenceEvent });

                        GetEventSocketClient().SendGenericEvent(presencesEvent);
                        LogPresence("SetUserClientConnectedPresence => ", guidContact, presence);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                if (result == null)
                {
                    result = new CResult();
                }
                result.ErrorMessage = ex.Message;
            }
            // Returns null when the status condition is false and nothing threw, even if a forced
            // event was sent.
            return result;
        }

        public CResult SetPresence(string guidContact, CPresenceInfo presence, bool isEventSvcUpdate = false, CPresenceInfo existingPresence = null)
        {
            bool presenceChanged = true;
            // Locking on the CContact type object serialises every SetPresence call in the
            // process, so a read-compare-write of a contact's presences cannot interleave with
            // another. The caller's presence object is modified in place (Status, Last* fields,
            // Start).
            lock (typeof(CContact))
            {
                CResult result = new CResult();
                CPresenceInfo lastPresence = null;
                try
                {
                    LogPresence("SetPresence", guidContact, presence);

                    // Validation runs inside the try, so a null presence or blank StatusBusy comes
                    // back as an ErrorMessage instead of an exception.
                    if (presence == null || string.IsNullOrWhiteSpace(presence.StatusBusy))
                    {
                        throw new CTwsException(nameof(EError.MissingMandatoryFields));
                    }

                    CContact contact = CContext.Database.Queryable<CContact>().Where(c => c.Guid == guidContact).FirstOrDefault();
                    if (contact != null)
                    {
                        // When the caller supplies existingPresence, the stored collection is not
                        // consulted. Otherwise an empty collection is created in memory so the
                        // lookup by type can run.
                        if (existingPresence == null)
                        {
                            if (contact.Presences == null)
                            {
                                contact.Presences = new System.Collections.ObjectModel.ObservableCollection<CPresenceInfo>();
                            }

                            existingPresence = contact.Presences.Where(p => p.Type == presence.Type).FirstOrDefault();
                        }
                        // lastPresence is the contact's Mobile record, used only by the inactivity
                        // rule below.
                        lastPresence = contact.Presences?.Where(p => p.Type == EPresenceType.Mobile).FirstOrDefault();

                        // A TWS update with no prior record is compared against a blank TWS
                        // record. Its null StatusBusy makes the update count as changed and sets
                        // Start to now.
                        if (presence.Type == EPresenceType.TWS && existingPresence == null)
                        {
                            existingPresence = new CPresenceInfo()
                            {
                                Type = EPresenceType.TWS
                            };
                        }

                        // existingPresence can be null here only for non-TWS types with no stored
                        // record. Those skip the comparison and history copy and are always
                        // written.
                        if (existingPresence != null)
                        {
                            LogPresence("SetPresence", guidContact, existingPresence);

                            if (presence.Type == EPresenceType.TWS)
                            {
                                // Changemenet Status => Envoi Evenement 
                                presence.Status = isEventSvcUpdate
                                    ? "Connected"
                                    : !string.IsNullOrEmpty(presence.Status) && presence.Status == "Disconnected"
                                            ? "Disconnected"
                                            : "Connected";

                                // The presence is unchanged if it is Inactivity/Disconnected while
                                // the mobile record is Disconnected, or if StatusBusy and Summary
                                // match and Status either matches or is Connected/Connected.
                                // Example: stored Connected/Disconnected plus new
                                // Connected/Connected with the same summary counts as unchanged;
                                // stored Available/Disconnected plus new Available/Connected
                                // counts as changed.
                                if (
                                        (
                                            (presence.StatusBusy == ETWSState.Inactivity.ToString()
                                            && presence.Status == "Disconnected"
                                            && lastPresence?.StatusBusy == EMobileState.Disconnected.ToString())
                                            ||
                                            (presence.StatusBusy == existingPresence.StatusBusy
                                            && (presence.Status == existingPresence.Status
                                                || (presence.StatusBusy == ETWSState.Connected.ToString() && presence.Status == "Connected")
                                                )
                                            && presence.Summary == existingPresence.Summary)
                                        )
                                   )
                                {
                                    presenceChanged = false;
                                }
                            }
                            else if (presence.Type == EPresenceType.Telephony)
                            {
                                // Telephony ignores Status, so only a different StatusBusy or
                                // Summary counts. Other non-TWS types leave presenceChanged true.
                                presenceChanged = !(presence.StatusBusy == existingPresence.StatusBusy && presence.Summary == existingPresence.Summary);
                            }
                            if (presenceChanged)
                            {
                                // History fields come from the record being replaced, so only one
                                // level of previous state is kept.
                                presence.LastStatusBusy = existingPresence.StatusBusy;
                                presence.LastStatus = existingPresence.Status;
                                presence.LastSummary = existingPresence.Summary;
                                if (presence.Type == EPresenceType.TWS)
                                {
                                    // cas d√©connexion et reconnexion => r√©affecter les derniers status connu
                                    if (presence.StatusBusy == ETWSState.Connected.ToString() && presence.Status == "Connected")
                                    {
                                        // Reconnecting from Inactivity/Disconnected keeps the
                                        // pre-inactivity status in LastStatusBusy and LastSummary,
                                        // which SetUserClientConnectedPresence later restores.
                                        // LastStatus still records "Disconnected".
                                        if (existingPresence.StatusBusy == ETWSState.Inactivity.ToString() && existingPresence.Status == "Disconnected")
                                        {
                                            presence.LastStatusBusy = existingPresence.LastStatusBusy;
                                            presence.LastSummary = existingPresence.LastSummary;
                                        }
                                    }
                                }
                                presence.LastUserPresenceGuid = existingPresence.UserPresenceGuid;
                                if (presence.Type == EPresenceType.TWS)
                                {
                                    // For TWS, Start marks when the current StatusBusy began: a
                                    // new StatusBusy is stamped now, and an unchanged one keeps
                                    // the stored Start even if Status or Summary differ. Non-TWS
                                    // types keep the Start supplied by the caller.
                                    if (presence.StatusBusy != existingPresence.StatusBusy) // Calcul  Date d√©but du status connect√© ou activit√© utilisateur
                                        presence.Start = DateTime.Now;
                                    else
                                        presence.Start = existingPresence.Start;
                                }
                            }
                        }

                        if (presenceChanged)
                        {
                            // The connected flag is derived from Status. For TWS that value was
                            // normalised above; for other types it is whatever the caller passed.
                            CContext.Database.QueriesContacts.SetPresenceContact(contact.Guid, presence, presence.Status == "Connected");

                            LogPresence("SetPresence >> Pr√©sence Mis √† jour", guidContact, presence);

                            // Telephony changes are saved but not broadcast, so InfoMessage stays
                            // empty for them.
                            if (presence.Type != EPresenceType.Telephony)
                            {
                                CGenericPresence presenceEvent = new CGenericPresence()
                                {
                                    PresenceType = presence.Type,
                                    ContactGuid = contact.PersonGuid,
                                    Status = presence.Status,
                                    StatusBusy = presence.StatusBusy,
                                    Summary = presence.Summary,
                                    IsPrivate = presence.IsPrivate,
                                    TimeStart = presence.Start,
                                    TimeEnd = presence.End,
                                    ObjectGuid = guidContact,
                                    UserPresenceGuid = presence.UserPresenceGuid,
                                    Updated = "true"
                                };

                                string number = "";
                                // Only Task presences of user contacts carry a number, taken from
                                // the first device. The guards skip a null or empty device list
                                // and a null first entry.
                                if (presenceEvent.PresenceType == EPresenceType.Task && contact.IsUser && contact.Devices != null && contact.Devices.Count > 0 && contact.Devices[0] != null)
                                {
                                    number = contact.Devices[0].Number;
                                }

                                CGenericEvent presencesEvent = new CGenericEvent(EEventType.PresenceEvent, null, guidContact, number, new CGenericPresence[] { presenceEvent });

                                GetEventSocketClient().SendGenericEvent(presencesEvent);
                                LogPresence("SendGenericEvent", guidContact, presence);
                                // SetUserClientConnectedPresence checks this marker to know an
                                // event was published.
                                result.InfoMessage = "SendGenericEvent";
                            }
                        }
                        else
                        {
                            CLogger.Info("SetPresence >> PAS DE CHANGEMENT DE PRESENCE ", new object[] { });

                            // A no-op update is reported as a NoPresenceChange error rather than
                            // as success.
                            throw new CTwsException(nameof(EError.NoPresenceChange));
                        }
                    }
                    else
                    {
                        throw new CTwsException(nameof(EError.ObjectNotExist));
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = ex.Message;
                }
                return result;
            }
        }

        /// <summary>
        /// Stores a per-owner default phone key for a person. It updates the owner's personal
        /// contact, or creates one from the referenced contact when none exists yet.
        /// </summary>
        public CResult SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey)
        {
            CResult result = new CResult();
            try
            {
                string ownerGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                CPersonalContact contact = CContext.Database.Queryable<CPersonalContact>()
                                                            .Where(p => p.OwnerGuid == ownerGuid && p.PersonGuid == guidPerson)
                                                            .FirstOrDefault();
                if (contact != null)
                {
                    contact.DefaultPhone = defaultPhoneKey;
                    CContext.Database.Save(contact);
                }
                else
                {
                    // The new personal contact copies the referenced contact's names, company and
                    // domain. UserGuid is filled only when that contact is a user.
                    CContact contactRef = CContext.Controllers.Contacts.GetPerson(ownerGuid, guidPerson);
                    if (contactRef != null)
                    {
                        contact = new CPersonalContact()
                        {
                            OwnerGuid = ownerGuid,
                            OwnerDomainGuid = contactRef.DomainGuid,
                            Firstname = contactRef.Firstname,
                            Lastname = contactRef.Lastname,
                            Company = contactRef.Company,
                            DefaultPhone = defaultPhoneKey,
                            UserGuid = contactRef.IsUser ? contactRef.Guid : null,
                            PersonGuid = contactRef.PersonGuid
                        };
                        CContext.Database.Save(contact);
                    }
                    else
                    {
                        // Reached when neither a personal contact nor a referenced contact exists.
                        result.ErrorMessage = EError.ObjectNotExist.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Matches usernames case-insensitively by lower-casing both sides, among user contacts
        /// only, and returns the first hit. A miss and a logged exception both return null, so
        /// callers cannot tell them apart.
        /// </summary>
        public CContact GetUserByUsername(string username)
        {
            try
            {
                CContact contact = CContext.Database.Queryable<CContact>()
                                                .Where(u => u.IsUser == true)
                                                .Where(u => u.UserInfos.Username.ToLower() == username.ToLower())
                                                .FirstOrDefault();
                if (contact != null)
                {
                    return contact;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;

        }

        /// <summary>
        /// Delegates to the users query. Like GetUserByUsername, it logs any exception and returns
        /// null.
        /// </summary>
        public CContact GetUserByEmail(string email)
        {
            try
            {
                CContact contact = CContext.Database.QueriesUsers.GetUserByEmail(email);
                if (contact != null)
                {
                    return contact;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;
        }
    }
}
