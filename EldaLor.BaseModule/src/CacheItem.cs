/*
 * A cache entry keeps one object under a string key and reloads it through the overridable Refresh
 * method. The reload runs on the calling thread or on a newly started thread. RefreshInvoke holds
 * a per-item lock while Refresh runs, so refreshes of one item never overlap. It replaces the
 * cached object only when Refresh returns non-null, and any exception is swallowed with the old
 * value kept. Subclasses may call Add2Pairs to record a type in SharedCacheData.CachePairs under
 * their key. DataSetCacheItem and DataTableCacheItem give typed views of the same stored object.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;


using EldaLor.CommonFunction;

namespace EldaLor.BaseModule
{
    public class CacheItem
    {
        private object _cachedobj;
        private string _key = "";
        private CacheItemPriority _priority = CacheItemPriority.Normal;
        /// <summary>
        /// Held for the whole of each refresh, so Refresh calls on one item run one at a time.
        /// </summary>
        private object lockobj = new object();   //锁定对象
        /// <summary>
        /// Held only while a refresh thread is created and started, not while it runs.
        /// </summary>
        private object lockthd = new object();   //锁定对象，多线程创建线程时同步用

        public CacheItem()
        {

        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        /// <summary>
        /// 添加类型到字典表中
        /// </summary>
        protected void Add2Pairs(Type tp)
        {
            // Without a key nothing is recorded.
            if (Key.Length == 0) return;
            // A key already present has its type replaced, so the last call for a key wins.
            if (SharedCacheData.CachePairs.ContainsKey(Key))
            {
                SharedCacheData.CachePairs[Key] = tp;
            }
            else
            {
                SharedCacheData.CachePairs.Add(Key, tp);
            }
        }

        public CacheItemPriority Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public object cachedObject
        {
            get { return _cachedobj; }
            set { _cachedobj = value; }
        }
        /// <summary>
        /// 获取指定类型的数据
        /// </summary>
        /// <typeparam name="Ttype">指定类型</typeparam>
        /// <returns>返回找到的类型</returns>
        public Ttype GetValue<Ttype>()
            where Ttype:class
        {
            // Gives null when nothing is cached or the object is not a Ttype.
            if (cachedObject is Ttype)
            {
                return (cachedObject as Ttype);
            }
            else return default(Ttype);
        }

        /// <summary>
        /// 获取数据的值
        /// </summary>
        /// <returns>返回值</returns>
        public object GetValue()
        {
            return cachedObject;
        }
        /// <summary>
        /// 刷新其数据
        /// </summary>
        protected virtual object Refresh()
        {
            // The base class loads nothing; returning null makes RefreshInvoke keep the current
            // object.
            return null;
        }
        #region 增加刷新线程，不影响系统使用
        /// <summary>
        /// 增加刷新线程，不影响系统使用
        /// </summary>
        public void RefreshUpdateIncThd()
        {
            Monitor.Enter(this.lockthd);  //开始锁定创建线程
            try
            {
                // Each call starts a new thread and returns without waiting. The thread is a
                // foreground thread by default, so it can keep the process alive until Refresh
                // returns.
                Thread thd = new Thread(new ThreadStart(RefreshInvoke));
                thd.Start();
            }
            finally
            {
                Monitor.Exit(this.lockthd);  //解除锁定
            }
        }
        /// <summary>
        /// 不使用线程，在当前线程中运行
        /// </summary>
        public void RefreshUpdateNoThd()
        {
            // Blocks the caller until any refresh already running on this item ends and this one
            // completes.
            RefreshInvoke();
        }

        /// <summary>
        /// 刷新数据,在线程中运行
        /// </summary>
        /// <remarks>此处只有一个线程实用，故仅加以线程限制。</remarks>
        private void RefreshInvoke()
        {
            Monitor.Enter(this.lockobj);  //开始锁定
            try
            {
                // A second refresh of the same item waits at the lock above until this call
                // finishes.
                object obj = this.Refresh();
                //当数据变化时,给数据赋新值
                if (null != obj)
                {
                    cachedObject = obj;
                }


            }
            catch
            {
            }
            finally
            {
                // Released in finally, so an exception from Refresh cannot leave the item locked.
                // The empty catch drops the exception, and the old object stays cached.
                Monitor.Exit(this.lockobj);  //解除锁定
            }
        }

        #endregion

        /// <summary>
        /// Returns the key, so an item prints as its key.
        /// </summary>
        public override string ToString()
        {
            return Key;
        }
    }
    /// <summary>
    /// 线程共享参数类。
    /// </summary>
    public class CacheThreadState
    {
        public CacheThreadState()
        {
        }
    }

    public class DataSetCacheItem : CacheItem
    {
        /// <summary>
        /// new hides the base property. It reads and writes the base value, so GetValue and
        /// RefreshInvoke see the same object.
        /// </summary>
        public new DataSet cachedObject
        {
            // Gives null when the stored object is not a DataSet.
            get { return base.cachedObject as DataSet; }
            set { base.cachedObject = value; }
        }

    }

    public class DataTableCacheItem : CacheItem
    {
        /// <summary>
        /// Same typed view as in DataSetCacheItem, for a DataTable; it gives null when the stored
        /// object is another type.
        /// </summary>
        public new DataTable cachedObject
        {
            get { return base.cachedObject as DataTable; }
            set { base.cachedObject = value; }
        }
    }


}
