/*
 * Keeps canned-response objects in a first-in, first-out queue that the data-contract serializer
 * can fill through Add, with a duplicate check on the way in. Add delegates to Enqueue, so both
 * insertion paths skip an item the queue already contains. Items come out oldest first through
 * Dequeue, or all at once through Clear.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
	[Serializable]
	public class SpooledCannedResponsesDataQueue : ICollection<CannedResponseSharedData>
	{
		private Queue<CannedResponseSharedData> _innerQueue;

        #region Constructors
		public SpooledCannedResponsesDataQueue()
		{
			_innerQueue = new Queue<CannedResponseSharedData>();
		}
        #endregion

		public bool Contains(CannedResponseSharedData response)
		{ 
			return _innerQueue.Contains(response);
		}

		#region ICollection Members

        public bool IsSynchronized
        {
            get { throw new NotSupportedException(); }
        }

		#endregion

		#region ICollection<CannedResponseSharedData> Members

		public int Count
		{
			get { return _innerQueue.Count; }
		}

		/// <summary>
		/// Contains scans the whole queue before each insert. Enqueuing X, Y, X leaves Count at 2,
		/// with X first.
		/// </summary>
		public void Enqueue(CannedResponseSharedData response)
		{
			if (!_innerQueue.Contains(response))
				_innerQueue.Enqueue(response);
		}

		/// <summary>
		/// Queue.Dequeue throws InvalidOperationException on an empty queue, so check Count before
		/// calling.
		/// </summary>
		public CannedResponseSharedData Dequeue()
		{
			return _innerQueue.Dequeue();
		}

		public void Add(CannedResponseSharedData item)
		{
			Enqueue(item);
		}

		public void Clear()
		{
			_innerQueue.Clear();
		}

		public void CopyTo(CannedResponseSharedData[] array, int arrayIndex)
		{
			_innerQueue.CopyTo(array, arrayIndex);
		}

		public bool IsReadOnly
		{
            get { throw new NotImplementedException(); }
		}

		public bool Remove(CannedResponseSharedData item)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region IEnumerable<CannedResponseSharedData> Members

		public IEnumerator<CannedResponseSharedData> GetEnumerator()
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
