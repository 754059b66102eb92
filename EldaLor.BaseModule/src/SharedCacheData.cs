/*
 * Keeps a process-wide registry of cache items keyed by string. When the type is first used, it
 * fills the registry with one instance of each CacheItem subclass in the executing assembly whose
 * Key is non-empty. Other items can be added through RegisterCache, or created on the first
 * GetValue call for a key mapped in CachePairs. Lookups and removals pass the key through GetKey
 * first. RegisterCache, the unregister methods, RefreshAll and the Add step of lazy creation all
 * lock on lckobj.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace EldaLor.BaseModule
{
    /// <summary>
    /// 所有用到的共享数据，表型，列表，字段都从这儿来
    /// </summary>
    public class SharedCacheData
    {
        //需要特殊加载的，在cachepair中加入键对应的类型，其他的读取Item的子类。加载时，按需加载。
        public static Dictionary<string, Type> CachePairs = new Dictionary<string,Type>();

        private static CacheItemCollection items = new CacheItemCollection();
        private static object lckobj = new object();
        /// <summary>
        /// Each type is created through its parameterless constructor, and only items with a
        /// non-empty Key are kept.
        /// </summary>
        static SharedCacheData()
        {
            items.Clear();
            CachePairs.Clear();
            Type[] allTypes = Assembly.GetExecutingAssembly().GetTypes();
            for (int i = 0; i < allTypes.Length; i++)
            {
                Type t = allTypes[i];
                if (t.IsSubclassOf(typeof(CacheItem)))
                {
                    CacheItem item = Activator.CreateInstance(t) as CacheItem;
                    if (null != item)
                    {
                        if (item.Key.Length > 0)
                        {
                            items.Add(item);
                        }
                    }
                }
            }
            allTypes = null;
        }


        /// <summary>
        /// 该Item的共享缓存
        /// </summary>
        public static CacheItemCollection CacheItems
        {
            get
            {
                return items;
            }
        }
        /// <summary>
        /// 刷新所有的公共缓存
        /// </summary>
        public static void RefreshAll()
        {
            // Holding the lock stops registration or removal from changing the collection while it
            // is being enumerated.
            lock (lckobj)
            {
                foreach (KeyValuePair<string, CacheItem> pair in items)
                {
                    pair.Value.RefreshUpdateIncThd();
                }
            }
        }
        /// <summary>
        /// 重载该key
        /// </summary>
        /// <param name="key"></param>
        public static void Refresh(string key)
        {
            // The key is normalized first so that differently cased or padded keys reach the same
            // entry.
            string realkey = GetKey(key);
            CacheItem thisItem = items[realkey];
            // If the lookup yields null, the method returns without refreshing or adding anything.
            if (null == thisItem) return;
            thisItem.RefreshUpdateIncThd();
            items.Add(thisItem);
        }
        /// <summary>
        /// 加入注册缓存
        /// </summary>
        /// <param name="item"></param>
        public static void RegisterCache(CacheItem item)
        {
            lock (lckobj)
            {
                items.Add(item);
            }            
        }   

        public static void UnRegsiterCache(CacheItem item)
        {
            lock (lckobj)
            {
                string key = GetKey(item.Key);
                items.Remove(key);
            }
        }

        public static void UnRegsiterCache(string key)
        {
            lock (lckobj)
            {
                string realKey = GetKey(key);
                items.Remove(realKey);
            }
        }

        /// <summary>
        /// An entry that is found but has no cached object yet is loaded synchronously before it is
        /// returned. A missing key falls back to CachePairs, and the result is cast with as, so a
        /// value of another type comes back as null.
        /// </summary>
        public static T GetValue<T>(string key) where  T: class
        {
            string realKey = GetKey(key);
            CacheItem t = null;
            if (items.TryGetValue(realKey, out t))
            {
                object v = t.cachedObject;
                if (null == v)
                {
                    t.RefreshUpdateNoThd();
                    v = t.cachedObject;
                }
                return v as T;
            }
            else
            {
                if (CachePairs.ContainsKey(key))
                {
                    Type tp = CachePairs[key];
                    if (tp.IsSubclassOf(typeof(CacheItem)))
                    {
                        CacheItem item = Activator.CreateInstance(tp) as CacheItem;
                        if (null != item)
                        {
                            // The item is loaded before it is stored, so a later lookup finds it
                            // already filled.
                            if (item.Key.Length > 0)
                            {
                                item.RefreshUpdateNoThd();
                                lock (lckobj)
                                {
                                    items.Add(item);
                                }
                                return item.cachedObject as T;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public static object GetValue(string key)
        {
            return GetValue<object>(key);
        }
        private static bool _ingoreCase = true;


        public static bool IngoreCase
        {
            get { return _ingoreCase; }
            set { _ingoreCase = value; }
        }


        /// <summary>
        /// With IngoreCase on, " Users " becomes "users". A null key throws here because ToLower is
        /// called on it.
        /// </summary>
        public static string GetKey(string key)
        {
            if (IngoreCase)
            {
                return key.ToLower().Trim();
            }
            return key;
        }
    }
}
