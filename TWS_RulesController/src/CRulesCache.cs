/*
 * Keeps the CRules of each application and user pair in a process-wide concurrent map, keyed by
 * GetID. Add inserts an entry and starts a one-minute timer. The timer's handler evicts entries
 * that have not been updated within the last minute, unless they are flagged to stay. The timer
 * stops once the map is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using RaldaNo;
using TWS_Logger;

namespace TWS_RulesController
{
    public class CRulesCache : ConcurrentDictionary<string, CRules>
    {
        /// <summary>
        /// Prefix of the name of the mutex that guards the cached rules of one key.
        /// </summary>
        public const string MUTEX_RULES = "TWS_Rules_";

        /// <summary>
        /// The timer is static, so constructing another instance replaces it.
        /// </summary>
        private static System.Timers.Timer m_cleanupTimer;
        private static CRulesCache m_instance = null;
        /// <summary>
        /// Created on first read, without any locking.
        /// </summary>
        public static CRulesCache Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CRulesCache();
                }
                return m_instance;
            }
        }

        public CRulesCache()
        {
            m_cleanupTimer = new System.Timers.Timer();
            m_cleanupTimer.Elapsed += new System.Timers.ElapsedEventHandler(CleanupTimer_Elapsed);
            m_cleanupTimer.Interval = 60 * 1000; // 1 minute
            m_cleanupTimer.Enabled = false;
        }

        public void Add(String key, CRules value)
        {
            lock(this)
            {
                // TryAdd leaves an existing entry in place, so a second Add with the same key does
                // not replace the stored rules.
                TryAdd(key, value);
            }

            lock (m_cleanupTimer)
            {
                if (!m_cleanupTimer.Enabled)
                {
                    m_cleanupTimer.Start();
                }
            }
        }



        private void CleanupTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.Count > 0)
            {
                lock (this)
                {
                    DateTime now = DateTime.Now;
                    // Entries flagged KeepRulesInCacheWhileAdminUpdateOrMultiUpdates stay
                    // regardless of age. All others go once LastUpdate is more than a minute old,
                    // so with the one-minute interval an entry can live for almost two minutes.
                    var toRemove = this
                        .Where(entry => entry.Value.KeepRulesInCacheWhileAdminUpdateOrMultiUpdates == false)
                        .Where(entry => (now - entry.Value.LastUpdate).TotalMinutes > 1)
                        .Select(entry => entry.Key)
                        .ToList();

                    toRemove.ForEach(a => { try { CRules removedRules = null; this.TryRemove(a, out removedRules); } catch (Exception exp) { CLogger.Error(exp); } });    

                }
            }
            else
            {
                // An empty map stops the timer; the next Add starts it again.
                if (m_cleanupTimer.Enabled)
                {
                    lock (m_cleanupTimer)
                    {
                        m_cleanupTimer.Stop();
                    }
                }
            }
        }


        public static string GetID(String appGuid, String guidUser)
        {
            // For example, application "A" and user "U" give "A", then SEPERATOR, then "U", joined
            // together.
            return appGuid + CGlobals.SEPERATOR + guidUser;
        }
    }
}
