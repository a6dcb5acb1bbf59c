using System;
using System.Collections;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
	/// <summary>
	/// Collection of the GuiPages visited in a visitor session.
	/// </summary>
	internal class GuiPageCollection : IList
	{
		#region private member variables

		/// <summary>
		/// Holds the visitor session owning these GuiPages.
		/// </summary>
		private GuiVisitorAgentSession m_parentVisitorAgentSession;

		/// <summary>
		/// Hodls the inner list of GuiPages
		/// </summary>
		private ArrayList m_innerList;

		#endregion

		#region constructors

		/// <summary>
		/// Creates GuiPageCollection for the session passed.
		/// </summary>
		internal GuiPageCollection(GuiVisitorAgentSession session)
		{
			// Pages are only ever appended, so a page's index is the order in which the session
			// viewed it.
			m_parentVisitorAgentSession = session;
			m_innerList = new ArrayList();
		}
	
		#endregion

		#region IList implementation
		/// <summary>
		/// Reads if the collection is read only.
		/// </summary>
		public bool IsReadOnly
		{
			get{return m_innerList.IsReadOnly;}
		}


		/// <summary>
		/// Gets the GuiPage matching the index passed.
		/// </summary>
		object IList.this[int index]
		{
			get{return this[index];}
			// Only Add changes the list: replacing, inserting, removing and clearing all throw
			// NotSupportedException.
			set{throw new NotSupportedException();}
		}

		/// <summary>
		/// Gets the GuiPage with the index passed.
		/// </summary>
		internal GuiPage this[int index]
		{
			get{return (GuiPage)m_innerList[index];}
		}


		/// <summary>
		/// Removing by index is not supported.
		/// </summary>
		void IList.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inserting is not supported.
		/// </summary>
		void IList.Insert(int index, object value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removing is not supported.
		/// </summary>
		void IList.Remove(object value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Determines if the collection contains the specified value.
		/// </summary>
		bool IList.Contains(object value)
		{
			// A value that is not a GuiPage throws InvalidCastException instead of returning
			// false. A null passes the cast and is looked up as null.
			return Contains((GuiPage)value);
		}

		/// <summary>
		/// Determines if the specified GuiPage is in the collection.
		/// </summary>
		internal bool Contains(GuiPage page)
		{
			return m_innerList.Contains(page);
		}

		/// <summary>
		/// Clearing is not supported.
		/// </summary>
		void IList.Clear()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the index of the value passed.
		/// </summary>
		int IList.IndexOf(object value)
		{
			return IndexOf((GuiPage)value);
		}

		/// <summary>
		/// Gets the index of the GuiPage passed.
		/// </summary>
		internal int IndexOf(GuiPage page)
		{
			return m_innerList.IndexOf(page);
		}

		/// <summary>
		/// Adds a value to the collection.
		/// </summary>
		int IList.Add(object value)
		{
			// A non-GuiPage value throws InvalidCastException. A null reaches Add and throws
			// ArgumentNullException there.
			return Add((GuiPage)value);
		}

		/// <summary>
		/// Adds a GuiPage to the collection.
		/// </summary>
		internal int Add(GuiPage page)
		{
			int addedIndex = 0;
			if(page == null)
			{
				throw new ArgumentNullException("page");
			}
			// Now correct the last web activity for the web site.
			TimeSpan tickSinceEvent = TimeSpan.FromTicks(page.SharedData.TicksSinceLastWebActivity);
			// This runs before the page is stored and overwrites the session's value on every Add,
			// so the last page added decides it, whatever its age.
			m_parentVisitorAgentSession.LastWebSiteActivity = PointInTime.TickCount - tickSinceEvent;

			addedIndex = m_innerList.Add(page);
			return addedIndex;
		}
		#endregion

		#region ICollection implementation

		/// <summary>
		/// Reads if the collection is fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get{return m_innerList.IsFixedSize;}
		}

		/// <summary>
		/// Reads if the collection is synchronized
		/// </summary>
		public bool IsSynchronized
		{
			get{return m_innerList.IsSynchronized;}
		}

		/// <summary>
		/// Reads the number of GuiPages in this collection.
		/// </summary>
		public int Count
		{
			get{return m_innerList.Count;}
		}

		/// <summary>
		/// Copies the collection to the array starting at the index passed.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			m_innerList.CopyTo(array,index);
		}

		/// <summary>
		/// Gets the SyncRoot of this collection.
		/// </summary>
		public Object SyncRoot
		{	
			get{return m_innerList.SyncRoot;}
		}

		#endregion

		#region IEnumerable implementation

		/// <summary>
		/// Gets an IEnumator for this collection.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_innerList.GetEnumerator();
		}

		#endregion
	}
}
