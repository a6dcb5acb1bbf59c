using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenvaLio.SightMax.Agent.Operator
{
	/// <summary>
	/// Represents a typed read-only queue collection of OperatorAgentAvailabilityChangedSharedData objects. 
    /// The primary purpose of this class is to support "spawned" scenarios through Remoting.
	/// </summary>
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
	[Serializable]
	public class SpooledOperatorAgentAvailabilityChangedSharedDataQueue : ICollection<OperatorAgentAvailabilityChangedSharedData>
	{
		/// <summary>
		/// Holds each item at most once, using the element type's default equality. Order is
		/// first-in, first-out among the items that were accepted.
		/// </summary>
		Queue<OperatorAgentAvailabilityChangedSharedData> _innerQueue;

		/// <summary>
		/// Initializes a new instance of the SpooledOperatorAgentAvailabilityChangedSharedDataQueue class.
		/// </summary>
		public SpooledOperatorAgentAvailabilityChangedSharedDataQueue()
		{
			_innerQueue = new Queue<OperatorAgentAvailabilityChangedSharedData>();
		}

		/// <summary>
		/// Adds an object to the end of the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.
		/// </summary>
		/// <param name="sharedData">The object to add to the SpooledOperatorAgentAvailabilityChangedSharedDataQueue. It is not added again when already present.</param>
		public void Enqueue(OperatorAgentAvailabilityChangedSharedData sharedData)
		{
			// Contains scans the whole queue, so each call costs time in proportion to the queue
			// length. A duplicate is dropped silently, and the copy already queued keeps its
			// place.
			if (!_innerQueue.Contains(sharedData))
			{
				_innerQueue.Enqueue(sharedData);
			}
		}
		/// <summary>
		/// Removes and returns the object at the beginning of the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.
		/// </summary>
		/// <returns>The object that is removed from the beginning of the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.</returns>
		public OperatorAgentAvailabilityChangedSharedData Dequeue()
		{
			// Throws InvalidOperationException when the queue is empty, so check Count first.
			return _innerQueue.Dequeue();
		}

		#region ICollection<OperatorAgentAvailabilityChangedSharedData> Members
		/// <summary>
		/// Adds an item to the ICollection.
		/// </summary>
		/// <param name="item">OperatorAgentAvailabilityChangedSharedData to add to the ICollection.</param>
		public void Add(OperatorAgentAvailabilityChangedSharedData item)
		{
			// Routed through Enqueue so that DataContractSerializer, which fills the collection by
			// calling Add, also drops duplicates.
			Enqueue(item);
		}
		/// <summary>
		/// Removes all items from the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.
		/// </summary>
		public void Clear()
		{
			_innerQueue.Clear();
		}
		/// <summary>
		/// Determines whether an element is in the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.
		/// </summary>
		/// <param name="item">The OperatorAgentAvailabilityChangedSharedData to locate in the SpooledOperatorAgentAvailabilityChangedSharedDataQueue. </param>
		/// <returns>true if item is found in the SpooledOperatorAgentAvailabilityChangedSharedDataQueue; otherwise, false.</returns>
		public bool Contains(OperatorAgentAvailabilityChangedSharedData item)
		{
			return _innerQueue.Contains(item);
		}

		/// <summary>
		///  Copies the elements of the ICollection to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from 
		///ICollection. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo(OperatorAgentAvailabilityChangedSharedData[] array, int arrayIndex)
		{
			_innerQueue.CopyTo(array, arrayIndex);
		}
		/// <summary>
		/// Gets the number of elements contained in the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.
		/// </summary>
		public int Count
		{
			get { return _innerQueue.Count; }
		}
		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes an item from the SpooledOperatorAgentAvailabilityChangedSharedDataQueue.
		/// </summary>
		/// <returns>true if the item was found and removed; otherwise, false.</returns>
		public bool Remove(OperatorAgentAvailabilityChangedSharedData item)
		{
			// Returns early when there is no match, so the inner queue is rebuilt only when
			// something is removed.
			if (!_innerQueue.Contains(item))
			{
				return false;
			}

			// Queue<T> cannot remove an item by value, so a new queue is built from the kept items
			// in their old order. For example, removing B from [A, B, C] gives [A, C].
			Queue<OperatorAgentAvailabilityChangedSharedData> remaining = new Queue<OperatorAgentAvailabilityChangedSharedData>();
			foreach (OperatorAgentAvailabilityChangedSharedData sharedData in _innerQueue)
			{
				// The static object.Equals overload is used here. It treats two nulls as equal and
				// otherwise calls the element's Equals.
				if (!Equals(sharedData, item))
				{
					remaining.Enqueue(sharedData);
				}
			}
			// The field now points to a new queue. An enumerator obtained before Remove keeps
			// walking the old queue's contents.
			_innerQueue = remaining;
			return true;
		}
		#endregion
		#region IEnumerable<OperatorAgentAvailabilityChangedSharedData> Members
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An IEnumerator object that can be used to iterate through the collection.</returns>
		public IEnumerator<OperatorAgentAvailabilityChangedSharedData> GetEnumerator()
		{
			// Yields items from front to back, in dequeue order. Enqueue, Dequeue or Clear during
			// a foreach makes the enumerator throw on its next step.
			return _innerQueue.GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An IEnumerator object that can be used to iterate through the collection.</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerQueue.GetEnumerator();
		}
		#endregion
	}
}
