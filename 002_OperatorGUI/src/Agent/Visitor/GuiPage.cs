using System;
using FenvaLio.SightMax.Agent.Visitor;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
	/// <summary>
	/// A page viewed in a visitor session, numbered in the order the session viewed it.
	/// </summary>
	internal class GuiPage
	{
		/// <summary>
		/// Owner, data and number are set only by the constructor; no member shown here reassigns
		/// them.
		/// </summary>
		private GuiVisitorAgentSession m_parentSession;
		private PageSharedData m_sharedData;
		private int m_nPageNumber;

		internal GuiPage(GuiVisitorAgentSession parentSession, PageSharedData sharedData, int pageNumber)
		{
			m_parentSession = parentSession;
			m_sharedData = sharedData;
			m_nPageNumber = pageNumber;
		}

		internal GuiVisitorAgentSession ParentSession
		{
			get { return m_parentSession; }
		}

		internal PageSharedData SharedData
		{
			get { return m_sharedData; }
		}

		internal int PageNumber
		{
			get { return m_nPageNumber; }
		}
	}
}
