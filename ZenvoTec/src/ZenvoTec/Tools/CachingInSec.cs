using System;
using System.Runtime.Caching;
namespace ZenvoTec.Tools
{
	/// <summary>
	/// Caching dans la mémorire ObjectCache sans le microsoft package
	/// </summary>
	public static class CachingInSec
	{
		/// <summary>
        /// Gets the cached item's cache key from cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheItemName">Key of the object.</param>
        /// <param name="cacheTimeInSecondes">The length of time cache item can be stored in cache in seconds.</param>
        /// <param name="objectSettingFunction">A delegate that returns a T object - Return -> object from the function</param>
        /// <returns>T object</returns>
		public static T GetObjectFromCache<T>(string cacheItemName, int cacheTimeInSecondes, Func<string, T> objectSettingFunction)
        {
            // Uses the process-wide MemoryCache.Default from System.Runtime.Caching, independent
            // of the cache in Caching.
            ObjectCache cache = MemoryCache.Default;

            // Create cache item
            var cachedValue = (T)cache[cacheItemName ?? ""];

            // If item not in cache, create it and save it
            if (cachedValue == null)
            {
                // Expiry is measured from before the factory runs: with 30 seconds and a factory
                // taking 2, the entry lives about 28 seconds after it is stored. The factory
                // receives the key. ObjectCache.Set rejects a null value or key with
                // ArgumentNullException.
                var policy = new CacheItemPolicy {AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(cacheTimeInSecondes)};
                cachedValue = objectSettingFunction.Invoke(cacheItemName);
                cache.Set(cacheItemName, cachedValue, policy);
            }

            return cachedValue;
        }

        /// <summary>
        /// Determines whether the specified cache item name is in cache.
        /// </summary>
        /// <param name="cacheItemName">Name of the cache item.</param>
        /// <returns>tell if it is cached</returns>
        public static object IsObjectFromCache(string cacheItemName)
        {
            // Returns the cached object itself, or null when absent, rather than a bool.
            return MemoryCache.Default[cacheItemName ?? ""];
        }

        /// <summary>
        /// Adds the object in cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheItemName">Name of the cache item.</param>
        /// <param name="cacheTimeInSecondes">The cache time in seconds.</param>
        /// <param name="obj">The object.</param>
        /// <returns>T value obj</returns>
        public static T AddObjectInCache<T>(string cacheItemName, int cacheTimeInSecondes, T obj)
        {
            ObjectCache cache = MemoryCache.Default;

            // Create cache item
            var cachedValue = (T)cache[cacheItemName ?? ""];

            // If item not in cache, create it and save it
            if (cachedValue == null)
            {
                // An existing entry wins: obj is ignored and the cached value is returned with its
                // original expiry.
                var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(cacheTimeInSecondes) };
                cachedValue = obj;
                cache.Set(cacheItemName, cachedValue, policy);
            }

            return cachedValue;
        }

        public static void RemoveObjectInCache(string cacheItemName)
        {
            ObjectCache cache = MemoryCache.Default;

            var cachedValue = cache[cacheItemName ?? ""];

            // If item is in cache, remove it
            if (cachedValue != null)
            {
                cache.Remove(cacheItemName);
            }
        }


	}
}
