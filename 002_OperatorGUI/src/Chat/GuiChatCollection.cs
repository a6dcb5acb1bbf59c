using System;
using System.Collections;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
	/// <summary>
	/// Collection of GuiChat keyed by chat ID.
	/// </summary>
	internal class GuiChatCollection : IDictionary
	{
		#region private member variables

		/// <summary>
		/// Holds the collection of GuiChat.
		/// </summary>
		private Hashtable _innerHashtable;

		#endregion

		#region public constructors

		/// <summary>
		/// Creates an intance of the GuiChatCollection.
		/// </summary>
		internal GuiChatCollection()
		{	
			// The key is the boxed int chat ID. Lookups with any other key type never match.
			_innerHashtable = new Hashtable();
		}

		#endregion

		#region IDictionary implementation

		/// <summary>
		/// Reads if this intance is read only.
		/// </summary>
		public bool IsReadOnly
		{
			get{return _innerHashtable.IsReadOnly;}
		}

		/// <summary>
		/// Returns the IDictionaryEnumartor of the hashtable.
		/// </summary>
		/// <returns>The IDictionaryEnumarator of the hashtable.</returns>
		public IDictionaryEnumerator GetEnumerator()
		{
			return _innerHashtable.GetEnumerator();
		}

		/// <summary>
		/// Gets the GuiChat matching the chat ID as the key.
		/// </summary>
		object IDictionary.this[object key]
		{
			get
			{
				// Only a boxed Int32 is accepted; a long or a string throws ArgumentException
				// rather than missing.
				if(!(key is Int32))
				{
					throw new ArgumentException("Key must of type Int32","key");
				}
				return this[(int)key];
			}
			set
			{
				// Items can be added only through Add, which rejects null values.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets the GuiChat with the chat ID passed.
		/// </summary>
		internal GuiChat this[int chatID]
		{
			// An unknown chat ID yields null, not an exception.
			get{return (GuiChat)_innerHashtable[chatID];}
		}
		/// <summary>
		/// Removes the GuiChat matching the chat ID as the key.
		/// </summary>
		void IDictionary.Remove(object key)
		{
			if(!(key is Int32))
			{
				throw new ArgumentException("Key must of type System.Int32","key");
			}
			Remove((int)key);
		}

		/// <summary>
		/// Removes the GuiChat with the chat ID passed.
		/// </summary>
		internal void Remove(int chatID)
		{
			// Removing an ID that is not present does nothing.
			_innerHashtable.Remove(chatID);
		}

		/// <summary>
		/// Determines if GuiChat matching the chat ID as the key exists.
		/// </summary>
		bool IDictionary.Contains(object key)
		{
			if(!(key is Int32))
			{
				throw new ArgumentException("Key must of type System.Int32","key");
			}
			return Contains((int)key);
		}

		/// <summary>
		/// Determines if GuiChat with the chat ID passed exists.
		/// </summary>
		internal bool Contains(int chatID)
		{
			return _innerHashtable.Contains(chatID);
		}

		/// <summary>
		/// Clears all the GuiChats from the collection.
		/// </summary>
		public void Clear()
		{
			_innerHashtable.Clear();
		}

		/// <summary>
		/// Gets the values of the GuiChats in the Hashtable
		/// </summary>
		public ICollection Values
		{
			get{return _innerHashtable.Values;}
		}

		/// <summary>
		/// Adds the GuiChat as the value matching the Chat ID as the key.
		/// </summary>
		void IDictionary.Add(object key, object value)
		{
			// No type check here: a wrong key or value type throws InvalidCastException, and a
			// null value throws ArgumentNullException.
			Add((int)key,(GuiChat)value);
		}

		/// <summary>
		/// Adds the GuiChat with the chat id passed.
		/// </summary>
		internal void Add(int chatID, GuiChat chat)
		{
			if(chat == null)
			{
				throw new ArgumentNullException("chat");
			}
			// A duplicate chat ID throws ArgumentException from the Hashtable.
			_innerHashtable.Add(chatID,chat);
		}

		/// <summary>
		/// Gets the values of the GuiChats Chat ID's.
		/// </summary>
		public ICollection Keys
		{
			get{return _innerHashtable.Keys;}
		}

		#endregion

		#region ICollection implementation

		/// <summary>
		/// Reads if this collection is fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get{return _innerHashtable.IsFixedSize;}
		}

		/// <summary>
		/// Reads if this collection is synchronized.
		/// </summary>
		public bool IsSynchronized
		{
			get{return _innerHashtable.IsSynchronized;}
		}

		/// <summary>
		/// Reads the total number of GuiChats held by this collection.
		/// </summary>
		public int Count
		{
			get{return _innerHashtable.Count;}
		}

		/// <summary>
		/// Copies the collection to the array starting at the index passed.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			// Copies DictionaryEntry pairs, not GuiChat instances, so the target array must accept
			// those.
			_innerHashtable.CopyTo(array,index);
		}

		/// <summary>
		/// Gets the SynRoot for this collection.
		/// </summary>
		public Object SyncRoot
		{	
			get{return _innerHashtable.SyncRoot;}
		}

		#endregion

		#region IEnumerator implementation
		/// <summary>
		/// Returns the IEnumerator of this collection.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _innerHashtable.GetEnumerator();
		}
		#endregion
	}
}
