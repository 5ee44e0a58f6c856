/*
 * Resolves each party of a connection against the contacts controller, keyed by the party's public
 * number and the connection's user and domain GUIDs. For any party the lookup leaves without a
 * PersonGuid, it builds a placeholder contact: a fresh GUID, a last name taken from the PBX name,
 * and one telephone entry that hides the number for red-listed parties. All of this runs under a
 * lock on the connection, and only when the connection carries a non-empty user GUID. A party is
 * handled only while its m_needUpdate flag is set, and the flag is cleared once the party is
 * handled, so a repeated call skips it. If either of the two main speaker slots needed an update,
 * updateGenericUser runs once at the end. Any exception is logged by its message and swallowed.
 */
using System;
using System.Collections.Generic;
using RaldaNo;
using TWS_Context;
using TWS_Logger;


namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericConnection : System.ComponentModel.INotifyPropertyChanged
    {
        #region Methods (mainly private, meaning no context or globals access).
        /// <summary>
        /// This method is taking care to update fields in the generic connection.
        /// It is taking advantage of the context to make lookup coming from the database.
        /// </summary>
        /// <param name="genericConnexion">The conversation, either generic or either a multiconv.</param>
        public static void updateSpeakerInfo(CGenericConnection genericConnexion)
        {
            // Tracing starts before the lock is taken, so this entry line can appear even while
            // another thread holds the connection.
            ClTrace.WriteLine("begin MultiCallLogGeneric.updateSpeakerInfo");

            // The whole update runs under a lock on the connection object, so two callers cannot
            // resolve and rewrite the same speaker objects at once. Other code that changes these
            // speakers is covered only if it locks the same object.
            lock (genericConnexion)
            {

                // Everything below sits inside one try. An exception at any party stops the
                // parties after it, but flags and fields already changed on earlier parties stay
                // changed.
                try
                {
                    ClTrace.WriteLine("CGenericConnexion.updateSpeakerInfo");
                    // hasSpearkerToUpdate is only traced here. Whether each party is processed is
                    // decided below from that party's own m_needUpdate flag.
                    ClTrace.WriteLine("deviceNumber: " + genericConnexion.m_deviceNumber + "; is-speaker-update-required: " + genericConnexion.hasSpearkerToUpdate());
                    // Slot 0 is indexed without a length check, so p_genericSpeakers needs at
                    // least one element. Otherwise the index exception falls into the catch below
                    // and no party is updated.
                    if (genericConnexion.p_genericSpeakers[0] != null)
                    {
                        // Null slots are skipped here and again in the update logic, so an empty
                        // slot is never traced or resolved.
                        ClTrace.WriteLine("gc-speakers[0]: rawUserNumber: " + genericConnexion.m_deviceNumber + "; needUpdate: " + genericConnexion.p_genericSpeakers[0].m_needUpdate +
                                    "; rawUserNumber: " + genericConnexion.p_genericSpeakers[0].m_rawUserNumber + "; publicUserNumber: " + genericConnexion.p_genericSpeakers[0].m_publicUserNumber);
                    }
                    ClTrace.WriteLine("CGenericConnexion.updateSpeakerInfo");

                    // Only the slot 0 and slot 1 branches set needRefresh. The redirected,
                    // call-log, forwarded and called parties are updated without triggering
                    // updateGenericUser.
                    Boolean needRefresh = false;

                    // A connection with a null or empty user GUID is left untouched: no lookup is
                    // made and no flag is cleared, so every flagged party stays flagged for a
                    // later call.
                    if (genericConnexion.m_userGuid != null && genericConnexion.m_userGuid != String.Empty)
                    {
                        // Monitor locks are reentrant, so taking the same connection lock again on
                        // the same thread does not block.
                        lock (genericConnexion)
                        {
                            // The Guid constructor throws a FormatException when m_userGuid is not
                            // valid GUID text. The catch below then logs it, and no party is
                            // updated on that call. Resolve is given the string form, not this
                            // value.
                            Guid userGuid = new Guid(genericConnexion.m_userGuid);


                            // A slot is processed only when it is present and flagged. An
                            // unflagged slot keeps its current contact data as it is.
                            if (genericConnexion.p_genericSpeakers[0] != null && genericConnexion.p_genericSpeakers[0].m_needUpdate)
                            {
                                // Set as soon as the slot is flagged, before the lookup, so a
                                // failed or empty lookup still leads to updateGenericUser at the
                                // end.
                                needRefresh = true;

                                // Slot 0 splits on whether a raw number was received. With one,
                                // the party is looked up; without one, it is rewritten as a hidden
                                // caller in the else branch.
                                if (!String.IsNullOrEmpty(genericConnexion.p_genericSpeakers[0].m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("updateSpeakerInfo [0] : need update (found DID)! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                        genericConnexion.p_genericSpeakers[0].m_rawUserNumber + " person-guid: unknown");
                                    // The speaker is handled as a DorsaLix.CContact so that it can
                                    // be passed by reference to Resolve.
                                    DorsaLix.CContact speakerContact = genericConnexion.p_genericSpeakers[0];
                                    // Resolve gets the local variable by ref, together with the
                                    // public number and the connection's user and domain GUIDs.
                                    // The edits that follow apply to whatever object the variable
                                    // holds afterwards, while the flag, display name and call log
                                    // below use the slot itself.
                                    CContext.Controllers.Contacts.Resolve(ref speakerContact, genericConnexion.p_genericSpeakers[0].m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                                    // A PersonGuid still null after Resolve is taken as no known
                                    // person, and a placeholder identity is filled in on the
                                    // contact.
                                    if (speakerContact.PersonGuid == null)
                                    {
                                        ClTrace.WriteLine("updateSpeakerInfo [0] : resolved unknown speaker device identifier! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                        genericConnexion.p_genericSpeakers[0].m_rawUserNumber + " person-guid: unknown pbx-name: " + genericConnexion.p_genericSpeakers[0].m_PbxName);
                                        // One fresh GUID serves as both PersonGuid and Guid. Two
                                        // unresolved calls from the same number therefore get two
                                        // distinct placeholder identities.
                                        speakerContact.PersonGuid = Guid.NewGuid().ToString();
                                        speakerContact.Guid = speakerContact.PersonGuid;
                                        // The PBX name becomes the last name only if it has
                                        // visible characters. A name of only spaces falls to the
                                        // else branch.
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericSpeakers[0].m_PbxName))
                                        {
                                            speakerContact.Lastname = genericConnexion.p_genericSpeakers[0].m_PbxName;
                                        }
                                        else
                                        {
                                            // With no usable PBX name, name and company are set to
                                            // empty strings rather than left as they were, so
                                            // readers get empty text instead of null.
                                            speakerContact.Lastname = String.Empty;
                                            speakerContact.Firstname = String.Empty;
                                            speakerContact.Company = String.Empty;
                                        }
                                        // Exactly one telephone entry is built per unresolved
                                        // lookup, from the public number or from nothing if the
                                        // party is red-listed.
                                        DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                        // For example, a red-listed slot 0 whose lookup finds no
                                        // person gets an entry with RedList "True" and empty Value
                                        // and RawValue, and its m_publicUserNumber is cleared too.
                                        // Resolve above was still called with the number before it
                                        // was cleared.
                                        if (genericConnexion.p_genericSpeakers[0].m_IsRedList)
                                        {
                                            contactInfo.RedList = "True";
                                            contactInfo.Value = "";
                                            contactInfo.RawValue = "";
                                            // Clearing the number on the speaker as well keeps
                                            // later readers of m_publicUserNumber, including the
                                            // call-log update below, from seeing it.
                                            genericConnexion.p_genericSpeakers[0].m_publicUserNumber = "";
                                        }
                                        else
                                        {
                                            // Value and RawValue both hold the public number.
                                            // m_rawUserNumber is not copied into the entry.
                                            contactInfo.Value = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                            contactInfo.RawValue = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                        }
                                        // The type is set on both the red-listed and the visible
                                        // entry.
                                        contactInfo.Type = EContactInfoType.Tel;
                                        // Phones may be null on a contact that was not found. It
                                        // is created first so that the Add below does not throw.
                                        if (speakerContact.Phones == null)
                                        {
                                            speakerContact.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                        }
                                        // The entry is appended, not swapped in. This runs only on
                                        // the unresolved path, so a resolved contact keeps
                                        // whatever phones it already had.
                                        speakerContact.Phones.Add(contactInfo);


                                    }
                                    // The flag is cleared whether or not Resolve found a person,
                                    // so this slot is not looked up again until something sets
                                    // m_needUpdate.
                                    genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                                    // The display name is computed after the placeholder fields
                                    // are filled, so getUserInfoName sees either the resolved data
                                    // or the PBX name and blanked fields.
                                    genericConnexion.p_genericSpeakers[0].m_UserInfoName = getUserInfoName(genericConnexion.p_genericSpeakers[0]);

                                    // Only slot 0 on the lookup path is passed to
                                    // updateSpeakerCallLog in this method. Slot 1, the
                                    // hidden-caller branch and the other parties are not.
                                    updateSpeakerCallLog(genericConnexion, genericConnexion.p_genericSpeakers[0]);




                                    ClTrace.WriteLine("updateSpeakerInfo : successfully apply 0 contact update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                                genericConnexion.p_genericSpeakers[0].m_rawUserNumber + " did: " +
                                                genericConnexion.p_genericSpeakers[0].m_UserInfoName);
                                }
                                else
                                {
                                    // Without a raw number the caller's number is unavailable, and
                                    // slot 0 is turned into a hidden contact with no lookup.
                                    ClTrace.WriteLine("updateSpeakerInfo : need update (no DID)! deviceNumber: " + genericConnexion.m_deviceNumber);

                                    // The flag is cleared before the rewrite, so a later call does
                                    // not append a second hidden phone entry unless the flag is
                                    // set again.
                                    genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                                    DorsaLix.CContact speakerContact = genericConnexion.p_genericSpeakers[0];
                                    // The hidden entry is marked RedList "True" with empty values.
                                    // Its Type is not set here, unlike the entries built on the
                                    // lookup paths.
                                    DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                    contactInfo.RedList = "True";
                                    contactInfo.Value = "";
                                    contactInfo.RawValue = "";
                                    // The public number is cleared so that nothing readable
                                    // remains on the speaker for display.
                                    genericConnexion.p_genericSpeakers[0].m_publicUserNumber = "";
                                    // Each hidden rewrite gets a new GUID and the fixed last name
                                    // "Hidden". Firstname and Company are left as they were.
                                    speakerContact.PersonGuid = Guid.NewGuid().ToString();
                                    speakerContact.Guid = speakerContact.PersonGuid;
                                    speakerContact.Lastname = "Hidden";
                                    // Phones is created if missing, as on the lookup path, before
                                    // the hidden entry is appended.
                                    if (speakerContact.Phones == null)
                                    {
                                        speakerContact.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                    }
                                    speakerContact.Phones.Add(contactInfo);

                                    // The display name is emptied instead of computed by
                                    // getUserInfoName, so no name or number is shown for a hidden
                                    // slot 0.
                                    genericConnexion.p_genericSpeakers[0].m_UserInfoName = "";
                                    ClTrace.WriteLine("updateSpeakerInfo : to Forget 0! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                        genericConnexion.p_genericSpeakers[0].m_UserInfoName);
                                }

                            }

                            // Slot 1 follows the same lookup path as slot 0 and also sets
                            // needRefresh. It has no call-log update, and no hidden-caller rewrite
                            // when the raw number is missing.
                            if (genericConnexion.p_genericSpeakers[1] != null && genericConnexion.p_genericSpeakers[1].m_needUpdate)
                            {
                                needRefresh = true;

                                // A non-empty raw number is required for the lookup. Otherwise the
                                // else branch only clears the flag.
                                if (!String.IsNullOrEmpty(genericConnexion.p_genericSpeakers[1].m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("updateSpeakerInfo [1] : need update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                        genericConnexion.p_genericSpeakers[1].m_rawUserNumber);
                                    // Passed by reference so that Resolve can leave a different or
                                    // completed contact in the local variable.
                                    DorsaLix.CContact speakerContact = genericConnexion.p_genericSpeakers[1];
                                    // The lookup uses the public number, not the raw number tested
                                    // above, with the same user and domain scope as slot 0.
                                    CContext.Controllers.Contacts.Resolve(ref speakerContact, genericConnexion.p_genericSpeakers[1].m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                                    // A PersonGuid still null after the lookup means no known
                                    // person, so placeholder data is filled in below.
                                    if (speakerContact.PersonGuid == null)
                                    {
                                        // One new GUID is written to both identifiers, which makes
                                        // each unresolved call a separate placeholder.
                                        speakerContact.PersonGuid = Guid.NewGuid().ToString();
                                        speakerContact.Guid = speakerContact.PersonGuid;
                                        // A whitespace-only PBX name counts as missing, and the
                                        // name and company fields are then blanked.
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericSpeakers[1].m_PbxName))
                                        {
                                            speakerContact.Lastname = genericConnexion.p_genericSpeakers[1].m_PbxName;
                                        }
                                        else
                                        {
                                            speakerContact.Lastname = String.Empty;
                                            speakerContact.Firstname = String.Empty;
                                            speakerContact.Company = String.Empty;
                                        }
                                        DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                        // A red-listed slot 1 gets a hidden entry, and its public
                                        // number is cleared after the lookup used it.
                                        if (genericConnexion.p_genericSpeakers[1].m_IsRedList)
                                        {
                                            contactInfo.RedList = "True";
                                            contactInfo.Value = "";
                                            contactInfo.RawValue = "";
                                            genericConnexion.p_genericSpeakers[1].m_publicUserNumber = "";
                                        }
                                        else
                                        {
                                            // A visible number fills both Value and RawValue with
                                            // the same public number.
                                            contactInfo.Value = genericConnexion.p_genericSpeakers[1].m_publicUserNumber;
                                            contactInfo.RawValue = genericConnexion.p_genericSpeakers[1].m_publicUserNumber;
                                        }
                                        contactInfo.Type = EContactInfoType.Tel;
                                        // Phones is created if null so that the single new entry
                                        // can be appended.
                                        if (speakerContact.Phones == null)
                                        {
                                            speakerContact.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                        }
                                        speakerContact.Phones.Add(contactInfo);


                                    }
                                    // The flag is cleared on both found and not-found outcomes,
                                    // which stops repeated lookups for this slot.
                                    genericConnexion.p_genericSpeakers[1].m_needUpdate = false;
                                    // The display name is derived from the contact data after any
                                    // placeholder fields are in place.
                                    genericConnexion.p_genericSpeakers[1].m_UserInfoName = getUserInfoName(genericConnexion.p_genericSpeakers[1]);
                                    ClTrace.WriteLine("updateSpeakerInfo : successfully apply 1 contact update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                                genericConnexion.p_genericSpeakers[1].m_rawUserNumber + "genericConnexion.p_genericSpeakers[1].UserInfoName" + genericConnexion.p_genericSpeakers[1].m_UserInfoName);
                                }
                                else
                                {
                                    // With no raw number, slot 1 is only unflagged. Its contact
                                    // fields stay as they were, unlike slot 0, which is rewritten
                                    // as "Hidden".
                                    genericConnexion.p_genericSpeakers[1].m_needUpdate = false;
                                }
                            }

                            // The last redirected party is optional. It is looked up only when it
                            // is flagged and has a raw number; in every other case its flag is
                            // simply cleared.
                            if (genericConnexion.p_genericLastRedirectedSpeaker != null)
                            {
                                // Both conditions must hold. A flagged party with an empty raw
                                // number goes to the else branch and is dropped without a lookup
                                // or a hidden rewrite.
                                if (genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericLastRedirectedSpeaker.m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("updateSpeakerInfo : need update! deviceNumber: " +
                                        genericConnexion.m_deviceNumber + "CGenericConnexion.p_genericLastRedirectedSpeaker " + genericConnexion.p_genericLastRedirectedSpeaker);
                                    // Handled as a DorsaLix.CContact so that Resolve can take it
                                    // by reference.
                                    DorsaLix.CContact redirectorContact = genericConnexion.p_genericLastRedirectedSpeaker;
                                    // Looked up with the same public number and user and domain
                                    // scope as the speaker slots.
                                    CContext.Controllers.Contacts.Resolve(ref redirectorContact, genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                                    // No person found: the placeholder steps below mirror the
                                    // speaker slots.
                                    if (redirectorContact.PersonGuid == null)
                                    {
                                        // A fresh GUID serves as both PersonGuid and Guid.
                                        redirectorContact.PersonGuid = Guid.NewGuid().ToString();
                                        redirectorContact.Guid = redirectorContact.PersonGuid;

                                        // The PBX name is used only if it has visible characters.
                                        // Otherwise last name, first name and company are blanked.
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericLastRedirectedSpeaker.m_PbxName))
                                        {
                                            redirectorContact.Lastname = genericConnexion.p_genericLastRedirectedSpeaker.m_PbxName;
                                        }
                                        else
                                        {
                                            redirectorContact.Lastname = String.Empty;
                                            redirectorContact.Firstname = String.Empty;
                                            redirectorContact.Company = String.Empty;
                                        }
                                        DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                        // A red-listed redirecting party gets a hidden entry, and
                                        // its public number is cleared.
                                        if (genericConnexion.p_genericLastRedirectedSpeaker.m_IsRedList)
                                        {
                                            contactInfo.RedList = "True";
                                            contactInfo.Value = "";
                                            contactInfo.RawValue = "";
                                            genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber = "";
                                        }
                                        else
                                        {
                                            contactInfo.Value = genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber;
                                            contactInfo.RawValue = genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber;
                                        }

                                        contactInfo.Type = EContactInfoType.Tel;
                                        // Phones is created when null before the entry is added.
                                        if (redirectorContact.Phones == null)
                                        {
                                            redirectorContact.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                        }
                                        redirectorContact.Phones.Add(contactInfo);


                                    }
                                    // Clearing the flag here does not set needRefresh, so a change
                                    // to this party alone does not call updateGenericUser.
                                    genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate = false;

                                    // The display name is recomputed from the possibly filled-in
                                    // contact.
                                    genericConnexion.p_genericLastRedirectedSpeaker.m_UserInfoName =
                                        getUserInfoName(genericConnexion.p_genericLastRedirectedSpeaker);
                                    ClTrace.WriteLine("updateSpeakerInfo : successfully apply 0 contact update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                                genericConnexion.p_genericLastRedirectedSpeaker + " infos: " + genericConnexion.p_genericLastRedirectedSpeaker.m_UserInfoName);

                                }
                                else
                                {
                                    // The flag is cleared even when it was already false or the
                                    // raw number was empty, so an unlookable party is not retried.
                                    genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate = false;
                                }
                            }

                            // The called party kept for the call log is resolved on its own,
                            // separately from p_genericCalledSpeaker, with the same rules.
                            if (genericConnexion.p_genericCalledSpeakerCallLog != null)
                            {
                                // A lookup needs both a set flag and a non-empty raw number.
                                // Anything else only clears the flag.
                                if (genericConnexion.p_genericCalledSpeakerCallLog.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericCalledSpeakerCallLog.m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("updateSpeakerInfo : need update! deviceNumber: " +
                                        genericConnexion.m_deviceNumber + "CGenericConnexion.p_genericCalledSpeakerCallLog " + genericConnexion.p_genericCalledSpeakerCallLog);
                                    DorsaLix.CContact calledContactlog = genericConnexion.p_genericCalledSpeakerCallLog;
                                    // Resolve may leave a different object in calledContactlog.
                                    // The steps below edit that object, while the flag and display
                                    // name use the field.
                                    CContext.Controllers.Contacts.Resolve(ref calledContactlog, genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                                    // No person found: a placeholder identity, name and phone
                                    // entry are filled in.
                                    if (calledContactlog.PersonGuid == null)
                                    {
                                        calledContactlog.PersonGuid = Guid.NewGuid().ToString();
                                        calledContactlog.Guid = calledContactlog.PersonGuid;
                                        // The PBX name is taken as the last name only when it is
                                        // not blank.
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericCalledSpeakerCallLog.m_PbxName))
                                        {
                                            calledContactlog.Lastname = genericConnexion.p_genericCalledSpeakerCallLog.m_PbxName;
                                        }
                                        else
                                        {
                                            calledContactlog.Lastname = String.Empty;
                                            calledContactlog.Firstname = String.Empty;
                                            calledContactlog.Company = String.Empty;
                                        }
                                        DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                        // Red-listing hides the entry's values and clears this
                                        // party's public number.
                                        if (genericConnexion.p_genericCalledSpeakerCallLog.m_IsRedList)
                                        {
                                            contactInfo.RedList = "True";
                                            contactInfo.Value = "";
                                            contactInfo.RawValue = "";
                                            genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber = "";
                                        }
                                        else
                                        {
                                            contactInfo.Value = genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber;
                                            contactInfo.RawValue = genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber;
                                        }

                                        contactInfo.Type = EContactInfoType.Tel;
                                        // Phones is created if absent so the append cannot fail on
                                        // null.
                                        if (calledContactlog.Phones == null)
                                        {
                                            calledContactlog.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                        }
                                        calledContactlog.Phones.Add(contactInfo);


                                    }
                                    // The flag is cleared regardless of the lookup result, and
                                    // needRefresh is not touched.
                                    genericConnexion.p_genericCalledSpeakerCallLog.m_needUpdate = false;

                                    // The display name reflects whatever data the contact holds
                                    // after the lookup or the placeholder fill.
                                    genericConnexion.p_genericCalledSpeakerCallLog.m_UserInfoName =
                                        getUserInfoName(genericConnexion.p_genericCalledSpeakerCallLog);
                                    ClTrace.WriteLine("updateSpeakerInfo : successfully apply 0 contact update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                                genericConnexion.p_genericCalledSpeakerCallLog + " infos: " + genericConnexion.p_genericCalledSpeakerCallLog.m_UserInfoName);

                                }
                                else
                                {
                                    // A party with no raw number, or one not flagged, is only
                                    // unflagged.
                                    genericConnexion.p_genericCalledSpeakerCallLog.m_needUpdate = false;
                                }
                            }
                            // The forwarded party is resolved with the same pattern as the other
                            // optional parties, and it too leaves needRefresh unchanged.
                            if (genericConnexion.p_genericForwardedSpeaker != null)
                            {
                                // Both the flag and a raw number are needed before any lookup is
                                // attempted.
                                if (genericConnexion.p_genericForwardedSpeaker.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericForwardedSpeaker.m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("updateSpeakerInfo : need update! deviceNumber: " +
                                        genericConnexion.m_deviceNumber + "CGenericConnexion.p_genericForwardedSpeaker " + genericConnexion.p_genericForwardedSpeaker);
                                    DorsaLix.CContact forwardedSpeakerContact = genericConnexion.p_genericForwardedSpeaker;
                                    // Scoped to the connection's user and domain GUIDs and keyed
                                    // by the public number.
                                    CContext.Controllers.Contacts.Resolve(ref forwardedSpeakerContact, genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                                    // A null PersonGuid after the lookup leads to a locally built
                                    // placeholder.
                                    if (forwardedSpeakerContact.PersonGuid == null)
                                    {
                                        forwardedSpeakerContact.PersonGuid = Guid.NewGuid().ToString();
                                        forwardedSpeakerContact.Guid = forwardedSpeakerContact.PersonGuid;

                                        // A blank PBX name leaves the name and company fields
                                        // empty.
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericForwardedSpeaker.m_PbxName))
                                        {
                                            forwardedSpeakerContact.Lastname = genericConnexion.p_genericForwardedSpeaker.m_PbxName;
                                        }
                                        else
                                        {
                                            forwardedSpeakerContact.Lastname = String.Empty;
                                            forwardedSpeakerContact.Firstname = String.Empty;
                                            forwardedSpeakerContact.Company = String.Empty;
                                        }
                                        DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                        // A red-listed forwarded party gets a hidden entry, and
                                        // its public number is erased.
                                        if (genericConnexion.p_genericForwardedSpeaker.m_IsRedList)
                                        {
                                            contactInfo.RedList = "True";
                                            contactInfo.Value = "";
                                            contactInfo.RawValue = "";
                                            genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber = "";
                                        }
                                        else
                                        {
                                            contactInfo.Value = genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber;
                                            contactInfo.RawValue = genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber;
                                        }
                                        contactInfo.Type = EContactInfoType.Tel;
                                        // Phones is created on demand before the append.
                                        if (forwardedSpeakerContact.Phones == null)
                                        {
                                            forwardedSpeakerContact.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                        }
                                        forwardedSpeakerContact.Phones.Add(contactInfo);


                                    }
                                    // Cleared so that the next call skips this party until the
                                    // flag is set again.
                                    genericConnexion.p_genericForwardedSpeaker.m_needUpdate = false;
                                    genericConnexion.p_genericForwardedSpeaker.m_UserInfoName =
                                        getUserInfoName(genericConnexion.p_genericForwardedSpeaker);
                                    ClTrace.WriteLine("updateSpeakerInfo : successfully apply 0 contact update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                                genericConnexion.p_genericForwardedSpeaker + " infos: " + genericConnexion.p_genericForwardedSpeaker.m_UserInfoName);

                                }
                                else
                                {
                                    // The else branch covers both an unflagged party and a flagged
                                    // one without a raw number.
                                    genericConnexion.p_genericForwardedSpeaker.m_needUpdate = false;
                                }
                            }
                            // The called party is processed last among the optional parties, with
                            // the same lookup, placeholder and red-list rules.
                            if (genericConnexion.p_genericCalledSpeaker != null)
                            {
                                // As above, a lookup happens only when the party is flagged and
                                // has a raw number.
                                if (genericConnexion.p_genericCalledSpeaker.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericCalledSpeaker.m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("updateSpeakerInfo : need update! deviceNumber: " +
                                        genericConnexion.m_deviceNumber + "CGenericConnexion.p_genericCalledSpeaker " + genericConnexion.p_genericCalledSpeaker);
                                    DorsaLix.CContact calledSpeakerContact = genericConnexion.p_genericCalledSpeaker;
                                    // The lookup result replaces or completes the local contact
                                    // reference.
                                    CContext.Controllers.Contacts.Resolve(ref calledSpeakerContact, genericConnexion.p_genericCalledSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                                    // A placeholder is built only when no person identifier came
                                    // back.
                                    if (calledSpeakerContact.PersonGuid == null)
                                    {
                                        calledSpeakerContact.PersonGuid = Guid.NewGuid().ToString();
                                        calledSpeakerContact.Guid = calledSpeakerContact.PersonGuid;

                                        // The PBX name is used as the last name when it is not
                                        // blank; otherwise the name fields are cleared.
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericCalledSpeaker.m_PbxName))
                                        {
                                            calledSpeakerContact.Lastname = genericConnexion.p_genericCalledSpeaker.m_PbxName;
                                        }
                                        else
                                        {
                                            calledSpeakerContact.Lastname = String.Empty;
                                            calledSpeakerContact.Firstname = String.Empty;
                                            calledSpeakerContact.Company = String.Empty;
                                        }
                                        DorsaLix.CContactInfo contactInfo = new DorsaLix.CContactInfo();
                                        // For a red-listed called party, both entry values and the
                                        // public number end up empty.
                                        if (genericConnexion.p_genericCalledSpeaker.m_IsRedList)
                                        {
                                            contactInfo.RedList = "True";
                                            contactInfo.Value = "";
                                            contactInfo.RawValue = "";
                                            genericConnexion.p_genericCalledSpeaker.m_publicUserNumber = "";
                                        }
                                        else
                                        {
                                            contactInfo.Value = genericConnexion.p_genericCalledSpeaker.m_publicUserNumber;
                                            contactInfo.RawValue = genericConnexion.p_genericCalledSpeaker.m_publicUserNumber;
                                        }
                                        contactInfo.Type = EContactInfoType.Tel;
                                        // Phones is created if missing, then the one new entry is
                                        // added.
                                        if (calledSpeakerContact.Phones == null)
                                        {
                                            calledSpeakerContact.Phones = new System.Collections.ObjectModel.ObservableCollection<DorsaLix.CContactInfo>();
                                        }
                                        calledSpeakerContact.Phones.Add(contactInfo);


                                    }
                                    // The flag is cleared after the lookup, and the display name
                                    // is then derived.
                                    genericConnexion.p_genericCalledSpeaker.m_needUpdate = false;
                                    genericConnexion.p_genericCalledSpeaker.m_UserInfoName =
                                        getUserInfoName(genericConnexion.p_genericCalledSpeaker);
                                    ClTrace.WriteLine("updateSpeakerInfo : successfully apply 0 contact update! deviceNumber: " + genericConnexion.m_deviceNumber + " did: " +
                                                genericConnexion.p_genericCalledSpeaker + " infos: " + genericConnexion.p_genericCalledSpeaker.m_UserInfoName);

                                }
                                else
                                {
                                    // The flag is cleared without a lookup when the party has no
                                    // raw number.
                                    genericConnexion.p_genericCalledSpeaker.m_needUpdate = false;
                                }
                            }

                            // The refresh runs once, after every party is processed, and only if
                            // slot 0 or slot 1 was flagged, whether or not their lookups found a
                            // person.
                            if (needRefresh)
                            {
                                genericConnexion.updateGenericUser();
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // Only the message is logged, without the stack trace, and the method returns
                    // normally. Callers cannot tell that the update stopped partway.
                    ClTrace.WriteLine("exception updateSpeakerInfo: " + e.Message);
                }
            }
        }

        #endregion Methods.
    }
}
