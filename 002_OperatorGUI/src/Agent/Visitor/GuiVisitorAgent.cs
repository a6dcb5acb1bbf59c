using System;
using System.Collections;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Website;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
	/// <summary>
	/// Represents a visitor in the operator GUI.
	/// </summary>
	internal class GuiVisitorAgent
	{
		#region member variables

		/// <summary>
		/// Holds the VisitorAgentSharedData for this Visitor.
		/// </summary>
		private VisitorAgentSharedData m_SharedData;

		/// <summary>
		/// Holds the GuiVisitorAgentSessionCollection for this Visitor.
		/// </summary> 
		private GuiVisitorAgentSessionCollection m_Sessions;

		/// <summary>
		/// Holds a list of this visitor's chat history for visits
		/// on different sites.
		/// </summary>
		private Hashtable m_PersistedChats;

		/// <summary>
		/// Holds the parent collection of all visitor agents.
		/// </summary>
		private GuiVisitorAgentCollection m_ParentCollection;

		#endregion

		#region constructors

		/// <summary>
		/// C#tor for GuiVisitor
		/// </summary>
		/// <param name="data">Visitor shared data.</param>
		/// <param name="parentCollection">Parent collection.</param>
		public GuiVisitorAgent(VisitorAgentSharedData data, GuiVisitorAgentCollection parentCollection)
		{
			m_SharedData = data;
			m_Sessions = new GuiVisitorAgentSessionCollection();
			m_PersistedChats = new Hashtable();
			m_ParentCollection = parentCollection;
		}

		#endregion

		#region internal properties and methods

		/// <summary>
		/// Gives the parent collection of visitor agent.
		/// </summary>
		internal GuiVisitorAgentCollection ParentCollection
		{
			get {return m_ParentCollection;}
		}

		/// <summary>
		/// Get persisted chats from the local cache.
		/// </summary>
		/// <param name="nSiteID">Site ID to get the persisted chats for.</param>
		/// <returns>Visitor persisted chats.</returns>
		internal HistoricalChatSharedDataCollection GetPersistedChats(int nSiteID)
		{
			// Returns null when nothing was cached for the site, or when the cached value is not a
			// HistoricalChatSharedDataCollection.
			return m_PersistedChats[nSiteID] as HistoricalChatSharedDataCollection;
		}

		/// <summary>
		/// Set persisted chats in the local cache.
		/// </summary>
		/// <param name="nSiteID"> Site ID to set the persisted chats for.</param>
		/// <param name="col">Collection of persisted chats.</param>
		internal void SetPersistedChats(int nSiteID, HistoricalChatSharedDataCollection col)
		{
			// Only the first collection set for a site is kept. Later calls for that site are
			// ignored rather than replacing it. A null collection is stored too and then blocks
			// later sets.
			if(!m_PersistedChats.ContainsKey(nSiteID))
			{
				m_PersistedChats.Add(nSiteID,col);
			}
		}

		/// <summary>
		/// Gets/Sets the visitor shared data used by this visitor.
		/// </summary>
		internal VisitorAgentSharedData SharedData
		{
			get
			{
				return m_SharedData;
			}
			set
			{
				m_SharedData = value;
			}
		}

		/// <summary>
		/// Gives the collection of visitor's sessions.
		/// </summary>
		internal GuiVisitorAgentSessionCollection Sessions
		{
			get
			{
				return m_Sessions;
			}
		}

		/// <summary>
		/// Method to determin if visitor agent has a session 
		/// on a given site.
		/// </summary>
		/// <param name="ws">Website to test.</param>
		/// <returns>True, if visitor has a session on the website;false otherwise.</returns>
		internal bool HasSessionsOnSite(GuiWebsite ws)
		{
			bool result = false;
			// Linear scan that stops at the first session whose Website matches. With no sessions
			// the result is false.
			foreach (GuiVisitorAgentSession session in m_Sessions.Values)
			{
				if (session.Website == ws)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		#endregion

		#region public properties and methods

		/// <summary>
		/// Returns true if this visitor IP Address is banned.
		/// </summary>
		public bool IsBanned
		{
			get { return this.SharedData.IsBannedVisitor; }
		}

		/// <summary>
		/// Returns the number of previous visits this visitor has had with our website.
		/// </summary>
		public int PrevVisits
		{
			get{return this.SharedData.NumberOfPreviousVisits;}
		}

		/// <summary>
		/// Returns the Browser this visitor is using.
		/// </summary>
		public string  Browser
		{
			get{return this.SharedData.BrowserCapabilities.Browser;}
		}

		/// <summary>
		/// Returns the visitors IP Address.
		/// </summary>
		public string IpAddress
		{
			get{return this.SharedData.IPAddress;}
		}

		/// <summary>
		/// Returns the visitors previous chat name if known, otherwise the host name.
		/// </summary>
		public string HostName
		{
			get
			{
				// An empty previous chat name counts as unknown and falls back to the host name.
				if (this.SharedData.PreviousChatName != null && this.SharedData.PreviousChatName!="")
				{
					return this.SharedData.PreviousChatName;
				}
				else
				{
					return this.SharedData.HostName;
				}
			}
		}


		/// <summary>
		/// Return string representation of GuiVisitor.
		/// </summary>
		/// <returns>String representation of GuiVisitor.</returns>
		public override string ToString()
		{
			// Uses the shared host name directly, not the HostName property, so a previous chat
			// name never shows here.
			return "Visitor: " + this.m_SharedData.BrowserID.ToString() + ", Hostname: " + this.m_SharedData.HostName;
		}

		#endregion
	}
}
