/*
 * A first-in, first-out queue of ChatSharedData that refuses duplicates. Enqueue and Add both skip
 * an item that is already present by equality, and the collection data contract refills the queue
 * through Add on deserialization, so duplicates are dropped there too. Dequeue takes items out in
 * arrival order.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenvaLio.SightMax.Chat
{
	/// <summary>
	/// Represents a typed read-only queue collection of ChatSharedData objects. The primary purpose of this class is to support "spawned" scenarios through Remoting.
	/// </summary>
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
	[Serializable]
	public class SpooledChatSharedDataQueue : ICollection<ChatSharedData>
	{
		Queue<ChatSharedData> _innerQueue;

		public SpooledChatSharedDataQueue()
		{
			_innerQueue = new Queue<ChatSharedData>();
		}

		public void Enqueue(ChatSharedData sharedData)
		{
			// Contains is a linear scan, so each enqueue costs time proportional to the queue
			// length; duplicates are compared with Equals.
			if (!_innerQueue.Contains(sharedData))
			{
				_innerQueue.Enqueue(sharedData);
			}
		}

		public ChatSharedData Dequeue()
		{
			// Queue<T>.Dequeue throws InvalidOperationException when the queue is empty, so check
			// Count first.
			return _innerQueue.Dequeue();
		}

		#region ICollection<ChatSharedData> Members

		public void Add(ChatSharedData item)
		{
			Enqueue(item);
		}

		public void Clear()
		{
			_innerQueue.Clear();
		}

		public bool Contains(ChatSharedData item)
		{
			return _innerQueue.Contains(item);
		}

		public void CopyTo(ChatSharedData[] array, int arrayIndex)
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

		public bool Remove(ChatSharedData item)
		{
			if (!_innerQueue.Contains(item))
			{
				return false;
			}

			// Queue<T> cannot remove from the middle, so every item not equal to the target is
			// copied, in order, into a new queue.
			Queue<ChatSharedData> remaining = new Queue<ChatSharedData>();
			foreach (ChatSharedData sharedData in _innerQueue)
			{
				if (!Equals(sharedData, item))
				{
					remaining.Enqueue(sharedData);
				}
			}
			// Swapping the field leaves any enumerator taken earlier walking the old queue.
			_innerQueue = remaining;
			return true;
		}

		#endregion

		#region IEnumerable<ChatSharedData> Members

		public IEnumerator<ChatSharedData> GetEnumerator()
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
