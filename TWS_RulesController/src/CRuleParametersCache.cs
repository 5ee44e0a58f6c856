using System;
using System.Collections.Generic;
using System.Linq;

using TWS_Context;

namespace TWS_RulesController
{
    /// <summary>
    /// Cache for mini dictionary for passing parameters to script functionality
    /// and increase response time
    /// </summary>
    public class CRuleParametersCache : Dictionary<string, CRuleParametersCache.ParameterValue>
    {
        public class ParameterValue
        {
            /// <summary>
            /// Parameter value
            /// </summary>
            public object ParamValue;

            /// <summary>
            /// Add time for expire
            /// </summary>
            public DateTime AddTime;
        }

        //Timer for checking expired values
        private static System.Timers.Timer cacheTimer;

        //singleton instance
        private static CRuleParametersCache _Instance;
        public static CRuleParametersCache Instance
        {
            get
            {
                // Uses lazy initialization.
                // Note: this is not thread safe.
                if (_Instance == null)
                {
                    _Instance = new CRuleParametersCache();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Constructor of class
        /// </summary>
        public CRuleParametersCache()
        {
            //initialize timer for checking expired value
            cacheTimer = new System.Timers.Timer(60000);
            // The timer starts disabled, and only Get enables it.
            cacheTimer.Elapsed += CacheTimerElapsed;
        }

        /// <summary>
        /// Get typed value from cache
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="defaultvalue"></param>
        /// <returns></returns>
        public T Get<T>(string key, T defaultvalue)
        {
            //To Lock Complete Dictionary
            lock(this)
            {
                if (!this.ContainsKey(key))
                {
                    // The parameter source is read once per key until expiry, so a different
                    // defaultvalue passed later is ignored.
                    this.Add(key, new ParameterValue()
                    {
                        AddTime = DateTime.Now,
                        ParamValue = CContext.Controllers.Parameters.GetValue<T>(key, defaultvalue, null, null)
                    });

                    //Start Timer if not running
                    if (!cacheTimer.Enabled)
                        cacheTimer.Enabled = true;
                }

                // A key cached under one type and then read with another T throws
                // InvalidCastException.
                return (T)this[key].ParamValue;
            }
        }
        
        private void CacheTimerElapsed(Object source, System.Timers.ElapsedEventArgs e)
        {
            // When the cache is empty the timer stops, and Get restarts it on the next addition.
            if (this.Count > 0)
            {
                lock (this)
                {
                    DateTime now = DateTime.Now;

                    // Entries older than one minute are dropped. With a 60-second tick an entry
                    // lives between one and two minutes. ToList takes the keys first, because
                    // removing entries while enumerating the dictionary throws.
                    this.Where(entry => (now - entry.Value.AddTime).TotalMinutes > 1)
                         .Select(entry => entry.Key).ToList().ForEach(key => this.Remove(key));
                }
            }
            else
                cacheTimer.Enabled = false;
        }
    }
}
