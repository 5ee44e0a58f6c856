using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Logger;

namespace TWS_RulesController
{
    /// <summary>
    /// This class sotres time based double calls to TWS on a PBX Forware called cause PBX gnerates sometimes doubled and even tripled events in that case.
    /// So we have to store the last eveents in a cache with a very short cache life time like 1 or 2 seconds even less and filter them.
    /// </summary>
    public class CPBXForwardCache : Dictionary<string, DateTime>
    {

        private static System.Timers.Timer m_cleanupTimer;
        private static CPBXForwardCache m_instance = null;
        public static CPBXForwardCache Instance 
        { 
            get 
            {
                // Lazy creation is not locked, so concurrent first calls can create two instances;
                // each one replaces the shared static timer.
                if (m_instance == null)
                {
                    m_instance = new CPBXForwardCache();
                }
                return m_instance;
            } 
        }

        public CPBXForwardCache ()
         {
             m_cleanupTimer = new System.Timers.Timer();
             m_cleanupTimer.Elapsed += new System.Timers.ElapsedEventHandler(CleanupTimer_Elapsed);
             // Cleanup runs every 2 s and removes entries older than 1 s, so an entry can live up
             // to about 3 s.
             m_cleanupTimer.Interval = 2000;
             m_cleanupTimer.Enabled = false;
         }

        /// <summary>
        ///  Cqche the current datetime for a key;
        ///  the called TWS presnence events will be dlayed until timout
        /// </summary>
        /// <param name="key"></param>
        public void Add(string key)
        {
            lock (this) 
            {
                // A repeated key keeps its first timestamp; it is not refreshed.
                if (!this.ContainsKey(key))
                {
                    base.Add(key, DateTime.Now);
                }              
            }

            // The timer is started on demand and stops itself once the cache is empty.
            lock (m_cleanupTimer)
            {
                if (!m_cleanupTimer.Enabled)
                {
                    m_cleanupTimer.Start();
                }
            }
        }

        public void RemoveKey(string key)
        {
            lock (this)
            {
                if (this.ContainsKey(key))
                {
                    TimeSpan span = DateTime.Now - this[key]; 
                    // Entries younger than 500 ms are kept, so a removal right after an add is
                    // ignored and the key still blocks duplicates until the timer cleanup.
                    if (span.TotalMilliseconds > 500)
                    {
                        this.Remove(key);
                    }
                }              
            }
        }

        private void CleanupTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Count is read outside the lock; a key added just after this check waits for the next
            // tick.
            if (this.Count > 0)
            {
                lock (this)
                {
                    DateTime now = DateTime.Now;
                    // The keys are materialised first because removing entries while enumerating
                    // the dictionary would throw.
                    var toRemove = this
                        .Where(entry => (now - entry.Value).TotalMilliseconds > 1000)
                        .Select(entry => entry.Key)
                        .ToList();
                    
                    toRemove.ForEach(a => { try { this.Remove(a); } catch (Exception exp) { CLogger.Error(exp); } } );    

                }
            }
            else
            {
                if (m_cleanupTimer.Enabled) 
                {
                    lock (m_cleanupTimer)
                    {
                        m_cleanupTimer.Stop();
                    }
                }
            }
        }
    }
}
