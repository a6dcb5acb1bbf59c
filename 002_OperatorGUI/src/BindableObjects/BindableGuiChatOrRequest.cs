using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;

namespace FenvaLio.SightMax.OperatorGUIv3.BindableObjects
{
	/// <summary>
	/// A row of the chat grids: a waiting chat request, or the chat it became (equal when the IDs are).
	/// </summary>
	internal class BindableGuiChatOrRequest
	{
		private GuiChatRequest m_Request;
		private GuiChat m_Chat;
		private GenericSessionState m_LastState;
		private int m_LastPriority;

		internal BindableGuiChatOrRequest(GuiChatRequest request)
		{
			m_Request = request;
			// Starting from the current state means the first CheckDirty reports dirty only if the
			// state changes after construction.
			m_LastState = State;
		}

		internal BindableGuiChatOrRequest(GuiChat chat)
		{
			m_Chat = chat;
			m_LastState = State;
		}

		internal GuiChatRequest Request { get { return m_Request; } }
		internal GuiChat Chat { get { return m_Chat; } }
		/// <summary>
		/// Exactly one of request or chat is expected to be set. With both null, ID and the other
		/// members throw NullReferenceException.
		/// </summary>
		internal int ID { get { return m_Request != null ? m_Request.SharedData.ChatRequestID : m_Chat.SharedData.ChatID; } }
		internal bool IsDirty { get; private set; }

		public string Name { get { return m_Request != null ? m_Request.SharedData.Name : m_Chat.FullyFormattedName; } }
		public string Queue { get { return (m_Request != null ? m_Request.CallQueue : m_Chat.CallQueue).SharedData.Name; } }
		public string Site { get { return (m_Request != null ? m_Request.CallQueue : m_Chat.CallQueue).Website.SharedData.Name; } }

		public GenericSessionState State
		{
			get
			{
				if (m_Request != null)
					return GenericSessionState.Request;
				switch (m_Chat.SharedData.State)
				{
					case FenvaLio.SightMax.Chat.ChatState.Active: return GenericSessionState.Active;
					case FenvaLio.SightMax.Chat.ChatState.Transferring: return GenericSessionState.Transfer;
					default: return GenericSessionState.Ended;
				}
			}
		}

		public int Seconds
		{
			get { return (int)(m_Request != null ? m_Request.TimeWaiting : m_Chat.TimeSinceStart).TotalSeconds; }
		}

		// dirty when the state changed since the last check; a request that was accepted becomes its chat
		internal void CheckDirty()
		{
			// The swap happens only when the chat's ID equals the request's. ID therefore keeps
			// its value, and Equals and GetHashCode stay stable while the row sits in a grid.
			if (m_Request != null && m_Request.Session.Chat != null && m_Request.Session.Chat.SharedData.ChatID == ID)
			{
				m_Chat = m_Request.Session.Chat;
				m_Request = null;
			}
			GenericSessionState state = State;
			// Assigned, not combined, so this must run before CheckPriorityChange, or a priority
			// change flagged earlier is lost.
			IsDirty = state != m_LastState;
			m_LastState = state;
		}

		// dirty as well when the waiting or running time crossed a priority threshold
		internal void CheckPriorityChange(int nMedium, int nHigh)
		{
			// For example, with nMedium 60 and nHigh 120: 45 s gives 0, 90 s gives 1, 150 s gives
			// 2. Because the last priority starts at 0, a row already past nMedium turns dirty on
			// its first check.
			int priority = Seconds < nMedium ? 0 : (Seconds < nHigh ? 1 : 2);
			IsDirty |= priority != m_LastPriority;
			m_LastPriority = priority;
		}

		public override bool Equals(object obj)
		{
			BindableGuiChatOrRequest other = obj as BindableGuiChatOrRequest;
			return other != null && other.ID == ID;
		}

		public override int GetHashCode()
		{
			return ID;
		}
	}
}
