/*
 * Dictionary of CacheItem objects. Every lookup, add and remove first passes the key through
 * SharedCacheData.GetKey, so keys that map to the same string share one entry.
 */
using System.Collections.Generic;

namespace EldaLor.BaseModule
{
    public class CacheItemCollection
    {
        private object lockObject = new object();
        #region 私有变量

        private Dictionary<string, CacheItem> items = new Dictionary<string, CacheItem>();

        #endregion

        public CacheItemCollection()
        {

        }

        public int Count
        {
            get { return items.Count; }
        }

        public CacheItem this[string inputKey]
        {
            get
            {
                // A missing key gives null rather than an exception.
                string key = GetKey(inputKey);
                if (ContainsKey(key))
                {
                    return items[key];
                }
                else return null;
            }
        }

        public void Add(CacheItem item)
        {
            string key = GetKey(item.Key);
            // The item's own Key is overwritten with the mapped form, so Remove(item) and ToString
            // use the stored key.
            item.Key = key;

            // Adding under an existing key replaces the older item instead of throwing.
            if (items.ContainsKey(key))
            {
                items[key] = item;
            }
            else
            {
                items.Add(key, item);
            }
        }

        public void Remove(CacheItem item)
        {
            Remove(item.Key);
        }

        public void Remove(string key)
        {
            key = GetKey(key);
            // Removing a missing key does nothing.
            if (items.ContainsKey(key))
            {
                items.Remove(key);
            }
        }

        public bool ContainsKey(string key)
        {
            key = GetKey(key);
            return items.ContainsKey(key);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool TryGetValue(string key, out CacheItem value)
        {
            key = GetKey(key);
            return items.TryGetValue(key, out value);
        }

        /// <summary>
        /// A public GetEnumerator lets foreach run over the collection directly, yielding pairs
        /// with their mapped keys.
        /// </summary>
        public Dictionary<string, CacheItem>.Enumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        private string GetKey(string key)
        {
            return SharedCacheData.GetKey(key);
        }
    }
}
