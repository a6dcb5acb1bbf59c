/*
 * Wraps a HashSet of IM segment objects behind the IList interface so the set can be serialized as
 * a data-contract collection and read by position. Items that are equal by the element type's
 * Equals and GetHashCode are stored once. The + operator merges the right collection into the left
 * one. IndexOf and the indexer walk the set's enumerator, so each lookup takes time proportional
 * to Count, and a position follows the set's enumeration order, which can shift when items are
 * added or removed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator.IM
{
    /// <summary>
    /// Encapuslates a generic List of Instant Message Segments
    /// </summary>
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator.IM")]
    public class IMSegmentSharedDataCollection : IList<IMSegmentSharedData>, IEnumerable<IMSegmentSharedData>
    {
        /// <summary>
        /// The backing store is a set, so adding an item that is already present changes nothing.
        /// </summary>
        private HashSet<IMSegmentSharedData> _innerList;

        #region Generic Constructors
        public IMSegmentSharedDataCollection()
        {
            _innerList = new HashSet<IMSegmentSharedData>();
        }
        #endregion

		#region Operators
		/// <summary>
		/// Adds every item of collection2 to collection1 and returns collection1 itself, so the
		/// left operand is changed in place rather than copied. Items it already holds are skipped
		/// by the set, and a null operand throws ArgumentException.
		/// </summary>
		public static IMSegmentSharedDataCollection operator +(IMSegmentSharedDataCollection collection1, IMSegmentSharedDataCollection collection2)
		{
			if (collection1 == null)
				throw new ArgumentException("Left side of expression cannot be null.", "collection1");
			if (collection2 == null)
				throw new ArgumentException("Right side of expression cannot be null.", "collection2");

			foreach (IMSegmentSharedData IMSegment in collection2)
				collection1.Add(IMSegment);

			return collection1;
		}
		#endregion

		#region IList<IMSegmentSharedData> Members

		public int IndexOf(IMSegmentSharedData item)
		{
			// Starts at -1 because the counter is incremented before each comparison, which makes
			// the first element position 0. For a set that enumerates as A, B, C, IndexOf(C)
			// counts 0, 1, 2 and returns 2.
			int i = -1;
			bool found = false;
			foreach (IMSegmentSharedData IMSegment in _innerList)
			{
				++i;
				if (IMSegment.Equals(item))
				{
					found = true;
					break;
				}
			}

			// The flag is needed because after a full walk with no match, i ends at Count - 1, the
			// same value as a match on the last element.
			if (found)
				return i;
			return -1;
		}

		public void Insert(int index, IMSegmentSharedData item)
		{
			throw new NotImplementedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

        public IMSegmentSharedData this[int index]
        {
            get
            {
                // An index above Count - 1 fails here. A negative index passes this check, matches
                // no position in the loop and reaches the throw below.
                if (index > _innerList.Count - 1) throw new ArgumentOutOfRangeException();

                IMSegmentSharedData item = null;
                int i = 0;
                bool found = false;
                // Steps through the enumerator until the counter equals index. For example, index
                // 1 on A, B, C returns B on the second pass.
                foreach (IMSegmentSharedData IMSegment in _innerList)
                {
                    item = IMSegment;
                    if (index == i)
                    {
                        found = true;
                        break;
                    }
                    ++i;
                }

                if (found)
                    return item;

                throw new ArgumentOutOfRangeException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region ICollection<IMSegmentSharedData> Members

        /// <summary>
        /// The bool returned by HashSet.Add is discarded, so adding a duplicate does nothing and
        /// raises no error.
        /// </summary>
        public void Add(IMSegmentSharedData item)
        {
            _innerList.Add(item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool Contains(IMSegmentSharedData item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(IMSegmentSharedData[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        public bool Remove(IMSegmentSharedData item)
        {
            return _innerList.Remove(item);
        }

        public IEnumerator<IMSegmentSharedData> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion
    }
}
