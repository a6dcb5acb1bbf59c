/*
 * Holds rule data objects in first-in, first-out order as a data-contract collection and refuses
 * to enqueue an item the queue already contains. Add goes through Enqueue, so items added through
 * the ICollection interface, as the serializer does, get the same duplicate check. Items come out
 * oldest first through Dequeue, or all at once through Clear.
 */
using System;
using System.Collections.Generic;
using FenvaLio.SightMax.Website;
using System.Collections;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class SpooledRuleSharedDataQueue : ICollection<RuleSharedData>
    {
        private Queue<RuleSharedData> _innerQueue;

        #region Generic Constructors
        public SpooledRuleSharedDataQueue()
        {
            _innerQueue = new Queue<RuleSharedData>();
        }
        #endregion

        #region ICollection<RuleSharedData> Members

        /// <summary>
        /// Contains scans the whole queue, so each Enqueue costs time proportional to Count. An
        /// item equal to one still waiting is dropped without error.
        /// </summary>
        public void Enqueue(RuleSharedData item)
        {
            if (!_innerQueue.Contains(item))
            {
                _innerQueue.Enqueue(item);
            }
        }

        /// <summary>
        /// Queue.Dequeue throws InvalidOperationException when the queue is empty, so check Count
        /// first.
        /// </summary>
        public RuleSharedData Dequeue()
        {
            return _innerQueue.Dequeue();
        }

        /// <summary>
        /// Takes the same duplicate-filtered path as Enqueue.
        /// </summary>
        public void Add(RuleSharedData item)
        {
            Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(RuleSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        public void CopyTo(RuleSharedData[] array, int arrayIndex)
        {
            _innerQueue.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerQueue.Count; }
        }

        public bool IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        public bool Remove(RuleSharedData item)
        {
            throw new NotImplementedException();
        }

        public IEnumerator<RuleSharedData> GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        #endregion
    }
}
