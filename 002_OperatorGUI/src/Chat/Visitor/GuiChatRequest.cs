namespace FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor
{
	using System;
    using Telerik.WinControls.UI;
    using Utility = FenvaLio.SightMax.Utility;

	/// <summary>
	/// Pairs a chat request's shared data with its queue, visitor session and display node.
	/// </summary>
	internal class GuiChatRequest
    {                
        private Website.GuiCallQueue m_CallQueue;
        private FenvaLio.SightMax.Chat.Visitor.ChatRequestSharedData m_RequestData;
        private Agent.Visitor.GuiVisitorAgentSession m_Session;

		private RadTreeNode m_Node;

		private Utility.PointInTime m_TickCountWhenCreated;

		#region GUI Routines (Constructor, Properties)

		//for chatrequest
		internal GuiChatRequest(Website.GuiCallQueue cq, 
            FenvaLio.SightMax.Chat.Visitor.ChatRequestSharedData request, 
            Agent.Visitor.GuiVisitorAgentSession session)
        {
            this.m_CallQueue = cq;
            m_RequestData = request;
            m_Session = session;
			m_Node = null;			
			// Backdates the start by the time the request spent before it was spooled, so
			// TimeWaiting counts from when the request was made, not from when this client got it.
			// A request spooled 5 s after creation shows a 5 s wait at once.
			m_TickCountWhenCreated = Utility.PointInTime.TickCount - TimeSpan.FromTicks( request.TicksFromCreationTillSpooled );
		}

		/// <summary>
		/// This allows the GUI widgets to know how long the request has been waiting
		/// </summary>
		internal TimeSpan TimeWaiting
		{
			get 
			{
				return (Utility.PointInTime.TickCount - m_TickCountWhenCreated);
			}
		}

		/// <summary>
		/// The tree node that displays this request
		/// </summary>
		internal RadTreeNode Node
		{
			get
			{
				return m_Node;
			}
			set
			{
				m_Node = value;
			}
		}

		/// <summary>
		/// The call queue
		/// </summary>
        internal Website.GuiCallQueue CallQueue
		{
			get
			{
                return m_CallQueue;
			}
		}

		/// <summary>
		/// The shared data of the chat request.
		/// </summary>
		internal FenvaLio.SightMax.Chat.Visitor.ChatRequestSharedData SharedData
		{
			get
			{
				return m_RequestData;
			}
		}

		/// <summary>
		/// The agent visitor session (visitor browser session)
		/// </summary>
		internal Agent.Visitor.GuiVisitorAgentSession Session
		{
			get
			{
				return m_Session;
			}
		}
		#endregion
	}
}
