using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Collections;

namespace FenvaLio.SightMax.Chat.Visitor
{
	/// <summary>
	/// A queue of call queue shared data that does not permit duplicates.
	/// </summary>
	[CollectionDataContract( Namespace = "FenvaLio.SightMax.Chat.Visitor" )]
	[Serializable]
	public class SpooledCallQueueSharedDataQueue : ICollection<CallQueueSharedData>
	{
		Queue<CallQueueSharedData> _innerQueue;

		public SpooledCallQueueSharedDataQueue()
		{
			_innerQueue = new Queue<CallQueueSharedData>();
		}
		/// <summary>
		/// Our implemenation of a queue does not permit duplicates
		/// </summary>
		/// <param name="sharedData"> shared data</param>
		public void Enqueue( CallQueueSharedData sharedData )
		{
			// Duplicates are detected with the default equality of CallQueueSharedData, scanning
			// the whole queue on each enqueue.
			if ( !_innerQueue.Contains( sharedData ) )
			{
				_innerQueue.Enqueue( sharedData );
			}
		}
		/// <summary>
		/// Removes the item at the front of the queue
		/// </summary>
		/// <returns>item removed</returns>
		public CallQueueSharedData Dequeue()
		{
			// Throws InvalidOperationException when the queue is empty.
			return _innerQueue.Dequeue();
		}
		/// <summary>
		/// This method breaks apart a queue into two lists:
		///		one containing only the website's CallQueueBase objects
		///		one containing only other call queues
		/// </summary>
		/// <param name="queue">queue to break apart</param>
		/// <param name="arWebsiteCallQueueBases">specialized list containing the website's call queue base</param>
		/// <param name="arCallQueues">specialized list containing all other call queues</param>
		public static void CopyQueueToArrayLists( SpooledCallQueueSharedDataQueue queue, out ArrayList arWebsiteCallQueueBases, out ArrayList arCallQueues )
		{
			arWebsiteCallQueueBases = new ArrayList();
			arCallQueues = new ArrayList();
			foreach ( CallQueueSharedData cq in queue )
			{
				// A null Name marks the website's own call queue base. Both lists keep the queue's
				// front-to-back order.
				if ( null == cq.Name )
				{
					arWebsiteCallQueueBases.Add( cq );
				}
				else
				{
					arCallQueues.Add( cq );
				}
			}
		}
		#region ICollection<CallQueueSharedData> Members
		/// <summary>
		/// Goes through Enqueue, so deserialization and collection initializers also drop
		/// duplicates.
		/// </summary>
		public void Add( CallQueueSharedData item )
		{
			Enqueue( item );
		}

		public void Clear()
		{
			_innerQueue.Clear();
		}
		/// <summary>
		/// Does this queue contain a specific item
		/// </summary>
		/// <param name="item">item in question</param>
		/// <returns>true if this queue contains the specific item</returns>
		public bool Contains( CallQueueSharedData item )
		{ 
			return _innerQueue.Contains( item );
		}

		public void CopyTo( CallQueueSharedData[] array, int arrayIndex )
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

		public bool Remove( CallQueueSharedData item )
		{
			// Items leave only from the front, by Dequeue, or all at once through Clear.
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<CallQueueSharedData> Members
		public IEnumerator<CallQueueSharedData> GetEnumerator()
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
