/*
 * Caches contact lookups by phone number per device number and domain guid in MemoryCache.Default
 * for TIMERINTERVALL ms. It returns the first matching contact, or null when there is none.
 */
using System;
using System.Linq;
using System.Runtime.Caching;
using DorsaLix;
using TWS_Context;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class GetByPhoneNumberCache
    {
        #region Singleton

        private static GetByPhoneNumberCache _instance;
        public static GetByPhoneNumberCache Instance
        {
            get { return _instance ?? (_instance = new GetByPhoneNumberCache()); }
            set { _instance = value; }
        }
        #endregion Singleton

        public GetByPhoneNumberCache()
        {

        }

        public static int TIMERINTERVALL = 10000;

        private static ObjectCache _cache = MemoryCache.Default;

        public CContact Get(string deviceNumber, string domainGuid)
        {

            CContact retVal = null;
            // The device number follows the prefix directly, and a dash separates it from the
            // domain guid.
            string key = "GetByNumberCache" + deviceNumber + "-" + domainGuid;
            if (_cache.Contains(key))
            {
                object obj = _cache.Get(key);
                // A cached null or empty array gives null; otherwise the first cached contact is
                // returned.
                retVal = obj == null || ((CContact[])obj).Length == 0 ? null : ((CContact[])obj)[0];
            }
            else
            {
                CContact[] contacts = CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, domainGuid, true);
                // The whole array is cached, including an empty one, so a number with no contact
                // is not looked up again until the entry expires.
                _cache.Add(key, contacts, DateTime.Now.AddMilliseconds(TIMERINTERVALL));
                if (contacts != null && contacts.Length > 0)
                {
                    retVal = contacts[0];
                }
            }

            return retVal;
        }


    }
}
