/*
 * Wraps a Queue of visitor shared data as a data contract collection that holds each item at most
 * once. Enqueue and Add reject items that Contains already finds, and Dequeue, Count, CopyTo and
 * enumeration read the inner queue in order. Removing an arbitrary item is not supported.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Collections;

namespace FenvaLio.SightMax.Agent.Visitor
{
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Visitor")]
	[Serializable]
	public class SpooledVisitorAgentSharedDataQueue : ICollection<VisitorAgentSharedData>
	{
		private Queue<VisitorAgentSharedData> _innerQueue;

		/// <summary>
		/// Uses the default equality comparer of VisitorAgentSharedData, which also decides what
		/// Enqueue treats as a duplicate.
		/// </summary>
		public bool Contains(VisitorAgentSharedData sharedData)
		{
			return _innerQueue.Contains(sharedData);
		}

		public SpooledVisitorAgentSharedDataQueue()
		{
			_innerQueue = new Queue<VisitorAgentSharedData>();
		}
		/// <summary>
		/// Our implemenation of a queue does not permit duplicates
		/// </summary>
		/// <param name="sharedData"> shared data</param>
		public void Enqueue( VisitorAgentSharedData sharedData )
		{
			// This is a linear scan, so enqueuing costs time in proportion to the queue length; a
			// duplicate is silently ignored rather than reported.
			if ( !_innerQueue.Contains( sharedData ) )
			{
				_innerQueue.Enqueue( sharedData );
			}
		}
		/// <summary>
		/// Removes the item at the front of the queue
		/// </summary>
		/// <returns>item removed</returns>
		public VisitorAgentSharedData Dequeue()
		{
			// Throws InvalidOperationException on an empty queue.
			return _innerQueue.Dequeue();
		}
		#region ICollection<VisitorAgentSharedData> Members
		public void Add( VisitorAgentSharedData item )
		{
			// Routing through Enqueue makes deserialization and ICollection callers obey the same
			// no-duplicates rule.
			Enqueue( item );
		}

		public void Clear()
		{
			_innerQueue.Clear();
		}

		public void CopyTo( VisitorAgentSharedData[] array, int arrayIndex )
		{
			_innerQueue.CopyTo( array, arrayIndex );
		}

		public int Count
		{
			get { return _innerQueue.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove( VisitorAgentSharedData item )
		{
			// Only the front item can leave a queue, so this always throws NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<VisitorAgentSharedData> Members

		public IEnumerator<VisitorAgentSharedData> GetEnumerator()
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
