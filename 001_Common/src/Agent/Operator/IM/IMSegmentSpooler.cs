/*
 * Queues instant-message segment data first in, first out, and drops any item equal to one already
 * waiting. It also exposes the queue as a collection, so the data contract serializer can write it
 * out and rebuild it. Enqueue and the collection Add share one duplicate check, so a deserialized
 * list is deduplicated as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Website;

namespace FenvaLio.SightMax.Agent.Operator.IM
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator.IM")]
    [Serializable]
    public class SpooledIMSegmentDataQueue : ICollection<IMSegmentSharedData>
    {
        public SpooledIMSegmentDataQueue()
        {
            _innerQueue = new Queue<IMSegmentSharedData>();
        }

        public void Enqueue(IMSegmentSharedData segment)
        {
            // Queue.Contains uses the element type's default equality and scans every queued item,
            // so each enqueue costs time in proportion to the queue length.
            if (!_innerQueue.Contains(segment))
            {
                _innerQueue.Enqueue(segment);
            }
        }
        public IMSegmentSharedData Dequeue()
        {
            // Throws InvalidOperationException when the queue is empty, so check Count before
            // calling.
            return _innerQueue.Dequeue();
        }

        #region ICollection<IMSegmentSharedData> Members

        public void Add(IMSegmentSharedData item)
        {
            // Deserialization adds items through Add, so Add routes into Enqueue and keeps the
            // no-duplicates rule.
            Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(IMSegmentSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        public void CopyTo(IMSegmentSharedData[] array, int arrayIndex)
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

        public bool Remove(IMSegmentSharedData item)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IEnumerable<IMSegmentSharedData> Members

        public IEnumerator<IMSegmentSharedData> GetEnumerator()
        {
            // The queue's enumerator is boxed to the generic interface. It yields items from head
            // to tail and fails if the queue changes while enumerating.
            return (IEnumerator<IMSegmentSharedData>)_innerQueue.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (IEnumerator)_innerQueue.GetEnumerator();
        }

        #endregion

        private Queue<IMSegmentSharedData> _innerQueue;
    }
}
