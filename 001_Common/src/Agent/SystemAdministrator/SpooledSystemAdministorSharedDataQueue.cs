/*
 * First-in, first-out queue of system administrator shared data that holds at most one copy of
 * each item, judged by the item's equality. Enqueue and the collection Add both drop duplicates,
 * so serialization and collection initializers cannot double an item. Remove rebuilds the queue to
 * take out one item while keeping the rest in order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.SystemAdministrator
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.SystemAdministrator")]
    [Serializable]
    public class SpooledSystemAdministorSharedDataQueue : ICollection<SystemAdministratorSharedData>
    {
        private Queue<SystemAdministratorSharedData> _innerQueue;

        public SpooledSystemAdministorSharedDataQueue() 
        {
            _innerQueue = new Queue<SystemAdministratorSharedData>();
        }

        /// <summary>
        /// Contains compares with the item's default equality, so an item equal to one already
        /// queued is ignored silently and Count stays the same.
        /// </summary>
        public void Enqueue(SystemAdministratorSharedData sharedData)
        {
            if (!_innerQueue.Contains(sharedData))
            {
                _innerQueue.Enqueue(sharedData);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the queue is empty; check Count first.
        /// </summary>
        public SystemAdministratorSharedData Dequeue()
        {
            return _innerQueue.Dequeue();
        }

        #region ICollection<SharedData> Members

        /// <summary>
        /// Routes through Enqueue, so adding a duplicate does nothing and reports nothing.
        /// </summary>
        public void Add(SystemAdministratorSharedData item)
        {
            Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(SystemAdministratorSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        public void CopyTo(SystemAdministratorSharedData[] array, int arrayIndex)
        {
            _innerQueue.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerQueue.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Queue has no removal by value, so the items are copied into a fresh queue minus the
        /// first match; for A, B, C, removing B leaves A, C.
        /// </summary>
        public bool Remove(SystemAdministratorSharedData item)
        {
            if (!_innerQueue.Contains(item))
            {
                return false;
            }

            Queue<SystemAdministratorSharedData> remaining = new Queue<SystemAdministratorSharedData>();
            bool removed = false;
            foreach (SystemAdministratorSharedData queued in _innerQueue)
            {
                if (!removed && EqualityComparer<SystemAdministratorSharedData>.Default.Equals(queued, item))
                {
                    removed = true;
                    continue;
                }
                remaining.Enqueue(queued);
            }
            _innerQueue = remaining;
            return removed;
        }

        #endregion

        #region IEnumerable<SharedData> Members

        public IEnumerator<SystemAdministratorSharedData> GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        #endregion
    }
}
