using System;
using System.Linq;
using System.Runtime.Caching;
using TWS_Context;
using RaldaNo;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class GetParameterCache<T>
    {
        #region Singleton

        private static GetParameterCache<T> _instance;
        public static GetParameterCache<T> Instance
        {
            get { return _instance ?? (_instance = new GetParameterCache<T>()); }
            set { _instance = value; }
        }
        #endregion Singleton

        public GetParameterCache()
        {

        }

        /// <summary>
        /// 720000 ms, that is 12 minutes.
        /// </summary>
        public static int TIMERINTERVALL = 720000;

        private static ObjectCache _cache = MemoryCache.Default;

        /// <summary>
        /// Each closed type T has its own singleton but all share MemoryCache.Default, and
        /// T is not in the key, so the same parameter, guid and application under two types
        /// share one entry.
        /// </summary>
        public T Get(string parameter, T defaultValue, string whichGuid, string application = "")
        {
            T retVal = default(T);
            string key = "getParameterCache" + parameter + "-" + whichGuid + "|" + application;
            if (_cache.Contains(key))
            {
                object obj = _cache.Get(key);
                // A cached value of another type makes this cast throw InvalidCastException.
                retVal = obj == null ? default(T) : (T)obj;
            }
            else
            {
                retVal = CContext.Controllers.Parameters.GetValue<T>(parameter, defaultValue, whichGuid, application);
                // The first resolved value, even the default, is kept for the full period.
                _cache.Add(key, retVal, DateTime.Now.AddMilliseconds(TIMERINTERVALL));
            }

            return retVal;
        }


    }
}
