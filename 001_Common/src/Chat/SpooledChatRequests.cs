/*
 * Keeps spooled chat requests in insertion order as a thin wrapper over a List. Add rejects null
 * and skips requests already present according to List.Contains. Insert and the indexer setter add
 * items without either check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Chat
{
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
	[Serializable]
	public class SpooledChatRequests : IList<ChatRequestSharedData>
	{
		private List<ChatRequestSharedData> _innerList;

		public SpooledChatRequests()
		{
			_innerList = new List<ChatRequestSharedData>();
		}

		public void Clear()
		{
			_innerList.Clear();
		}

		/// <summary>
		/// Removes only the first request whose ChatRequestID equals the chat's ChatID, and does
		/// nothing when none match. Breaking right after RemoveAt also avoids reading the index
		/// that the removal just shifted.
		/// </summary>
		public void RemoveRequestForChatSharedData(ChatSharedData chatSharedData)
		{
			for (int i = 0; i < _innerList.Count; i++)
			{
				ChatRequestSharedData oChatRequestSharedData = _innerList[i];
				if (oChatRequestSharedData.ChatRequestID == chatSharedData.ChatID)
				{
					_innerList.RemoveAt(i);
					break;
				}
			}
		}

		#region IList<ChatRequestSharedData> Members

		public int IndexOf(ChatRequestSharedData item)
		{
			return _innerList.IndexOf(item);
		}

		public void Insert(int index, ChatRequestSharedData item)
		{
			_innerList.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_innerList.RemoveAt(index);
		}

		public ChatRequestSharedData this[int index]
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

		#region ICollection<ChatRequestSharedData> Members

		public void Add(ChatRequestSharedData item)
		{
			if (item == null)
				throw new ArgumentNullException("requestToAdd");

			// Duplicates are dropped silently, judged by the element type's Equals, so Count may
			// not grow after an Add.
			if (!_innerList.Contains(item))
				_innerList.Add(item);
		}

		public bool Contains(ChatRequestSharedData item)
		{
			return _innerList.Contains(item);
		}

		public void CopyTo(ChatRequestSharedData[] array, int arrayIndex)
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

		public bool Remove(ChatRequestSharedData item)
		{
			// Removes the first equal element and reports whether one was found.
			return _innerList.Remove(item);
		}

		#endregion

		#region IEnumerable<ChatRequestSharedData> Members

		public IEnumerator<ChatRequestSharedData> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
