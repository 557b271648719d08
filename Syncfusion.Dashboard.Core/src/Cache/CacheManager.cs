/*
 * Wraps the process-wide MemoryCache.Default, so every CacheManager instance shares one store.
 * Entries written through AddToCache expire after ten minutes without access. GetFromCache returns
 * null for absent keys.
 */
using System;
using System.Runtime.Caching;

namespace Syncfusion.Dashboard.Core.Cache
{
    public class CacheManager
    {
        internal ObjectCache Cache;
        public CacheManager()
        {
            this.Cache = MemoryCache.Default;
        }

        public void AddToCache(string key, object cacheModel)
        {
            CacheItem item = new CacheItem(key, cacheModel);
            // Sliding expiration restarts on each access, so an entry read every few minutes never
            // expires.
            CacheItemPolicy cacheItemPolicy = new CacheItemPolicy()
            {
                SlidingExpiration = TimeSpan.FromMinutes(10)
            };
            // Set replaces an existing entry's value and policy, whereas Add would leave an
            // existing entry untouched.
            if (Cache.Contains(key))
                //Update the cache key 
                Cache.Set(item, cacheItemPolicy);
            else
                //Add the new cache key 
                Cache.Add(item, cacheItemPolicy);
        }

        public void RemoveFromCache(string key)
        {
            if (Cache.Contains(key))
            {
                Cache.Remove(key);
            }
        }

        public bool IsInCache(string key)
        {
            return Cache.Contains(key);
        }

        public object GetFromCache(string key)
        {
            if (!IsInCache(key))
            {
                return null;
            }

            return Cache[key];
        }
    }
}
