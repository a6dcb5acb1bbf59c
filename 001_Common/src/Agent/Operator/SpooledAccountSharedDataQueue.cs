/*
 * Queues account shared data first in, first out, and silently ignores an item equal to one
 * already in the queue. The type also presents itself as a collection data contract, so the
 * serializer can save and restore the waiting items. Both Enqueue and Add apply the same duplicate
 * check, and Dequeue always removes the oldest item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Website;

namespace FenvaLio.SightMax.Agent.Operator
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class SpooledAccountSharedDataQueue : ICollection<AccountSharedData>
    {
        public SpooledAccountSharedDataQueue()
        {
            _innerQueue = new Queue<AccountSharedData>();
        }

        public void Enqueue(AccountSharedData sharedData)
        {
            // The duplicate test is a linear scan that uses the default equality of
            // AccountSharedData. Equal items enqueued later are discarded and do not move the
            // existing one.
            if (!_innerQueue.Contains(sharedData))
            {
                _innerQueue.Enqueue(sharedData);
            }
        }
        public AccountSharedData Dequeue()
        {
            // An empty queue makes this throw InvalidOperationException.
            return _innerQueue.Dequeue();
        }

        #region ICollection<AccountSharedData> Members

        public void Add(AccountSharedData item)
        {
            // The serializer rebuilds the collection by calling Add for each element, so Add goes
            // through Enqueue to reject duplicates there too.
            Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(AccountSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        public void CopyTo(AccountSharedData[] array, int arrayIndex)
        {
            _innerQueue.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerQueue.Count; }
        }

        public bool IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        public bool Remove(AccountSharedData item)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IEnumerable<AccountSharedData> Members

        public IEnumerator<AccountSharedData> GetEnumerator()
        {
            return (IEnumerator<AccountSharedData>)_innerQueue.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (IEnumerator)_innerQueue.GetEnumerator();
        }

        #endregion

        private Queue<AccountSharedData> _innerQueue;
    }
}
