/*
 * Stores GuiVisitorAgent objects in a Hashtable keyed by browser Guid. Typed internal Add, Remove,
 * Contains and indexer members sit alongside the non-generic IDictionary ones. The explicit
 * IDictionary members check or cast the object key to Guid and forward to the typed members, which
 * call the Hashtable. Enumeration, counts, keys, values and copying go straight to the Hashtable.
 */
namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
	using System;
	using System.Collections;

	/// <summary>
	/// Collection of GuiVisitorAgent objects indexed by browser ID.
	/// </summary>
	internal class GuiVisitorAgentCollection : IDictionary
	{
		private Hashtable _innerHashtable;

		internal GuiVisitorAgentCollection()
		{
			_innerHashtable = new Hashtable();
		}

		#region IDictionary Members

		public bool IsReadOnly
		{
			get { return _innerHashtable.IsReadOnly; }
		}

		public IDictionaryEnumerator GetEnumerator()
		{
			return _innerHashtable.GetEnumerator();
		}

		/// <summary>
		/// Getting rejects a non-Guid key with ArgumentException, and setting always throws
		/// NotSupportedException, so entries can only be added through Add.
		/// </summary>
		object IDictionary.this[object key]
		{
			get
			{
				if (!(key is Guid))
				{
					throw new ArgumentException("Key must of type System.Guid", "key");
				}

				return this[(Guid) key];
			}
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Returns null when no agent is stored under the browser Guid, because the Hashtable
		/// indexer yields null for a missing key.
		/// </summary>
		internal GuiVisitorAgent this[Guid browserGuid] 
		{
			get { return (GuiVisitorAgent) _innerHashtable[browserGuid]; }
		}

		void IDictionary.Remove(object key)
		{
			if (!(key is Guid))
			{
				throw new ArgumentException("Key must of type System.Guid", "key");
			}

			Remove((Guid) key);
		}

		internal void Remove(Guid browserGuid)
		{
			_innerHashtable.Remove(browserGuid);
		}

		bool IDictionary.Contains(object key)
		{
			if (!(key is Guid))
			{
				throw new ArgumentException("Key must of type System.Guid", "key");
			}

			return Contains((Guid) key);
		}

		internal bool Contains(Guid browserGuid)
		{
			return _innerHashtable.Contains(browserGuid);
		}

		public void Clear()
		{
		    _innerHashtable.Clear();
		}

	    public ICollection Values
		{
			get { return _innerHashtable.Values; }
		}

		/// <summary>
		/// A non-Guid key or a value that is not a GuiVisitorAgent fails the cast with
		/// InvalidCastException, not ArgumentException.
		/// </summary>
		void IDictionary.Add(object key, object value)
		{
			Add((Guid) key, (GuiVisitorAgent) value);
		}

		/// <summary>
		/// Rejects a null agent; a browser Guid that is already present makes Hashtable.Add throw
		/// ArgumentException instead of replacing the entry.
		/// </summary>
		internal void Add(Guid browserID, GuiVisitorAgent guiVisitorAgent)
		{
			if (guiVisitorAgent == null)
			{
				throw new ArgumentNullException("guiVisitorAgent");
			}

			_innerHashtable.Add(browserID, guiVisitorAgent);
		}

		public ICollection Keys
		{
			get { return _innerHashtable.Keys; }
		}

		public bool IsFixedSize
		{
			get { return _innerHashtable.IsFixedSize; }
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get { return _innerHashtable.IsSynchronized; }
		}

		public int Count
		{
			get { return _innerHashtable.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			_innerHashtable.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return _innerHashtable.SyncRoot; }
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _innerHashtable.GetEnumerator();
		}

		#endregion
	}
}
