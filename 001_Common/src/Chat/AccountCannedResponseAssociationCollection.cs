/*
 * Maps canned-response database IDs to sequence numbers behind the IDictionary interface, and
 * serializes as a collection data contract. The two-argument Add, the indexer, Remove by ID and
 * the key lookups all delegate to an inner Dictionary. NextHighestResponseSequence reads the
 * stored values and returns one past the largest sequence in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
	[Serializable]
	public class AccountCannedResponseAssociationCollection : 
		IDictionary<int, int>
	{
		#region Constructors
		public AccountCannedResponseAssociationCollection()
		{
			_inner = new Dictionary<int,int>();
		}
		#endregion

		#region Public Methods
		public void Add(int responseDatabaseID, int sequence)
		{
			// Dictionary.Add throws ArgumentException when the ID is already present, so use the
			// indexer to replace an existing sequence.
			_inner.Add(responseDatabaseID, sequence);
		}
		public bool Remove(int responseDataBaseID)
		{
			return _inner.Remove(responseDataBaseID);
		}
		public bool Contains(int responseDataBaseID)
		{
			return _inner.ContainsKey(responseDataBaseID);
		}
		/// <summary>
		/// Returns 0 when empty, otherwise the largest value plus one. For sequences 2, 5 and 3 the
		/// loop keeps 2, then 5, and returns 6.
		/// </summary>
		public int NextHighestResponseSequence
		{
			get
			{
				if (_inner.Values.Count == 0)
				{
					return 0;
				}
				else
				{
					// canUse lets the first value seed the maximum whatever its sign, so a lone
					// stored -4 still yields -3.
					bool canUse = false;
					int nextMaximum = -1;
					foreach (int i in _inner.Values)
					{
						if (!canUse || i > nextMaximum)
						{
							nextMaximum = i;
							canUse = true;
						}
					}

					if (canUse)
					{
						return nextMaximum + 1;
					}
					else
					{
						return 0;
					}
				}
			}
		}
		#endregion
		#region IDictionary<int,int> Members

		/// <summary>
		/// The getter throws KeyNotFoundException for an unknown ID. The setter adds the ID or
		/// overwrites its sequence.
		/// </summary>
		public int this[int responseDataBaseID]
		{
			get
			{
				return _inner[responseDataBaseID];
			}
			set
			{
				_inner[responseDataBaseID] = value;
			}
		}

		public bool ContainsKey(int key)
		{
			return _inner.ContainsKey(key);
		}

		public ICollection<int> Keys
		{
			get { return _inner.Keys; }
		}

		public bool TryGetValue(int key, out int value)
		{
			throw new NotSupportedException();
		}

		public ICollection<int> Values
		{
			get { return _inner.Values; }
		}
		#endregion

		#region ICollection<KeyValuePair<int,int>> Members

		public void Add(KeyValuePair<int, int> item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			_inner.Clear();
		}

		public bool Contains(KeyValuePair<int, int> item)
		{
			return _inner.ContainsKey(item.Key);
		}

		public void CopyTo(KeyValuePair<int, int>[] array, int arrayIndex)
		{
			throw new NotSupportedException();
		}

		public int Count
		{
			get 
			{
				return _inner.Count;
			}
		}

		public bool IsReadOnly
		{
			get { throw new NotSupportedException(); }
		}

		public bool Remove(KeyValuePair<int, int> item)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<KeyValuePair<int,int>> Members

		public IEnumerator<KeyValuePair<int, int>> GetEnumerator()
		{
			return (IEnumerator<KeyValuePair<int, int>>)_inner.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			throw new NotSupportedException();
		}

		#endregion

		private Dictionary<int, int> _inner;
	}
}
