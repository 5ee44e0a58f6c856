/*
 * Provides helpers over the process-wide MemoryCache.Default to read, create, add and remove
 * entries by name, each stored with an absolute expiry counted in seconds from insertion.
 * GetObjectFromCache fills a miss from a supplied function, while AddObjectInCache stores the
 * given value only when nothing is cached. Both return whatever is cached afterwards. On lookup, a
 * null name is read as the empty string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace Telvirex.TWS.Server.SIP.sipsorcery
{
    public static class Caching
    {
        public static T GetObjectFromCache<T>(string cacheItemName, int cacheTimeInSecondes, Func<string, T> objectSettingFunction)
        {
            ObjectCache cache = MemoryCache.Default;
            T objectCached = (T)cache[cacheItemName ?? string.Empty];

            if (objectCached == null)
            {
                CacheItemPolicy cacheItemPolicy = new CacheItemPolicy();
                // The expiry is absolute, so an entry cached for 30 seconds leaves 30 seconds
                // after insertion even if it is read often.
                cacheItemPolicy.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(cacheTimeInSecondes);
                
                if (objectSettingFunction != null)
                {
                    // With no function, objectCached stays default(T), and a null result is
                    // not stored.
                    objectCached = objectSettingFunction(cacheItemName);
                }

                if (objectCached != null)
                    cache.Set(cacheItemName, objectCached, cacheItemPolicy);
            }
            
            return objectCached;
        }
        public static object IsObjectFromCache(string cacheItemName)        
        {
            ObjectCache cache = MemoryCache.Default;
            // Returns the raw entry without a cast, or null when nothing is stored under the name.
            object objectCached = cache[cacheItemName ?? string.Empty];

            return objectCached;
        }
        public static T AddObjectInCache<T>(string cacheItemName, int cacheTimeInSecondes, T obj)
        {
            ObjectCache cache = MemoryCache.Default;
            T objectCached = (T)cache[cacheItemName ?? string.Empty];

            // An existing entry wins, so obj is dropped, the cached value is returned, and the
            // expiry is not renewed.
            if (objectCached == null)
            {
                CacheItemPolicy cacheItemPolicy = new CacheItemPolicy();
                cacheItemPolicy.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(cacheTimeInSecondes);

                objectCached = obj;

                cache.Set(cacheItemName, objectCached, cacheItemPolicy);
            }

            return objectCached;
        }
        public static void RemoveObjectInCache(string cacheItemName)
        {
            ObjectCache cache = MemoryCache.Default;
            if(cache[cacheItemName ?? string.Empty] != null)
            {
                cache.Remove(cacheItemName);
            }
        }
    }
    
}
