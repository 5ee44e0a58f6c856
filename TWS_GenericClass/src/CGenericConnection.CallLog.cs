/*
 * Stores a call connection as a document with its call record, and once that document is closed it
 * writes a call-history row, exports it, and raises missed-call notifications and e-mails. save
 * first makes sure there are speakers. Then, under a lock on the connection, it finds or creates
 * the document, creates or reloads its call, and either re-keys the stored document when a
 * connection to modify is given, or fills in times, speakers and the displayed contact. Outside
 * Messaging state, the first save of a fresh document leaves it open and starts the user
 * notification task. A later save reloads the document from the database and closes it, which
 * leads into the history path. A new connection in Messaging state instead closes the user's
 * recent open documents by saving each one recursively.
 */
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Runtime.Caching;

namespace Telvirex.TWS.GenericClass
{
    [KnownType(typeof(CGenericUser))]
    public partial class CGenericConnection : INotifyPropertyChanged
    {
        /// <summary>
        /// Persists one connection's call log. sendMail only gates the no-answer e-mail at the end.
        /// clientApp is stamped on new or re-keyed calls. When connexionToModify is given, the
        /// stored document under that connection's call log id is replaced by this connection's
        /// document, and the method returns before any history is written.
        /// </summary>
        public static void save(
            CGenericConnection genericConnexion,
            bool sendMail,
            EApplication clientApp = EApplication.UCSERVER,
            CGenericConnection connexionToModify = null)
        {
            // Keeps the re-keyed call's previous App for the debug log in the connexionToModify
            // branch; otherwise this default is never read.
            EApplication callApp = EApplication.ASSMS_SERVER;

            // With no users, or a null first user, nothing is stored; later steps read m_Users[0]
            // for the outgoing test check and the e-mail.
            if ((genericConnexion.m_Users.Length == 0) || (genericConnexion.m_Users[0] == null))
            {
                return;
            }

            // An outgoing call to the number "TEST" is not logged unless that user is on the red
            // list.
            if ((genericConnexion.m_connectionDirection == EConnectionDirection.Outgoing) &&
                (genericConnexion.m_Users[0].m_publicUserNumber == "TEST") &&
                (genericConnexion.m_Users[0].m_IsRedList == false))
            {
                return;
            }

            // Speakers are built from the users only when the list is null or empty, so speakers
            // set earlier are kept as they are. Users for which getSpeakerFromContact returns null
            // are skipped.
            if ((genericConnexion.m_speakers?.Count ?? 0) == 0)
            {
                foreach (var u in genericConnexion.m_Users)
                {
                    var s = getSpeakerFromContact(u, genericConnexion);

                    if (s != null)
                    {
                        if (genericConnexion.m_speakers == null)
                        {
                            genericConnexion.m_speakers = new List<CSpeaker>();
                        }

                        genericConnexion.m_speakers.Add(s);
                    }
                }
            }

            // The lock serializes saves of the same connection object. C# locks are re-entrant, so
            // the recursive save below does not block on it.
            lock (genericConnexion)
            {
                CCall call = null;
                var wasClosed = false;

                genericConnexion.m_IsSaved = true;

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}", genericConnexion?.m_deviceNumber ?? "", genericConnexion.m_doc == null, genericConnexion?.m_doc?.OwnerGuid ?? "", genericConnexion?.m_callLogId ?? "");

                // Looks for an existing document: first by this connection's own call log id, when
                // no owned document is attached yet.
                if (genericConnexion.m_doc == null || string.IsNullOrEmpty(genericConnexion.m_doc.OwnerGuid))
                {
                    if (!string.IsNullOrEmpty(genericConnexion.m_callLogId))
                    {
                        genericConnexion.m_doc = CContext.Database.Queryable<CDocument>().FirstOrDefault(p => p.Guid == genericConnexion.m_callLogId);
                    }
                }

                // If that finds nothing, it falls back to the call log id of the connection being
                // modified, so its stored document can be re-keyed further down.
                if (genericConnexion.m_doc == null && connexionToModify != null && !string.IsNullOrEmpty(connexionToModify.m_callLogId))
                {
                    genericConnexion.m_doc = CContext.Database.Queryable<CDocument>().FirstOrDefault(p => p.Guid == connexionToModify.m_callLogId);
                }

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}, {4}, {5}", genericConnexion?.m_deviceNumber ?? "", connexionToModify?.m_callLogId ?? "", genericConnexion?.m_doc?.OwnerGuid ?? "", genericConnexion?.m_doc?.Guid ?? "", genericConnexion?.m_doc?.Call?.App.ToString() ?? "", genericConnexion?.m_doc?.Call?.Guid ?? "");

                // A connection still marked "new" in Messaging state saves nothing of its own. It
                // closes this user's open documents of action type 3 that started less than two
                // hours ago.
                if ((genericConnexion.m_connectionId == "new") && (genericConnexion.m_currentState == EConnectionState.Messaging))
                {
                    var startToDate = DateTime.Now.AddHours(-2);

                    // ToList loads all matches up front. The loop body then reshapes this same
                    // connection into each stored call in turn and saves it, always with sendMail
                    // true, whatever the caller passed.
                    foreach (var doc in CContext.Database.Queryable<CDocument>().Where(p => (int)(p.ActionType) == 3 && p.OwnerGuid == genericConnexion.m_userGuid && p.IsOpen == true && p.Call.TimeStart > startToDate).ToList())
                    {
                        genericConnexion.m_Users = new CGenericUser[] { getSpeakerFromContact(doc.Call.Speakers, genericConnexion) };
                        genericConnexion.m_callLogId = doc.Guid;
                        // Setting the id to "NOTIF" keeps the recursive save out of this branch.
                        // That call reloads the document in the else branch below and closes it,
                        // because the query only matched open ones.
                        genericConnexion.m_ccoId = genericConnexion.m_connectionId = "NOTIF";
                        genericConnexion.m_connectionDirection = (EConnectionDirection)doc.Call.IncomingCall;
                        genericConnexion.m_deviceNumber = doc.Call.Device;
                        genericConnexion.m_doc = doc;
                        genericConnexion.m_timeStart = doc.Call.TimeStart;
                        genericConnexion.m_timeStart1 = doc.Call.TimeStart1;
                        save(genericConnexion, true, clientApp);
                    }

                    return;
                }

                // Nothing stored was found, so a new voice-call document is built. It reuses the
                // call log id when there is one, so the document and its call share one Guid (see
                // below); otherwise it takes a fresh GUID. Only the owner is in the ACL.
                if ((genericConnexion.m_doc == null) || string.IsNullOrEmpty(genericConnexion.m_doc.OwnerGuid))
                {
                    genericConnexion.m_doc = new CDocument
                    {
                        Guid = string.IsNullOrEmpty(genericConnexion.m_callLogId) ? Guid.NewGuid().ToString() : genericConnexion.m_callLogId,
                        OwnerGuid = genericConnexion.m_userGuid,
                        CreateOn = DateTime.Now,
                        ActionType = EActionType.VoiceCall,
                        Subject = "",
                        Acls = new List<string>
                        {
                            genericConnexion.m_userGuid
                        }
                    };
                }

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}, {4}", genericConnexion?.m_deviceNumber ?? "", genericConnexion?.m_connectionId ?? "", genericConnexion?.m_currentState.ToString() ?? "", genericConnexion?.m_doc?.Call?.Guid ?? "NoGuid", genericConnexion?.m_callLogId ?? "");

                // A document without a call gets a new call and stays open. This is the first save
                // of a call, which later leads to the user notification task rather than the
                // history path.
                if ((genericConnexion.m_doc != null) && (genericConnexion.m_doc.Call == null))
                {
                    CLogger.Debug("GenericConnection::call is null, create one call");

                    call = new CCall()
                    {
                        App = clientApp,
                        Device = genericConnexion.m_deviceNumber,
                        Guid = string.IsNullOrEmpty(genericConnexion.m_callLogId) ? Guid.NewGuid().ToString() : genericConnexion.m_callLogId,
                        UserGuid = genericConnexion.m_userGuid,
                        UserName = ""
                    };

                    genericConnexion.m_doc.IsOpen = true;
                }

                else
                {
                    // An existing call means a later save. The document is reloaded from the
                    // database, which drops any in-memory edits. If it is no longer stored,
                    // nothing is saved.
                    if (genericConnexion.m_doc != null)
                    {
                        genericConnexion.m_doc = CContext.Database.Queryable<CDocument>().FirstOrDefault(p => p.Guid == genericConnexion.m_doc.Guid);
                    }

                    if (genericConnexion.m_doc == null)
                    {
                        return;
                    }

                    // Re-key: the reloaded document takes this connection's call log id (or a new
                    // GUID), and its call is moved to clientApp, this device and this user, with
                    // its Guid matching the document's.
                    if (connexionToModify != null)
                    {
                        CLogger.Debug("GenericConnection::save, genericConnexion1 not null");

                        callApp = genericConnexion.m_doc.Call.App;
                        genericConnexion.m_doc.Guid = string.IsNullOrEmpty(genericConnexion.m_callLogId) ? Guid.NewGuid().ToString() : genericConnexion.m_callLogId;
                        genericConnexion.m_doc.Call.App = clientApp;
                        genericConnexion.m_doc.Call.Device = genericConnexion.m_deviceNumber;
                        genericConnexion.m_doc.Call.Guid = genericConnexion.m_doc.Guid;
                        genericConnexion.m_doc.Call.UserGuid = genericConnexion.m_userGuid;
                        genericConnexion.m_doc.Call.UserName = "";
                    }

                    else
                    {
                        // A plain later save closes the document. wasClosed records whether the
                        // stored copy was already closed, so that the check further down can skip
                        // rewriting a finished call.
                        wasClosed = !genericConnexion.m_doc.IsOpen;
                        genericConnexion.m_doc.IsOpen = false;
                    }

                    call = genericConnexion.m_doc.Call;
                }

                // Re-keying deletes the old document by the other connection's id and saves this
                // one. The Ok flags of both results are only logged, and no call-history row is
                // written.
                if (connexionToModify != null)
                {
                    var del = CContext.Database.Delete<CDocument>(connexionToModify.m_callLogId);

                    var save = CContext.Database.Save(genericConnexion.m_doc);

                    CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}", genericConnexion?.m_deviceNumber ?? "", callApp, genericConnexion.m_doc.Call.App, connexionToModify.m_callLogId, genericConnexion?.m_doc?.Call?.Guid ?? "NoGuid", genericConnexion?.m_callLogId ?? "", save.Ok, del.Ok);

                    return;
                }

                // A call that was already closed in the database is not written again, unless the
                // connection is in Messaging state.
                if (wasClosed && (genericConnexion.m_currentState != EConnectionState.Messaging))
                {
                    return;
                }

                call.IncomingCall = (int)genericConnexion.m_connectionDirection;

                // The call counts as unanswered (0) when the end time equals the answer time. For
                // example, both at 10:00:30 gives 0, while an answer at 10:00:10 and an end at
                // 10:00:30 gives 1.
                if (genericConnexion.m_timeEnd == genericConnexion.m_timeStart1)
                {
                    call.Success = 0;
                }

                else
                {
                    call.Success = 1;
                }

                call.TimeStart = genericConnexion.m_timeStart;
                call.TimeStart1 = genericConnexion.m_timeStart1;
                call.TimeEnd = genericConnexion.m_timeEnd;

                // A queue call that was forwarded to someone is recorded as answered, overriding
                // the time-based result above.
                if (genericConnexion != null && !string.IsNullOrWhiteSpace(genericConnexion.m_queueGuid) && genericConnexion.genericForwardedUser != null)
                {
                    call.Success = (int)ECallTable.CALLANSWERED;
                }

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}, {4}", genericConnexion?.m_deviceNumber ?? "", genericConnexion?.m_connectionId ?? "", genericConnexion?.m_currentState.ToString() ?? "", genericConnexion?.genericForwardedUser == null, genericConnexion?.m_callLogId ?? "");

                // For a forwarded queue call, the forwarded contact is resolved against the user
                // and domain, then appended as a speaker with cause Transfer.
                if (genericConnexion.genericForwardedUser != null && !string.IsNullOrWhiteSpace(genericConnexion.m_queueGuid))
                {
                    CContact c = genericConnexion.genericForwardedUser;
                    CContext.Controllers.Contacts.Resolve(ref c, genericConnexion.genericForwardedUser.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);
                    var s = getSpeakerFromContact(genericConnexion.genericForwardedUser, genericConnexion);

                    if (s != null)
                    {
                        s.Cause = ESpeakerCause.Transfer;

                        if (genericConnexion.m_speakers == null)
                        {
                            genericConnexion.m_speakers = new List<CSpeaker>();
                        }

                        genericConnexion.m_speakers.Add(s);
                    }
                }

                // Gives a creation time to documents that were loaded without one.
                if (genericConnexion.m_doc.CreateOn.Ticks == default(DateTime).Ticks)
                {
                    genericConnexion.m_doc.CreateOn = DateTime.Now;
                }

                call.Speakers = genericConnexion.m_speakers;

                // Picks the speaker shown as the document's contact. Phones of 7 or more
                // characters are preferred. Within each group, a Talker wins at once and ends the
                // scan, while a later Recipient replaces an earlier one. Example: [0612345678
                // Recipient, 201 Recipient] gives 0. [201 Talker, 0612345678 Recipient] stops at
                // index 0 and gives 0, because the break also ends the search for long numbers.
                var speakerArrayPosition = 0;
                var mainSpeakerArrayPosition = -1;
                var speakerRadioPosition = -1;

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}, {4}", genericConnexion?.m_deviceNumber ?? "", genericConnexion?.m_connectionId ?? "", genericConnexion?.m_currentState.ToString() ?? "", call?.Speakers?.Count ?? 0, genericConnexion?.m_callLogId ?? "");

                for (var i = 0; (call.Speakers != null) && (i < call.Speakers.Count); i++)
                {
                    if (call.Speakers[i].Phone.Length >= 7)
                    {
                        if (call.Speakers[i].Cause == ESpeakerCause.Recipient)
                        {
                            mainSpeakerArrayPosition = i;
                        }

                        else if (call.Speakers[i].Cause == ESpeakerCause.Talker)
                        {
                            mainSpeakerArrayPosition = i;

                            break;
                        }
                    }

                    else
                    {
                        if (call.Speakers[i].Cause == ESpeakerCause.Recipient)
                        {
                            speakerArrayPosition = i;
                        }

                        else if (call.Speakers[i].Cause == ESpeakerCause.Talker)
                        {
                            speakerArrayPosition = i;

                            break;
                        }
                    }
                }

                // Falls back to the short-number position, which starts at 0. So with no Recipient
                // or Talker at all, the first speaker is used.
                if (mainSpeakerArrayPosition > -1)
                {
                    speakerRadioPosition = mainSpeakerArrayPosition;
                }

                else
                {
                    speakerRadioPosition = speakerArrayPosition;
                }

                // Copies the chosen speaker's identity, picture and phone onto the document's
                // recipient fields; nothing is copied when there is no such speaker.
                if ((call.Speakers != null) && (call.Speakers.Count > speakerRadioPosition) && (call.Speakers[speakerRadioPosition] != null))
                {
                    genericConnexion.m_doc.ToGuid = call.Speakers[speakerRadioPosition].PersonGuid;
                    genericConnexion.m_doc.ToFirstName = call.Speakers[speakerRadioPosition].Firstname;
                    genericConnexion.m_doc.ToLastName = call.Speakers[speakerRadioPosition].Lastname;
                    genericConnexion.m_doc.ToPicture = call.Speakers[speakerRadioPosition].Picture;
                    genericConnexion.m_doc.ToPhone = call.Speakers[speakerRadioPosition].Phone;
                }

                // In Messaging state even a freshly opened document is closed at once, so the
                // history path below runs in the same save.
                if ((genericConnexion.m_doc.IsOpen == true) && (genericConnexion.m_currentState == EConnectionState.Messaging))
                {
                    genericConnexion.m_doc.IsOpen = false;
                }

                genericConnexion.m_doc.Call = call;

                // The document is saved with its call before any history is written. The save
                // result is not checked.
                var tmpSave = CContext.Database.Save(genericConnexion.m_doc);

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}, {4}", genericConnexion?.m_deviceNumber ?? "", genericConnexion?.m_connectionId ?? "", genericConnexion?.m_currentState.ToString() ?? "", speakerRadioPosition, genericConnexion?.m_doc?.IsOpen.ToString() ?? "NoGuid");

                // Only a closed document produces a history row. Each interval subtracts two call
                // times: total is end − start, ringing is answer − start, speaking is end −
                // answer. For 10:00:00, 10:00:15 and 10:02:15 these are 135, 15 and 120 seconds.
                // The direction and internal fields start as fixed values, and the internal one is
                // recomputed further down.
                if (genericConnexion.m_doc.IsOpen == false)
                {
                    var callHistory = new CCallHistory()
                    {
                        CallId = call.Guid,
                        IncomingCall = call.IncomingCall,
                        InternalCall = (int)ECallInternal.CALLEXTERNAL,
                        DirectionCall = (int)ECallIO.CALLINPUT,
                        Success = call.Success,
                        TimeStart = call.TimeStart,
                        TimeStart1 = call.TimeStart1,
                        TimeEnd = call.TimeEnd,
                        TimeTotal = convertInSecond(call.TimeEnd - call.TimeStart),
                        TimeRinging = convertInSecond(call.TimeStart1 - call.TimeStart),
                        TimeSpeaking = convertInSecond(call.TimeEnd - call.TimeStart1),
                        CallYear = call.TimeStart.Year,
                        CallMonth = call.TimeStart.Month,
                        CallDay = call.TimeStart.Day,
                        CallDayOfMonth = (int)call.TimeStart.DayOfWeek,
                        CallHour = call.TimeStart.Hour,
                        N = 1,
                        UserGuid = call.UserGuid
                    };

                    if (speakerRadioPosition != -1)
                    {
                        if ((call.Speakers != null) && (call.Speakers.Count > speakerRadioPosition) && (call.Speakers[speakerRadioPosition] != null))
                        {
                            // The contact key is the speaker's person Guid, or its phone number
                            // when the Guid is empty.
                            callHistory.ContactGuid = call.Speakers[speakerRadioPosition].PersonGuid;

                            if (string.IsNullOrEmpty(callHistory.ContactGuid))
                            {
                                callHistory.ContactGuid = call.Speakers[speakerRadioPosition].Phone;
                            }

                            callHistory.ContactFirstName = call.Speakers[speakerRadioPosition].Firstname;
                            callHistory.ContactLastName = call.Speakers[speakerRadioPosition].Lastname;
                            callHistory.ContactCompanyName = call.Speakers[speakerRadioPosition].Company;
                            callHistory.ContactPhoneNumber = call.Speakers[speakerRadioPosition].Phone;
                        }

                        try
                        {
                            // Looks up the directory entry the contact came from. Any failure here
                            // is logged and skipped, so the history row is still saved without
                            // directory data.
                            var cs = CContext.Controllers.Contacts.GetByPerson(callHistory.UserGuid, callHistory.ContactGuid);

                            if (cs?.Length > 0)
                            {
                                // The stored phone is normalized for the domain before it is
                                // compared, so phones are matched against c.
                                var c = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(genericConnexion.m_domainGuid, callHistory.ContactPhoneNumber);

                                // Among the user's matching contacts, sorted by directory owner,
                                // it takes the first one where any of its phones equals the
                                // normalized number.
                                var rc = cs.OrderBy(p => p.DirectoryInfos.OwnerGuid).FirstOrDefault(p => p.Phones != null && p.Phones.Any(ph => ph.Value == c));

                                if (rc != null)
                                {
                                    callHistory.ContactDirectoryGuid = rc.DirectoryInfos.DirectoryGuid;
                                    // The directory name stays null when no directory with that
                                    // Guid is stored.
                                    callHistory.ContactDirectoryName = CContext.Database.Queryable<CDirectory>().FirstOrDefault(p => p.Guid == callHistory.ContactDirectoryGuid)?.Name;
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                        }

                        if ((call.Speakers != null) && (call.Speakers.Count > speakerRadioPosition) && (call.Speakers[speakerRadioPosition] != null))
                        {
                            callHistory.ContactPhoneType = call.Speakers[speakerRadioPosition].Type.ToString();
                        }

                        // Copies the number of each logged party that is set. Both forwarded and
                        // last-redirected write LastRedirectionDevice, so when both exist the
                        // last-redirected number is kept.
                        if (genericConnexion.p_genericAlertingSpeakerCallLog != null)
                        {
                            callHistory.AlertingDevice = genericConnexion.p_genericAlertingSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericCallingSpeakerCallLog != null)
                        {
                            callHistory.CallingDevice = genericConnexion.p_genericCallingSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericCalledSpeakerCallLog != null)
                        {
                            callHistory.CalledDevice = genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericAnsweringSpeakerCallLog != null)
                        {
                            callHistory.AnsweringDevice = genericConnexion.p_genericAnsweringSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericForwardedSpeakerCallLog != null)
                        {
                            callHistory.LastRedirectionDevice = genericConnexion.p_genericForwardedSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericLastRedirectedSpeakerCallLog != null)
                        {
                            callHistory.LastRedirectionDevice = genericConnexion.p_genericLastRedirectedSpeakerCallLog.m_publicUserNumber;
                        }
                    }

                    // A contact number of 1 to 9 characters marks the call internal. A longer,
                    // empty or missing number marks it external.
                    if (callHistory.ContactPhoneNumber?.Length > 0 && callHistory.ContactPhoneNumber.Length <= 9)
                    {
                        callHistory.InternalCall = (int)ECallInternal.CALLINTERNAL;
                    }

                    else
                    {
                        callHistory.InternalCall = (int)ECallInternal.CALLEXTERNAL;
                    }

                    // The row is saved under the connection's user first.
                    CContext.Database.Save(callHistory);

                    // An incoming queue call that is not logged by the queue itself is saved a
                    // second time, with the Guid cleared and the queue as owner. The history
                    // object then keeps those values for the external DB and export calls below.
                    if (!string.IsNullOrWhiteSpace(genericConnexion.m_queueGuid))
                    {
                        if (genericConnexion.m_userGuid != genericConnexion.m_queueGuid && genericConnexion.m_connectionDirection == EConnectionDirection.Incoming)
                        {
                            callHistory.Guid = "";
                            callHistory.UserGuid = genericConnexion.m_queueGuid;
                            CContext.Database.Save(callHistory);
                        }
                    }

                    // External storage and export run only after the rows are saved. They receive
                    // the history object in its final state.
                    saveToExternalDB(genericConnexion, callHistory);

                    CGenericExportCallLog.Instance.Export(callHistory, genericConnexion);
                }

                CLogger.Debug("GenericConnection::save {0}, {1}, {2}, {3}", genericConnexion?.m_deviceNumber ?? "", genericConnexion?.m_connectionId ?? "", genericConnexion?.m_currentState.ToString() ?? "", genericConnexion?.m_doc?.IsOpen.ToString() ?? "NoGuid");

                // Open documents start the user notification delegate and closed ones start the
                // update delegate. Both run on the thread pool and are not awaited, so save
                // returns without waiting for them.
                if (genericConnexion.m_doc.IsOpen == true)
                {
                    Task.Run(genericConnexion.m_UserNotification);
                }
                else
                {
                    Task.Run(genericConnexion.m_UpdateDocument);
                }

                // A closed, unanswered call whose direction value is 0 counts as missed. The
                // owner's single action-type-3 notification keeps the running count in Parameter
                // and Summary: it is created with "1", or raised by one, so "3" becomes "4". Then
                // it is sent.
                if ((genericConnexion.m_doc.IsOpen == false) && (call.Success == 0) && (call.IncomingCall == 0))
                {
                    var notification = CContext.Database.Queryable<CNotification>().Where(p => p.OwnerGuid == genericConnexion.m_doc.OwnerGuid && (int)(p.ActionType) == 3).FirstOrDefault();

                    if (notification == null)
                    {
                        notification = new CNotification
                        {
                            Acls = new List<string> { genericConnexion.m_doc.OwnerGuid },
                            ActionType = EActionType.VoiceCall,
                            CreatedAt = DateTime.Now,
                            NotifGuid = Guid.NewGuid() + genericConnexion.m_doc.OwnerGuid,
                            OwnerGuid = genericConnexion.m_doc.OwnerGuid,
                            Parameter = "1",
                            Summary = "1"
                        };
                    }

                    else
                    {
                        var p = Convert.ToInt32(notification.Parameter) + 1;

                        notification.Parameter = p.ToString();
                        notification.Summary = notification.Parameter;
                        notification.CreatedAt = DateTime.Now;
                    }

                    CContext.Controllers.Notifications.SendNotification(notification, true);
                }

                // Without sendMail, the save ends here, after storage and notifications.
                if (!sendMail)
                {
                    return;
                }

                ClTrace.WriteLine("GenericConnexion::m_saveCallLog -> IsOpen=" + genericConnexion.m_doc.IsOpen.ToString() + "  Success=" + call.Success + "  IncomingCall=" + call.IncomingCall.ToString());

                if ((genericConnexion.m_doc.IsOpen == false) && (call.Success == 0) && (call.IncomingCall == 0))
                {
                    try
                    {
                        // The no-answer e-mail needs the SendEmail parameter (default false) and a
                        // first-user number that is not a media device. It is sent when SendMail
                        // is off, or when that number is external for the domain.
                        if (CContext.Controllers.Parameters.GetValue<bool>("SendEmail", false, genericConnexion.m_userGuid) && !IsDeviceNumberInMediaDevicesList(genericConnexion.m_domainGuid, genericConnexion.m_Users[0].m_publicUserNumber))
                        {
                            if (!CContext.Controllers.Parameters.GetValue<bool>("SendMail", false, genericConnexion.m_userGuid) || CContext.Controllers.DialingPlan.IsNumberExternal(genericConnexion.m_domainGuid, genericConnexion.m_Users[0].m_publicUserNumber))
                            {
                                CContext.Controllers.Actions.SendEmailForNoAnswerCall(genericConnexion.m_userGuid, genericConnexion.m_Users[0].PersonGuid, genericConnexion.m_Users[0].m_UserInfoDisplay, genericConnexion.m_Users[0].m_publicUserNumber, genericConnexion.m_timeStart);
                            }
                        }
                    }

                    catch (Exception e)
                    {
                        // E-mail errors are only traced; they do not undo anything saved above.
                        ClTrace.WriteLine("Error:" + e.Message);
                    }
                }
            }
        }
    }
}
