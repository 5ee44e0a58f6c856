/*
 * Fills in caller identity for an outbound connection whose user and queue identifiers match, then
 * records the connection. The first generic speaker is used as a contact and resolved through the
 * shared contacts controller. Where the resolved contact has no person id, a placeholder is built
 * with a fresh GUID, the PBX name or blank names, and a phone entry that is masked when the
 * speaker is red-listed. Without a first queue speaker, the first generic speaker gets a masked
 * placeholder directly, with no lookup. The redirected and forwarded speakers get the same
 * resolve-and-placeholder treatment when flagged for update, and the first generic speaker becomes
 * a CSpeaker appended to m_speakers. Finally the connection is either saved on its first pass or,
 * once saved and still queued, passed to SaveInterceptCallQueue, and any exception ends in a trace
 * line.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using TWS_Logger;
using RaldaNo;
using DorsaLix;
using TWS_Context;
using System.Xml.Serialization;
using System.ComponentModel;
using Microsoft.Win32;

using Newtonsoft.Json;
using System.Runtime.Caching;
using TWS_Interfaces;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericConnection : INotifyPropertyChanged
    {
        /// <summary>
        /// Works only on the given connection's fields and the shared contacts controller, and
        /// returns nothing. Results show up as changes to the speaker objects, m_speakers and the
        /// saved state.
        /// </summary>
        public static void updateQueueSpeakerInfo(CGenericConnection genericConnexion)
        {
            ClTrace.WriteLine(StringTable.Get(2994));

            try
            {


                // The method stops at once unless the user identifier equals the queue identifier,
                // so a connection where they differ is left untouched.
                if (genericConnexion.m_userGuid != genericConnexion.m_queueGuid)
                {
                    return;
                }


                if (genericConnexion != null &&
                   genericConnexion.m_connectionDirection == EConnectionDirection.OUTBOUND &&
                   genericConnexion.m_queueGuid != null &&
                   genericConnexion.m_queueGuid != string.Empty)
                {
                    // The constructor throws a FormatException when m_queueGuid is not in GUID
                    // form. The outer catch then traces the message, and none of the speaker
                    // updates below take place.
                    var queueUserGuid = new Guid(genericConnexion.m_queueGuid);

                    // This branch needs a first queue speaker that is not null. An empty or null
                    // array, or a null first element, goes to the else branch, which builds a
                    // masked placeholder.
                    if (genericConnexion.p_genericQueueSpeakers != null && genericConnexion.p_genericQueueSpeakers.Length != 0 && genericConnexion.p_genericQueueSpeakers[0] != null)
                    {
                        // The queue speaker's flag is cleared before any lookup, so it stays
                        // cleared even if Resolve or the code after it throws.
                        genericConnexion.p_genericQueueSpeakers[0].m_needUpdate = false;

                        ClTrace.WriteLine(StringTable.Get(3102), genericConnexion.m_deviceNumber,
                                                            genericConnexion.p_genericQueueSpeakers[0].m_rawUserNumber);

                        // found may be null here when there are no generic speakers, in which
                        // case the Resolve call is skipped.
                        CContact found = genericConnexion.p_genericSpeakers != null && genericConnexion.p_genericSpeakers.Length != 0 ? genericConnexion.p_genericSpeakers[0] : null;


                        // Resolve takes the contact by ref, so it may replace the speaker object
                        // with another contact or set it to null. That is why found is tested
                        // again below instead of being assumed non-null.
                        if (found != null)
                        {
                            CContext.Controllers.Contacts.Resolve(ref found, genericConnexion.p_genericSpeakers[0].m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                        }
                        if (found != null)
                        {
                            // A contact with a person id is treated as already known and kept as
                            // is. Only a contact without one gets placeholder data, and its Guid
                            // and PersonGuid end up holding the same new value.
                            if (found.PersonGuid == null)
                            {
                                found.PersonGuid = Guid.NewGuid().ToString();
                                found.Guid = found.PersonGuid;
                                // A whitespace-only PBX name counts as missing. In that case last
                                // name, first name and company are all set to empty strings rather
                                // than left null.
                                if (!string.IsNullOrWhiteSpace(genericConnexion.p_genericSpeakers[0].m_PbxName))
                                {
                                    found.Lastname = genericConnexion.p_genericSpeakers[0].m_PbxName;
                                }
                                else
                                {
                                    found.Lastname = string.Empty;
                                    found.Firstname = string.Empty;
                                    found.Company = string.Empty;
                                }

                                var phone = new CContactInfo();
                                // For a red-listed speaker, the phone entry takes its value from
                                // table entry 1878 instead of the real number. The speaker's own
                                // public number is overwritten with that same entry, so later
                                // traces and lookups see the masked value.
                                if (genericConnexion.p_genericSpeakers[0].m_IsRedList == true)
                                {
                                    phone.RedList = StringTable.Get(1872);
                                    phone.Value = StringTable.Get(1878);
                                    phone.RawValue = StringTable.Get(1878);

                                    genericConnexion.p_genericSpeakers[0].m_publicUserNumber = StringTable.Get(1878);
                                }
                                else
                                {
                                    phone.Value = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                    phone.RawValue = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                }
                                // The Phones collection is created only when null, so an existing
                                // list keeps its entries and the new phone is appended to them.
                                phone.Type = EContactInfoType.Professionnel;
                                if (found.Phones == null)
                                {
                                    found.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                                }
                                found.Phones.Add(phone);
                            }
                        }

                        // Runs only if a contact survived Resolve. getUserInfoName is called after
                        // the placeholder step, so the display name reflects any PBX name or blank
                        // names set above.
                        if (found != null)
                        {
                            genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                            genericConnexion.p_genericSpeakers[0].m_UserInfoName = getUserInfoName(genericConnexion.p_genericSpeakers[0]);
                        }

                        // This trace prints the queue speaker's raw number and display name, with
                        // null values shown as empty strings.
                        ClTrace.WriteLine(StringTable.Get(3170), genericConnexion.m_deviceNumber,
                                                            genericConnexion.p_genericQueueSpeakers[0].m_rawUserNumber ?? "",
                                                            genericConnexion.p_genericQueueSpeakers[0].m_UserInfoName ?? "");

                    }
                    else
                    {
                        // Without a queue speaker the generic speaker is not resolved at all. Its
                        // flag is cleared and it is overwritten with a masked placeholder, even if
                        // it already had a person id.
                        if (genericConnexion.p_genericSpeakers != null && genericConnexion.p_genericSpeakers.Length != 0)
                        {
                            genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                        }

                        var found = genericConnexion.p_genericSpeakers != null && genericConnexion.p_genericSpeakers.Length != 0 ? genericConnexion.p_genericSpeakers[0] : null;

                        var phone = new CContactInfo();
                        phone.RedList = StringTable.Get(2040);
                        phone.Value = StringTable.Get(1878);
                        phone.RawValue = StringTable.Get(1878);

                        if (found != null)
                        {
                            // The public number, last name and red-list marker all come from fixed
                            // table entries. Every connection that reaches this branch therefore
                            // shows the same masked identity.
                            genericConnexion.p_genericSpeakers[0].m_publicUserNumber = StringTable.Get(1878);
                            found.PersonGuid = Guid.NewGuid().ToString();
                            found.Guid = found.PersonGuid;
                            found.Lastname = StringTable.Get(2046);
                            if (found.Phones == null)
                            {
                                found.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                            }
                            found.Phones.Add(phone);
                        }
                    }

                    // m_speakers is created lazily, so the first connection to get here starts
                    // with an empty list before the first speaker is appended.
                    if (genericConnexion.m_speakers == null)
                    {
                        genericConnexion.m_speakers = new List<CSpeaker>();
                    }

                    // getGenericSpeaker(0) is called once for the test and again for the
                    // conversion. A null from getSpeakerFromContact simply adds nothing to the
                    // list.
                    if (genericConnexion.getGenericSpeaker(0) != null)
                    {
                        CSpeaker speaker = getSpeakerFromContact(genericConnexion.getGenericSpeaker(0), genericConnexion);
                        if (speaker != null)
                        {
                            genericConnexion.m_speakers.Add(speaker);
                        }
                    }
                    // The redirected speaker is processed only when all three hold: it exists, it
                    // is flagged for update, and its raw number is non-empty. Otherwise it is
                    // skipped without its flag being touched.
                    if (genericConnexion.p_genericLastRedirectedSpeaker != null && genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate && !string.IsNullOrEmpty(genericConnexion.p_genericLastRedirectedSpeaker.m_rawUserNumber))
                    {
                        // The flag is cleared before Resolve, so an exception raised during the
                        // lookup still leaves this speaker marked as updated.
                        genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate = false;
                        ClTrace.WriteLine(StringTable.Get(3250), genericConnexion.m_deviceNumber ,genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber);

                        // The redirected speaker object itself is handed to Resolve, which may
                        // swap the local reference. The same placeholder rules as for the generic
                        // speaker then apply to the result.
                        CContact found = genericConnexion.p_genericLastRedirectedSpeaker != null ? (CContact)genericConnexion.p_genericLastRedirectedSpeaker : null;
                        CContext.Controllers.Contacts.Resolve(ref found, genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                        if (found != null)
                        {
                            if (found.PersonGuid == null)
                            {
                                found.PersonGuid = Guid.NewGuid().ToString();
                                found.Guid = found.PersonGuid;
                                if (!string.IsNullOrWhiteSpace(genericConnexion.p_genericLastRedirectedSpeaker.m_PbxName))
                                {
                                    found.Lastname = genericConnexion.p_genericLastRedirectedSpeaker.m_PbxName;
                                }
                                else
                                {
                                    found.Lastname = string.Empty;
                                    found.Firstname = string.Empty;
                                    found.Company = string.Empty;
                                }

                                var phone = new CContactInfo();
                                if (genericConnexion.p_genericLastRedirectedSpeaker.m_IsRedList == true)
                                {
                                    phone.RedList = StringTable.Get(1872);
                                    phone.Value = StringTable.Get(1878);
                                    phone.RawValue = StringTable.Get(1878);

                                    genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber = StringTable.Get(1878);
                                }
                                else
                                {
                                    phone.Value = genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber;
                                    phone.RawValue = genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber;
                                }
                                phone.Type = EContactInfoType.Professionnel;
                                if (found.Phones == null)
                                {
                                    found.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                                }
                                found.Phones.Add(phone);
                            }
                        }

                        // This branch never recomputes m_UserInfoName, so the trace prints
                        // whatever display name the redirected speaker already held, or an empty
                        // string.
                        ClTrace.WriteLine(StringTable.Get(3388), genericConnexion.m_deviceNumber ,
                                                            genericConnexion.p_genericLastRedirectedSpeaker.m_rawUserNumber ?? "",
                                                            genericConnexion.p_genericLastRedirectedSpeaker.m_UserInfoName ?? "");

                    }
                    // The forwarder follows the same placeholder rules as the queue caller. A null
                    // result from Resolve skips the placeholder step.
                    if (genericConnexion.p_genericForwardedSpeaker != null)
                    {
                        // A forwarder that is not flagged, or has an empty raw number, only has
                        // its flag cleared, so it leaves this block cleared in every case that
                        // does not throw.
                        if (genericConnexion.p_genericForwardedSpeaker.m_needUpdate && !string.IsNullOrEmpty(genericConnexion.p_genericForwardedSpeaker.m_rawUserNumber))
                        {
                            ClTrace.WriteLine(StringTable.Get(2612), genericConnexion.m_deviceNumber,genericConnexion.p_genericForwardedSpeaker);

                            CContact found = genericConnexion.p_genericForwardedSpeaker != null ? (CContact)genericConnexion.p_genericForwardedSpeaker : null;

                            CContext.Controllers.Contacts.Resolve(ref found, genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                            // Both conditions are tested in a single check. A null from Resolve
                            // skips the placeholder, but the flag reset and name computation below
                            // still run on the original forwarder field.
                            if (found != null && found.PersonGuid == null)
                            {
                                found.PersonGuid = Guid.NewGuid().ToString();
                                found.Guid = found.PersonGuid;
                                if (!string.IsNullOrWhiteSpace(genericConnexion.p_genericForwardedSpeaker.m_PbxName))
                                {
                                    found.Lastname = genericConnexion.p_genericForwardedSpeaker.m_PbxName;
                                }
                                else
                                {
                                    found.Lastname = string.Empty;
                                    found.Firstname = string.Empty;
                                    found.Company = string.Empty;
                                }

                                var phone = new CContactInfo();
                                if (genericConnexion.p_genericForwardedSpeaker.m_IsRedList == true)
                                {
                                    phone.RedList = StringTable.Get(1872);
                                    phone.Value = StringTable.Get(1878);
                                    phone.RawValue = StringTable.Get(1878);
                                    genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber = StringTable.Get(1878);
                                }
                                else
                                {
                                    phone.Value = genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber;
                                    phone.RawValue = genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber;
                                }
                                phone.Type = EContactInfoType.Professionnel;
                                if (found.Phones == null)
                                {
                                    found.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                                }
                                found.Phones.Add(phone);
                            }

                            // Here the flag is cleared after the lookup, unlike for the redirected
                            // speaker, so an exception in Resolve leaves the forwarder flagged for
                            // a later call.
                            genericConnexion.p_genericForwardedSpeaker.m_needUpdate = false;
                            genericConnexion.p_genericForwardedSpeaker.m_UserInfoName = getUserInfoName(genericConnexion.p_genericForwardedSpeaker);
                            ClTrace.WriteLine(StringTable.Get(2676), genericConnexion.m_deviceNumber,
                                                genericConnexion.p_genericForwardedSpeaker, genericConnexion.p_genericForwardedSpeaker.m_UserInfoName);

                        }
                        else
                        {
                            genericConnexion.p_genericForwardedSpeaker.m_needUpdate = false;
                        }

                    }

                    // The null-conditional operators make this debug line print empty strings and
                    // false for a missing connection rather than throwing.
                    CLogger.Debug(StringTable.Get(3486), genericConnexion?.m_deviceNumber ?? "", genericConnexion?.m_connectionId ?? "", genericConnexion?.m_currentState.ToString() ?? "", genericConnexion?.m_IsSaved ?? false);

                    // Saving needs at least one speaker with a non-null first entry. For example,
                    // when getSpeakerFromContact returned null and the list started empty, nothing
                    // is saved.
                    if (genericConnexion.m_speakers.Count >= 1 && genericConnexion.m_speakers[0] != null)
                    {
                        // An unsaved connection is saved with false, EApplication.Desktop and
                        // null. A saved one is passed to SaveInterceptCallQueue only while its
                        // state is QUEUED, and in any other state nothing further happens.
                        if (genericConnexion.m_IsSaved == false)
                        {
                          
                            save(genericConnexion, false, EApplication.Desktop, null);
                        }
                        else if (genericConnexion.m_currentState == EConnectionState.QUEUED)
                        {
                           SaveInterceptCallQueue(genericConnexion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced. Any changes to speakers and contacts made
                // before the failure stay in place and are not rolled back.
                ClTrace.WriteLine(StringTable.Get(2880), ex.Message);
            }
        }
    }
}
