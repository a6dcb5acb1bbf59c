/*
 * Holds website shared data waiting to be handled, oldest first, and keeps at most one copy of any
 * equal item. Its collection members let it serialize as a data contract collection. Items arrive
 * through Enqueue, or through Add during deserialization, and both pass the same equality check.
 * They leave only through Dequeue or Clear.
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
    public class SpooledWebsiteSharedDataQueue : ICollection<WebsiteSharedData>
    {
        public SpooledWebsiteSharedDataQueue()
        {
            _innerQueue = new Queue<WebsiteSharedData>();
        }

        public void Enqueue(WebsiteSharedData sharedData)
        {
            // An item equal to one already queued, by the type's default equality, is dropped. The
            // check walks the whole queue each time.
            if (!_innerQueue.Contains(sharedData))
            {
                _innerQueue.Enqueue(sharedData);
            }
        }
        public WebsiteSharedData Dequeue()
        {
            // Returns the head item and throws InvalidOperationException if nothing is queued.
            return _innerQueue.Dequeue();
        }

        #region ICollection<WebsiteSharedData> Members

        public void Add(WebsiteSharedData item)
        {
            // Forwards to Enqueue, so items read back by the serializer are deduplicated the same
            // way as live ones.
            Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(WebsiteSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        public void CopyTo(WebsiteSharedData[] array, int arrayIndex)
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

        public bool Remove(WebsiteSharedData item)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IEnumerable<WebsiteSharedData> Members

        public IEnumerator<WebsiteSharedData> GetEnumerator()
        {
            // Enumeration runs head to tail and becomes invalid if the queue is modified during
            // it.
            return (IEnumerator<WebsiteSharedData>) _innerQueue.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (IEnumerator)_innerQueue.GetEnumerator();
        }

        #endregion

        private Queue<WebsiteSharedData> _innerQueue;
    }
}
