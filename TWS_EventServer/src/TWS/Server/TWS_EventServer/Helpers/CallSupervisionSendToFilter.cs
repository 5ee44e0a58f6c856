/*
 * Works out which recipients of a call supervision event have not yet received it within a short
 * window. The key combines connection id, state, device number, the first user's public number and
 * the dontModifyList flag. For each key, MemoryCache.Default holds the array of user guids already
 * sent to, kept for TIMERINTERVALL ms. Each call returns the requested guids minus those already
 * sent to, then stores the union back with a fresh expiry. A STARTING_RING event without
 * dontModifyList clears the RING and LOUD_RINGTONE entries of the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class CallSupervisionSendToFilter
    {
        #region Singleton

        private static CallSupervisionSendToFilter _instance;
        public static CallSupervisionSendToFilter Instance
        {
            get { return _instance ?? (_instance = new CallSupervisionSendToFilter()); }
            set { _instance = value; }
        }
        #endregion Singleton

        public CallSupervisionSendToFilter()
        {
            _lockSendTo = new Object();
        }

        public static int TIMERINTERVALL = 2000;

        private static ObjectCache _cache = MemoryCache.Default;


        /// <summary>
        /// Guards the read, compare and replace on the cache; it belongs to the instance, while the
        /// cache is static and shared process-wide.
        /// </summary>
        private object _lockSendTo;


        /// <summary>
        /// dontModifyList is part of the key, so calls with true and with false track recipients
        /// separately.
        /// </summary>
        private string CGenericConnectionSupervisionToKey(CGenericEvent cgEvent, bool dontModifyList)
        {
            string connectionId = "";
            string state = "";
            string publicUserNumberDevice = "";
            string publicUserNumber = "";

            if (cgEvent != null && cgEvent.genericCallSupervisionEvent != null)
            {
                CGenericConnectionSupervision conSup = cgEvent.genericCallSupervisionEvent;
                connectionId = conSup.m_connectionId;
                state = conSup.m_currentState.ToString();
                publicUserNumberDevice = conSup.m_deviceNumber;

                if (conSup.m_Users != null && conSup.m_Users.Length > 0 && conSup.m_Users[0] != null && !string.IsNullOrEmpty(conSup.m_Users[0].m_publicUserNumber))
                {
                    publicUserNumber = conSup.m_Users[0].m_publicUserNumber;
                }
            }


            return "ConnS-" + connectionId + "-" + state + "-" + publicUserNumberDevice + "-" + publicUserNumber + "-" + dontModifyList.ToString();
        }

        /// <summary>
        /// Returns null when the event or its supervision data is null; otherwise it returns the
        /// subset of userGuidsSendTo not yet sent for this key.
        /// </summary>
        public string[] CanISendCallSupervisionEventTo(CGenericEvent cgEvent, string[] userGuidsSendTo, bool dontModifyList = false)
        {

            string[] retVal = null;
            string key = CGenericConnectionSupervisionToKey(cgEvent, dontModifyList);

            if (cgEvent != null && cgEvent.genericCallSupervisionEvent != null && cgEvent.genericCallSupervisionEvent.m_currentState == RaldaNo.EConnectionState.STARTING_RING)
            {
                if (!dontModifyList)
                {
                    // Removing those entries lets recipients of the RING and LOUD_RINGTONE states
                    // for the same call be sent again.
                    _cache.Remove(key.Replace(RaldaNo.EConnectionState.STARTING_RING.ToString(), RaldaNo.EConnectionState.RING.ToString()));
                    _cache.Remove(key.Replace(RaldaNo.EConnectionState.STARTING_RING.ToString(), RaldaNo.EConnectionState.LOUD_RINGTONE.ToString()));
                }
                else
                {
                    retVal = userGuidsSendTo;
                }
            }

            if (cgEvent != null && cgEvent.genericCallSupervisionEvent != null)
            {
                lock (_lockSendTo)
                {
                    // First sighting of the key: every requested guid is returned and recorded.
                    if (!_cache.Contains(key))
                    {
                        _cache.Add(key, userGuidsSendTo, DateTime.Now.AddMilliseconds(TIMERINTERVALL));
                        retVal = userGuidsSendTo;
                        CLogger.Info("CallSupervisionSendToFilter___CanISendCallSupervisionEventTo___SENDTO___0___nbUsers___" + key, userGuidsSendTo.Length);
                    }
                    else
                    {
                        string[] alreadySentTO = (string[])_cache.Get(key);

                        // Example: cached [a,b], requested [b,c] gives intersection [b], result
                        // [c] and stored union [a,b,c].
                        List<string> usersAlreadySentTo = alreadySentTO.Intersect(userGuidsSendTo).ToList();
                        CLogger.Info("CallSupervisionSendToFilter___CanISendCallSupervisionEventTo___usersAlreadySentTo___nbUsers___" + key, usersAlreadySentTo.Count);
                        if (usersAlreadySentTo != null && usersAlreadySentTo.Count > 0)
                        {
                            // Except also drops duplicate guids from the result; the no-overlap
                            // branch below returns the request unchanged.
                            retVal = userGuidsSendTo.Except(usersAlreadySentTo).ToArray();
                            CLogger.Info("CallSupervisionSendToFilter___CanISendCallSupervisionEventTo___SENDTO___1___nbUsers___" + key, retVal.Length);
                        }
                        else
                        {
                            retVal = userGuidsSendTo;
                        }
                        // Removing and re-adding restarts the expiry, so each call that finds an
                        // entry extends the window by TIMERINTERVALL ms from now.
                        _cache.Remove(key);

                        // Union keeps each guid once, so the stored list grows only by new
                        // recipients.
                        string[] sendTo = alreadySentTO.Union(userGuidsSendTo).ToArray();
                        CLogger.Info("CallSupervisionSendToFilter___CanISendCallSupervisionEventTo___ADD___nbUsers___" + key, sendTo.Length);

                        _cache.Add(key, sendTo, DateTime.Now.AddMilliseconds(TIMERINTERVALL));
                    }
                }
            }

            CLogger.Info(key + " _CANISEND : " + (retVal == null ? 0 : retVal.Length).ToString() + " ___NOFUNC___CACHECOUNT : " + _cache.GetCount().ToString());
            return retVal;
        }

    }
}
