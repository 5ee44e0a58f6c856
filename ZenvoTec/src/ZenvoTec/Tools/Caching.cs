using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using TWS_Logger;

namespace ZenvoTec.Tools
{
    /// <summary>
    /// Cache in memory with Microsoft.Extensions.Caching.Memory
    /// </summary>
    public static class Caching
    {
        /// <summary>
        /// Created lazily by whichever method runs first and shared by all of them. It is separate
        /// from the MemoryCache.Default used by CachingInSec.
        /// </summary>
        private static IMemoryCache _cache;

        /// <summary>
        /// Gets the cached item's cache key from cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheItemName">Key of the object.</param>
        /// <param name="cacheTimeInMinutes">The length of time cache item can be stored in cache.</param>
        /// <param name="item">T object to be stored in cache</param>
        /// <returns>T object</returns>
        public static T GetObjectFromCache<T>(string cacheItemName, int cacheTimeInMinutes, T item)
        {
            try
            {
                if (_cache == null)
                {
                    _cache = new MemoryCache(new MemoryCacheOptions());
                }

                // A null name is looked up as the empty key. A stored null counts as a miss, so a
                // null item is stored again on every call. A value of another type under the same
                // key fails the cast, and the catch returns default(T).
                var obj = (T)_cache.Get(cacheItemName ?? "");
                if (obj == null)
                {
                    obj = item;
                    // Expiry is absolute: cacheTimeInMinutes = 5 keeps the entry five minutes from
                    // this call, whether or not it is read.
                    _cache.Set(cacheItemName, obj, new DateTimeOffset(DateTime.Now.AddMinutes(cacheTimeInMinutes)));
                }
                return obj;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return default(T);
            }
        }

        public static void RemoveObjectFromCache<T>(string cacheItemName)
        {
            // Creating the cache here lets a removal run before any Get.
            if (_cache == null)
            {
                _cache = new MemoryCache(new MemoryCacheOptions());
            }
            _cache.Remove(cacheItemName);

        }
        /// <summary>
        /// Gets the cached item's cache key from cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheItemName">Key of the object.</param>
        /// <param name="cacheTimeInMinutes">The length of time cache item can be stored in cache.</param>
        /// <param name="objectSettingFunction">A delegate that returns a T object - Return -> object from the function</param>
        /// <returns>T object</returns>
        public static T GetObjectFromCache<T>(string cacheItemName, int cacheTimeInMinutes, Func<T> objectSettingFunction)
        {
            try
            {
                if (_cache == null)
                {
                    _cache = new MemoryCache(new MemoryCacheOptions());
                }

                var obj = (T)_cache.Get(cacheItemName ?? "");
                if (obj == null)
                {
                    // The factory runs only on a miss. If the result has a Guid property holding a
                    // non-null string, that value replaces the key. The entry is then stored under
                    // the Guid, and a later lookup by the original name misses unless the two are
                    // equal.
                    obj = objectSettingFunction.Invoke();
                    var propertyGuid = obj.GetType().GetProperty("Guid");
                    if (propertyGuid != null)
                    {
                        var guidValue = propertyGuid.GetValue(obj) as string;
                        if (guidValue != null)
                        {
                            cacheItemName = guidValue;
                        }
                    }
                    // A blank key leaves the result uncached, though it is still returned.
                    if (!string.IsNullOrWhiteSpace(cacheItemName))
                    {
                        _cache.Set(cacheItemName, obj, new DateTimeOffset(DateTime.Now.AddMinutes(cacheTimeInMinutes)));
                    }
                }
                return obj;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return default(T);
            }
        }

        /// <summary>
        /// Gets the cached item's cache key from cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheItemName">Key of the object.</param>
        /// <param name="cacheTimeInMinutes">The length of time cache item can be stored in cache.</param>
        /// <param name="objectSettingFunction">A delegate that returns a T object - Return -> object from the function</param>
        /// <returns>T object</returns>
        public static T GetObjectFromCache<T>(string cacheItemName, int cacheTimeInMinutes, Func<Task<T>> objectSettingFunction)
        {
            // This overload has no try/catch: exceptions from the factory or the cast reach the
            // caller.
            if (_cache == null)
            {
                _cache = new MemoryCache(new MemoryCacheOptions());
            }

            var obj = (T)_cache.Get(cacheItemName ?? "");
            if (obj == null)
            {
                obj = AsyncHelpers.RunSync(objectSettingFunction);
                _cache.Set(cacheItemName, obj, new DateTimeOffset(DateTime.Now.AddMinutes(cacheTimeInMinutes)));
            }
            return obj;
        }


        /// <summary>
        /// Gets the cached item's cache key from cache.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheItemName">Key of the object.</param>
        /// <param name="cacheTimeInMinutes">The length of time cache item can be stored in cache.</param>
        /// <param name="objectSettingFunction">A delegate that returns a T object - Returns -> T objet from the function.</param>
        /// <returns>T object</returns>
        public static async Task<T> GetObjectFromCacheAsync<T>(string cacheItemName, int cacheTimeInMinutes, Func<Task<T>> objectSettingFunction)
        {
            if (_cache == null)
            {
                _cache = new MemoryCache(new MemoryCacheOptions());
            }

            var obj = (T)_cache.Get(cacheItemName ?? "");
            if (obj == null)
            {
                obj = await objectSettingFunction.Invoke();
                _cache.Set(cacheItemName, obj, new DateTimeOffset(DateTime.Now.AddMinutes(cacheTimeInMinutes)));
            }
            return obj;
        }


    }
}
