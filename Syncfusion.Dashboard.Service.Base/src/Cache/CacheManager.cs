namespace Syncfusion.Dashboard.Service.Base.Cache
{
    using System;
    using System.Runtime.Caching;

    /// <summary>
    /// This class help to Caching functionalities
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CacheManager"/> class.
        /// </summary>
        public CacheManager()
        {
            // All instances share the process-wide default cache, so keys are global across
            // instances.
            this.Cache = MemoryCache.Default;
        }

        /// <summary>
        /// Adds or replaces an item in the cache with a sliding expiration.
        /// </summary>
        /// <param name="key">Cache key </param>
        /// <param name="cacheModel">Cache item value</param>
        public void AddToCache(string key, object cacheModel)
        {
            CacheItem item = new CacheItem(key, cacheModel);
            CacheItemPolicy policy = new CacheItemPolicy();
            // Each add resets a ten-minute sliding window; an entry unread for ten minutes is
            // evicted.
            policy.SlidingExpiration = TimeSpan.FromMinutes(10);
            // Set is used for existing keys because Add leaves an existing entry untouched.
            if (this.Cache.Contains(key))
            {
                this.Cache.Set(item, policy);
            }
            else
            {
                this.Cache.Add(item, policy);
            }
        }

        /// <summary>
        /// RemoveFromCache
        /// </summary>
        /// <param name="key">Cache Key</param>
        public void RemoveFromCache(string key)
        {
            // Null or empty keys are ignored, as MemoryCache rejects a null key.
            if (!string.IsNullOrEmpty(key))
            {
                this.Cache.Remove(key);
            }
        }

        /// <summary>
        /// IsInCache method used to check the cache is exist.
        /// </summary>
        /// <param name="key">Cache Key</param>
        /// <returns>boolean value</returns>
        public bool IsInCache(string key)
        {
                return this.Cache.Contains(key);
        }

        /// <summary>
        /// GetFromCache method used to get cached item.
        /// </summary>
        /// <param name="key">Cache Key</param>
        /// <returns>Cached Item</returns>
        public object GetFromCache(string key)
        {
            // An entry can expire between this check and the read below, so null can still be
            // returned.
            if (!this.IsInCache(key))
            {
                return null;
            }

            return this.Cache[key];
        }

        /// <summary>
        /// ObjectCache object
        /// </summary>
        internal ObjectCache Cache;
    }
}
