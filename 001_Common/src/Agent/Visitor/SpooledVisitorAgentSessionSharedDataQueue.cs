/*
 * Wraps a Queue of visitor session data as a data contract collection whose enqueue drops
 * duplicates. Add routes to Enqueue, so items added during collection deserialization pass the
 * same duplicate check. Dequeue, Count, Contains, CopyTo and enumeration pass straight to the
 * inner queue, and Remove refuses to work.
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
	public class SpooledVisitorAgentSessionSharedDataQueue : ICollection<VisitorAgentSessionSharedData>
	{
		Queue<VisitorAgentSessionSharedData> _innerQueue;

		public SpooledVisitorAgentSessionSharedDataQueue()
		{
			_innerQueue = new Queue<VisitorAgentSessionSharedData>();
		}
		/// <summary>
		/// Our implemenation of a queue does not permit duplicates
		/// </summary>
		/// <param name="sharedData"> shared data</param>
		public void Enqueue( VisitorAgentSessionSharedData sharedData )
		{
			if ( !_innerQueue.Contains( sharedData ) )
			{
				_innerQueue.Enqueue( sharedData );
			}
		}
		/// <summary>
		/// Removes the item at the front of the queue
		/// </summary>
		/// <returns>item removed</returns>
		public VisitorAgentSessionSharedData Dequeue()
		{
			// Queue.Dequeue throws InvalidOperationException when the queue is empty, so check
			// Count first.
			return _innerQueue.Dequeue();
		}
		#region ICollection<VisitorAgentSessionSharedData> Members
		/// <summary>
		/// Going through Enqueue means ICollection callers get the same duplicate rule as direct
		/// callers.
		/// </summary>
		public void Add( VisitorAgentSessionSharedData item )
		{
			Enqueue( item );
		}

		public void Clear()
		{
			_innerQueue.Clear();
		}

		public bool Contains( VisitorAgentSessionSharedData item )
		{
			return _innerQueue.Contains( item );
		}

		public void CopyTo( VisitorAgentSessionSharedData[] array, int arrayIndex )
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

		/// <summary>
		/// A queue only removes from its front, so removing an arbitrary item throws
		/// NotSupportedException; use Dequeue or Clear instead.
		/// </summary>
		public bool Remove( VisitorAgentSessionSharedData item )
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<VisitorAgentSessionSharedData> Members

		/// <summary>
		/// Enumeration runs from front to back without removing anything, and changing the queue
		/// while enumerating makes the enumerator throw.
		/// </summary>
		public IEnumerator<VisitorAgentSessionSharedData> GetEnumerator()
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
