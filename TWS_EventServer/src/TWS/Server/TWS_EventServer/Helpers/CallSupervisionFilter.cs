/*
 * Suppresses repeats of the same call supervision event for one custom id within a short window. A
 * key is built from the custom id, connection id, state, device number and the first user's public
 * number. That key is stored in MemoryCache.Default for TIMERINTERVALL ms, and a second event with
 * the same key inside that time is refused. A STARTING_RING event clears the RING and
 * LOUD_RINGTONE keys for the same call, so those states can be sent again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// Filter comparable to CallSupervisionSendToFilter.
    /// </summary>
    public class CallSupervisionFilter
    {
        #region Singleton

        private static CallSupervisionFilter _instance;

        public static CallSupervisionFilter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CallSupervisionFilter();
                }
                return _instance;
            }
            set { _instance = value; }
        }
        #endregion Singleton

        public CallSupervisionFilter() { }

        public static int TIMERINTERVALL = 2000;

        private static ObjectCache _cache = MemoryCache.Default;

        /// <summary>
        /// Missing event or user data becomes empty segments; for example, custom id c1 with no
        /// supervision event gives ConnS-c1----.
        /// </summary>
        private string ConnectionSupervisionToKey(string customId, CGenericEvent cgEvent)
        {
            string connectionId = "";
            string state = "";
            string deviceNumber = "";
            string publicUserNumber = "";

            if (cgEvent != null && cgEvent.genericCallSupervisionEvent != null)
            {
                CGenericConnectionSupervision conSup = cgEvent.genericCallSupervisionEvent;
                connectionId = conSup.m_connectionId;
                state = conSup.m_currentState.ToString();
                deviceNumber = conSup.m_deviceNumber;

                if (conSup.m_Users != null &&
                    conSup.m_Users.Length > 0 &&
                    conSup.m_Users[0] != null &&
                    !string.IsNullOrEmpty(conSup.m_Users[0].m_publicUserNumber))
                {
                    publicUserNumber = conSup.m_Users[0].m_publicUserNumber;
                }
            }
            return "ConnS-" + customId + "-" + connectionId + "-" + state + "-" + deviceNumber + "-" + publicUserNumber;
        }

        /// <summary>
        /// true if event can be sent
        /// false otherwise
        /// </summary>
        public bool CanISendCallSupervisionEventTo(string customId, CGenericEvent cgEvent)
        {
            bool retVal = false;
            string key = ConnectionSupervisionToKey(customId, cgEvent);

            if (cgEvent != null && cgEvent.genericCallSupervisionEvent != null && cgEvent.genericCallSupervisionEvent.m_currentState == RaldaNo.EConnectionState.STARTING_RING)
            {
                // Swapping the state name inside the key gives the RING key, and on the next line
                // the LOUD_RINGTONE key, for the same custom id, connection, device and user.
                _cache.Remove(key.Replace(RaldaNo.EConnectionState.STARTING_RING.ToString(), RaldaNo.EConnectionState.RING.ToString()));
                _cache.Remove(key.Replace(RaldaNo.EConnectionState.STARTING_RING.ToString(), RaldaNo.EConnectionState.LOUD_RINGTONE.ToString()));
            }

            // The window runs from the first send; refused repeats do not extend it, because the
            // entry is only added when absent.
            if (!_cache.Contains(key))
            {
                _cache.Add(key, key, DateTime.Now.AddMilliseconds(TIMERINTERVALL));
                retVal = true;
            }

            // Logs the key, the decision and the total entry count of the shared default cache.
            CLogger.Info(key + " _CANISEND : " + retVal + " ___NOFUNC___CACHECOUNT : " + _cache.GetCount().ToString());
            return retVal;
        }
    }
}
