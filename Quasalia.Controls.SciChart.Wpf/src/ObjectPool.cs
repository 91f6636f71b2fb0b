/*
 * Reuses instances of T through a lock-guarded queue. Get hands out a queued item when one exists
 * and otherwise creates a new one. Put returns an item to the queue. The pool does not track which
 * items are out.
 */
using System;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    
    internal class ObjectPool<T> : IDisposable where T : new()
    {
        
        private readonly object syncRoot;
        
        
        private readonly Queue<T> pool;
        
        
        /// <summary>
        /// Counts the items this pool created, not the items currently handed out. Put never
        /// changes it.
        /// </summary>
        private int totalCreated;
        
        
        public ObjectPool()
        {
            this.syncRoot = new object();
            this.pool = new Queue<T>();
        }
        
        
        public ObjectPool(int initialSize, Func<T, T> initializer) :
                this()
        {
            for (int i = 0; (i < initialSize); i++)
            {
                // With initialSize 3, three initialized items are queued, and TotalCreated and
                // AvailableCount both start at 3.
                T item = initializer(new T());
                this.totalCreated = (this.totalCreated + 1);
                this.Put(item);
            }
        }
        
        
        public int TotalCreated
        {
            get
            {
                return this.totalCreated;
            }
        }
        
        
        public int AvailableCount
        {
            get
            {
                return this.pool.Count;
            }
        }
        
        
        public bool IsEmpty
        {
            get
            {
                return (this.pool.Count == 0);
            }
        }
        
        
        public T Get()
        {
            return this.Get(item => item);
        }
        
        
        /// <summary>
        /// The initializer runs only on newly created objects. A queued item is returned as it is.
        /// </summary>
        public T Get(Func<T, T> initializer)
        {
            return this.Get(() => initializer(new T()));
        }
        
        
        /// <summary>
        /// The factory is called while the lock is held.
        /// </summary>
        public T Get(Func<T> factory)
        {
            lock (this.syncRoot)
            {
                if ((this.pool.Count > 0))
                {
                    return this.pool.Dequeue();
                }
                this.totalCreated = (this.totalCreated + 1);
                return factory();
            }
        }
        
        
        public void Put(T item)
        {
            lock (this.syncRoot)
            {
                this.pool.Enqueue(item);
            }
        }
        
        
        /// <summary>
        /// Resets the counter and empties the queue without disposing the items. The pool can still
        /// be used afterwards.
        /// </summary>
        public void Dispose()
        {
            lock (this.syncRoot)
            {
                this.totalCreated = 0;
                while ((this.pool.Count > 0))
                {
                    this.pool.Dequeue();
                }
            }
        }
    }
}
