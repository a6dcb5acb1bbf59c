/*
 * Stores GuiVisitorAgentSession objects in a Hashtable keyed by session Guid. Typed internal
 * members add, remove, check and read entries, and explicit IDictionary members cast the object
 * key to Guid and forward to them. Besides the plain total, it counts sessions by whether their
 * shared data reports a timeout, walking every stored value on each read.
 */
namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
	using System;
	using System.Collections;

	/// <summary>
	/// Collection of GuiVisitorAgentSession objects indexed by session ID.
	/// </summary>
	internal class GuiVisitorAgentSessionCollection : IDictionary
	{
		private Hashtable m_InnerHashtable;

		internal GuiVisitorAgentSessionCollection()
		{
			m_InnerHashtable = new Hashtable();
		}

		#region IDictionary Members

		public bool IsReadOnly
		{
			get { return m_InnerHashtable.IsReadOnly; }
		}

		public IDictionaryEnumerator GetEnumerator()
		{
			return m_InnerHashtable.GetEnumerator();
		}

		/// <summary>
		/// Setting through IDictionary always throws NotSupportedException; a key that is not a
		/// Guid fails the cast with InvalidCastException.
		/// </summary>
		object IDictionary.this[object key]
		{
			get { return this[(Guid) key]; }
			set { throw new NotSupportedException(); }
		}

		internal GuiVisitorAgentSession this[Guid sessionID] 
		{
			get { return (GuiVisitorAgentSession) m_InnerHashtable[sessionID]; }
		}

		void IDictionary.Remove(object key)
		{
			Remove((Guid) key);
		}

		internal void Remove(Guid sessionID)
		{
			m_InnerHashtable.Remove(sessionID);
		}

		bool IDictionary.Contains(object key)
		{
			return Contains((Guid) key);
		}

		internal bool Contains(Guid sessionID)
		{
			return m_InnerHashtable.Contains(sessionID);
		}

		public void Clear()
		{
		    m_InnerHashtable.Clear();
		}

	    public ICollection Values
		{
			get { return m_InnerHashtable.Values; }
		}

		void IDictionary.Add(object key, object value)
		{
			Add((Guid) key, (GuiVisitorAgentSession) value);
		}

		/// <summary>
		/// The session is not checked for null; a session Guid that is already present makes
		/// Hashtable.Add throw ArgumentException.
		/// </summary>
		internal void Add(Guid sessionID, GuiVisitorAgentSession guiVisitorAgentSession)
		{
			m_InnerHashtable.Add(sessionID, guiVisitorAgentSession);
		}

		public ICollection Keys
		{
			get { return m_InnerHashtable.Keys; }
		}

		public bool IsFixedSize
		{
			get { return m_InnerHashtable.IsFixedSize; }
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get { return m_InnerHashtable.IsSynchronized; }
		}

		public int Count
		{
			get { return m_InnerHashtable.Count; }
		}
		
		/// <summary>
		/// Each read loops over all values and counts those whose SharedData.IsTimedOut is true.
		/// For example, three sessions with one timed out give 1 here and 2 from NonTimedOutCount.
		/// </summary>
		public int TimedOutCount
		{
			get 
			{ 
				int count = 0;
				foreach (GuiVisitorAgentSession guiVisitorAgentSession in m_InnerHashtable.Values)
				{
					if (guiVisitorAgentSession.SharedData.IsTimedOut)
					{
						count++;
					}
				}

				return count;
			}
		}

		/// <summary>
		/// Counts the complement of TimedOutCount in its own full pass, so for an unchanged
		/// collection the two add up to Count.
		/// </summary>
		public int NonTimedOutCount
		{
			get 
			{ 
				int count = 0;
				foreach (GuiVisitorAgentSession guiVisitorAgentSession in m_InnerHashtable.Values)
				{
					if (!guiVisitorAgentSession.SharedData.IsTimedOut)
					{
						count++;
					}
				}
				return count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			m_InnerHashtable.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_InnerHashtable.SyncRoot; }
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_InnerHashtable.GetEnumerator();
		}

		#endregion
	}
}
