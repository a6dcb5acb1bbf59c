using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenvaLio.SightMax.Chat
{
	/// <summary>
	/// Represents a typed collection of ChatSummarySharedData objects with a summary
	/// containing the related Operators, Websites and Call Queues ids and names for the
	/// chats.
	/// </summary>
	/// <notes>
	/// This class optimizes the serialization of the related Operators, Websites and Call Queues into side-channels
	/// that are serialized only once per collection.
	/// </notes>
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
	public class ChatSummarySharedDataCollection : IList<ChatSummarySharedData>
	{
		/// <summary>
		/// Inner list of ChatSummarySharedData objects.
		/// </summary>
		List<ChatSummarySharedData> _innerList;
		/// <summary>
		/// Side tables keyed by id. Chats themselves are held only in _innerList, and the list
		/// members below never touch these tables.
		/// </summary>
		Dictionary<int, string> _operators;
		Dictionary<int, string> _websites;
		Dictionary<int, string> _callQueues;
			
		/// <summary>
		/// Default ctor.
		/// </summary>
		public ChatSummarySharedDataCollection()
		{
			_innerList = new List<ChatSummarySharedData>();
			_operators = new Dictionary<int, string>();
			_websites = new Dictionary<int, string>();
			_callQueues = new Dictionary<int, string>(); 
		}

		/// <summary>
		/// Operators contained in the collection. Key is the Operator ID.
		/// </summary>
		public Dictionary<int, string> Operators
		{
			// Assigning null here makes operator + throw when it enumerates or looks up this
			// table.
			get
			{
				return _operators;
			}
			set
			{
				_operators = value;
			}
		}

		/// <summary>
		/// Websites contained in the collection. Key is the Website ID.
		/// </summary>
		public Dictionary<int, string> Websites
		{
			get
			{
				return _websites;
			}
			set
			{
				_websites = value;
			}
		}

		/// <summary>
		/// Call Queues contained in the collection. Key is the Queue ID.
		/// </summary>
		public Dictionary<int, string> CallQueues
		{
			get
			{
				return _callQueues;
			}
			set
			{
				_callQueues = value;
			}
		}

	

		/// <summary>
		/// Adds 2 ChatSummarySharedDataCollection together. The chats from <paramref name="summary2"/> are added
		/// to <paramref name="summary1"/>, and its related data is added when not already present. 
		/// </summary>
		/// <param name="summary1">Collection to add to.</param>
		/// <param name="summary2">Collection to add from.</param>
		/// <returns>A ChatSummarySharedDataCollection that contains the combined items of both ChatSummarySharedDataCollection.</returns>
		public static ChatSummarySharedDataCollection operator +(ChatSummarySharedDataCollection summary1, ChatSummarySharedDataCollection summary2)
		{
			// Adding the chat data itself
			foreach (ChatSummarySharedData chat in summary2)
			{
				// The result is summary1 itself, changed in place; no new collection is built.
				// Chats are appended without duplicate checks, so a chat present in both ends up
				// twice. Passing the same instance as both operands throws, because summary1's
				// list changes while summary2 is being enumerated.
				summary1.Add(chat);
			}

			// Adding the related data, when the Key (i.e id) doesn't exist we add it.
			foreach (KeyValuePair<int, string> callQueueKeyValue in summary2.CallQueues)
			{
				int key = callQueueKeyValue.Key;
				// Entries already in summary1 win, and summary2's name for the same id is dropped.
				// The check is required because Dictionary.Add throws on an existing key.
				if (!summary1.CallQueues.ContainsKey(key))
				{
					summary1.CallQueues.Add(key, callQueueKeyValue.Value);
				}
			}

			foreach (KeyValuePair<int, string> keyValue in summary2.Operators)
			{
				int key = keyValue.Key;
				if (!summary1.Operators.ContainsKey(key))
				{
					summary1.Operators.Add(key, keyValue.Value);
				}
			}

			foreach (KeyValuePair<int, string> keyValue in summary2.Websites)
			{
				int key = keyValue.Key;
				if (!summary1.Websites.ContainsKey(key))
				{
					summary1.Websites.Add(key, keyValue.Value);
				}
			}

			return summary1;
		}

		#region IList<ChatSummarySharedData> Members

		public int IndexOf(ChatSummarySharedData item)
		{
			return _innerList.IndexOf(item);
		}

		public void Insert(int index, ChatSummarySharedData item)
		{
			_innerList.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_innerList.RemoveAt(index);
		}

		public ChatSummarySharedData this[int index]
		{
			get
			{
				return _innerList[index];
			}
			set
			{
				_innerList[index] = value;
			}
		}

		#endregion

		#region ICollection<ChatSummarySharedData> Members

		public void Add(ChatSummarySharedData item)
		{
			_innerList.Add(item);
		}

		/// <summary>
		/// Only the chat list is emptied; Operators, Websites and CallQueues keep their entries.
		/// </summary>
		public void Clear()
		{
			_innerList.Clear();
		}

		public bool Contains(ChatSummarySharedData item)
		{
			return _innerList.Contains(item);
		}

		public void CopyTo(ChatSummarySharedData[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return _innerList.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Related entries stay in the side tables even when no remaining chat uses them.
		/// </summary>
		public bool Remove(ChatSummarySharedData item)
		{
			return _innerList.Remove(item);
		}

		#endregion

		#region IEnumerable<ChatSummarySharedData> Members

		public IEnumerator<ChatSummarySharedData> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		#endregion
	}
}
