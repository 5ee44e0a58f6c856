/*
 * Ties a call answered by interception back to the unanswered call record of the queue it was
 * ringing on. SaveInterceptCallQueue finds the connection's newest call document and maps the
 * remote outgoing speaker's number to a queue through a lazily built number-to-queue map. It then
 * searches that queue's failed calls to the same number for one that ended within half a second of
 * the current call's start. On a match, the intercepting user is appended as a joined speaker, the
 * record is marked successful, saved and passed to SaveCallHistoryQueue. Two helpers reduce dates
 * and durations to seconds.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.IO.Compression;
using System.Diagnostics;
using System.Xml.Serialization;
using DorsaLix;
using RaldaNo;
using TWS_Logger;
using TWS_Context;
using System.Runtime.Caching;
using System.Collections.Concurrent;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericConnection : INotifyPropertyChanged
    {
        static public void SaveInterceptCallQueue(CGenericConnection genericConnexion)
        {
            CDocument currentDoc = null;
            // Several documents may share the call log id; sorting by descending TimeStart makes
            // index 0 the newest one.
            List<CDocument> cachedInCurrentDocs = CContext.Database.Queryable<CDocument>().Where(document => document.Call != null && document.Call.Guid == genericConnexion.m_callLogId).OrderByDescending(document => document.Call.TimeStart).ToList();
            currentDoc = cachedInCurrentDocs != null && cachedInCurrentDocs.Count > 0 ? cachedInCurrentDocs[0] : null;

            CLogger.Debug("SaveInterceptCallQueue//m_callLogId : {0}, cachedInCurrentDocs : {1}", genericConnexion.m_callLogId, (currentDoc != null ? currentDoc.Guid + " " + currentDoc.ToPhone : "aucun"));
            CPhoneQueue distantPhoneQueue = null;
            if (currentDoc != null && currentDoc.Call.Speakers != null && currentDoc.Call.Speakers.Count > 0)
            {
                // Only an outgoing speaker other than the connection's own user can identify the
                // distant queue.
                CSpeaker firstSpeaker = currentDoc.Call.Speakers.FirstOrDefault(speaker => speaker.Guid != genericConnexion.m_userGuid && speaker.Type == ESpeakerType.Out);
                if (firstSpeaker != null && string.IsNullOrEmpty(firstSpeaker.Phone) == false)
                {
                    if (AllQueues == null)
                    {
                        // The map is built once from every queue that has a device number. TryAdd
                        // keeps the first queue when two share a number, so later ones cannot be
                        // found by that number.
                        m_allQueues = new ConcurrentDictionary<string, CPhoneQueue>();
                        foreach (CPhoneQueue phoneQueue in CContext.Database.Queryable<CPhoneQueue>().Where(q => q.Device != null).ToList())
                        {
                            if (phoneQueue != null && phoneQueue.Device != null && string.IsNullOrEmpty(phoneQueue.Device.Number) == false)
                            {
                                m_allQueues.TryAdd(phoneQueue.Device.Number, phoneQueue);
                            }
                        }
                    }
                    AllQueues.TryGetValue(firstSpeaker.Phone, out distantPhoneQueue);
                }
                CLogger.Debug("SaveInterceptCallQueue//m_callLogId : {0}, nomGroupeEcoute : {1} ", genericConnexion.m_callLogId, distantPhoneQueue != null ? distantPhoneQueue.Name : "");
            }

            // distantPhoneQueue is only set inside the branch above, so currentDoc is non-null
            // whenever this block runs.
            if (distantPhoneQueue != null)
            {
                string phoneValue = "";
                // The number comes from the connection's own speaker list, not from the document's
                // speakers.
                if (genericConnexion.m_speakers != null && genericConnexion.m_speakers.Any(speaker => speaker.Type == ESpeakerType.Out))
                {
                    phoneValue = genericConnexion.m_speakers.FirstOrDefault(speaker => speaker.Type == ESpeakerType.Out).Phone;
                }
                CLogger.Debug("SaveInterceptCallQueue//m_callLogId : {0}, phoneValue : {1} ", genericConnexion.m_callLogId, phoneValue);
                // Only the five latest failed calls from the queue to this number are checked. One
                // matches when its end is within 500 ms of the current start, e.g. an end at
                // 10:00:00.300 and a start at 10:00:00.700 differ by 400 ms.
                if (string.IsNullOrEmpty(phoneValue) == false)
                {
                    // recherche les anciens documents
                    CDocument cachedOutCallDoc = CContext.Database.Queryable<CDocument>().Where(document => document.OwnerGuid == distantPhoneQueue.Guid && document.Call != null && document.Call.Success == 0 && document.ToPhone == phoneValue).OrderByDescending(document => document.Call.TimeEnd).Take(5).ToList().FirstOrDefault(document => Math.Abs((currentDoc.Call.TimeStart - document.Call.TimeEnd).TotalMilliseconds) < 500);

                    CLogger.Debug("SaveInterceptCallQueue//m_callLogId : {0}, appel : +{1} {2}, cachedOutCallDoc : {3} ", genericConnexion.m_callLogId, distantPhoneQueue.Name + " " + distantPhoneQueue.Guid, currentDoc.Call.TimeStart.ToLongTimeString(), cachedOutCallDoc != null ? cachedOutCallDoc.Guid + " " + cachedOutCallDoc.ToPhone : "aucun");

                    if (cachedOutCallDoc != null)
                    {
                        CContact cachedContact = CContext.Database.Queryable<CContact>().FirstOrDefault(contact => contact.Guid == genericConnexion.m_userGuid);
                        // Name, company and picture fall back to empty strings when no contact has
                        // the user's guid; On takes the connection's end time.
                        cachedOutCallDoc.Call.Speakers.Add(new CSpeaker()
                        {
                            PersonGuid = genericConnexion.m_userGuid,
                            UserGuid = genericConnexion.m_userGuid,
                            Firstname = cachedContact == null ? "" : cachedContact.Firstname,
                            Lastname = cachedContact == null ? "" : cachedContact.Lastname,
                            Company = cachedContact == null ? "" : cachedContact.Company,
                            Picture = cachedContact == null ? "" : cachedContact.Picture,
                            Phone = genericConnexion.m_deviceNumber,
                            Type = ESpeakerType.In,
                            Cause = ESpeakerCause.Joined,
                            On = genericConnexion.m_timeEnd
                        });
                        // Setting Success to 1 takes the record out of the Success == 0 filter, so
                        // it will not be matched again.
                        cachedOutCallDoc.Call.Success = 1;

                        CLogger.Debug("SaveInterceptCallQueue//Save document avec un nouvel appelant d'intérception//DocGuid = {0}", cachedOutCallDoc.Guid);
                        CContext.Database.Save(cachedOutCallDoc);
                        SaveCallHistoryQueue(cachedOutCallDoc); // push so everybody can have in
                    }
                }
            }
        }

        #region TOOLS
        /// <summary>
        /// Adds the day of month, hour, minute and second, without month or year: the 2nd at
        /// 01:03:04 gives 4 + 180 + 3600 + 172800 = 176584.
        /// </summary>
        static private int convertInSecond(DateTime dt)
        {
            return dt.Second + dt.Minute * 60 + dt.Hour * 3600 + dt.Day * 24 * 3600;
        }

        /// <summary>
        /// Adds whole days, hours, minutes and seconds; fractions are dropped, so 1.5 seconds gives
        /// 1.
        /// </summary>
        static private int convertInSecond(TimeSpan ts)
        {
            return ts.Seconds + ts.Minutes * 60 + ts.Hours * 3600 + ts.Days * 24 * 3600;
        }
        #endregion
    }
}
