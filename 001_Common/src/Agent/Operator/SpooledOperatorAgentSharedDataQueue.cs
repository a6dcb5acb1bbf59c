/*
 * Keeps a first-in, first-out queue of OperatorAgentSharedData items that refuses items equal to
 * one already queued. It implements ICollection so that data contract serialization can rebuild it
 * through Add. Add passes through Enqueue, so rebuilt queues keep the duplicate filter. Remove
 * rebuilds the queue without the matched item and keeps the order of the rest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [System.Serializable]
    public class SpooledOperatorAgentSharedDataQueue : ICollection<OperatorAgentSharedData>
    {
        /// <summary>
        /// Remove swaps this field for a newly built queue rather than changing the existing one in
        /// place.
        /// </summary>
        private Queue<OperatorAgentSharedData> _innerQueue;

        public SpooledOperatorAgentSharedDataQueue()
        {
            _innerQueue = new Queue<OperatorAgentSharedData>();
        }

        public void Enqueue(OperatorAgentSharedData sharedData)
        {
            // The check uses the type's default equality and scans the whole queue, so each
            // enqueue takes linear time. An item equal to one already queued is dropped without
            // any signal.
            if (!_innerQueue.Contains(sharedData))
            {
                _innerQueue.Enqueue(sharedData);
            }
        }

        public OperatorAgentSharedData Dequeue()
        {
            // Queue<T>.Dequeue throws InvalidOperationException when the queue is empty, so
            // callers should check Count first.
            return _innerQueue.Dequeue();
        }

        #region ICollection<OperatorAgentSharedData> Members

        /// <summary>
        /// Routing through Enqueue means Add can silently skip an item, so Count may not grow after
        /// Add.
        /// </summary>
        public void Add(OperatorAgentSharedData item)
        {
            Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(OperatorAgentSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        public int Count
        {
            get { return _innerQueue.Count; }
        }

        public void CopyTo(OperatorAgentSharedData[] array,
                           int arrayIndex)
        {
            _innerQueue.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(OperatorAgentSharedData item)
        {
            bool removed = false;
            Queue<OperatorAgentSharedData> remaining = new Queue<OperatorAgentSharedData>();
            foreach (OperatorAgentSharedData current in _innerQueue)
            {
                // Only the first equal item is dropped. For example, removing B from [A, B, C]
                // leaves [A, C] and returns true. If no item matches, the rebuilt queue has the
                // same order and false is returned.
                if (!removed && EqualityComparer<OperatorAgentSharedData>.Default.Equals(current, item))
                {
                    removed = true;
                    continue;
                }
                remaining.Enqueue(current);
            }
            _innerQueue = remaining;
            return removed;
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        #endregion

        #region IEnumerable<OperatorAgentSharedData> Members

        public IEnumerator<OperatorAgentSharedData> GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        #endregion
    }
}
