using System;
using System.Collections;
using System.Collections.Specialized;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// A site is composed of a collection of queues.  
	/// </summary>

	public class Site
	{
		// M E M B E R     V A R I A B L E S
		private int				m_nSiteID;				// Our Unique Site ID
		private string			m_sSiteName;			// The human readable string of our site
		private int				m_nAccountID;			// The ID of the account with which the site is associated
		private string			m_sAccountName;			// The name of the account with which the site is associated
		/// <summary>
		/// False until set by the constructor or the Validated setter.
		/// </summary>
		private bool			m_bValidated=false;		// Flag denoting the status of whether the site has been verified with the DB or not

		/// <summary>
		/// Keyed by queue ID. ListDictionary searches linearly and keeps insertion order.
		/// </summary>
		private ListDictionary m_htChatQueues;         // A collection of all the queues within this site		

		#region Accessors & Mutators

		#region SiteID

		///<Remarks name="SiteID">
		/// Accessor to our member variable which stores our unique id.  This allows our server to cross
		/// reference Site Information with the Web Server's Internet Account and with our Line of Business
		/// servers.
		///</Remarks>

		public int SiteID
		{
			get {return(m_nSiteID);}
		}

		#endregion

		#region SiteName

		///<Remarks name="SiteName">
		/// Accessor to our member variable which stores the human readable string of our site.
		///</Remarks>

		public string SiteName
		{
			get {return(m_sSiteName);}
		}

		#endregion

		#region AccountID

		///<Remarks name="AccountID">
		/// Accessor to our member variable which stores the ID of the Web Site internet account to which the site
		/// is associated.  This gets passed to the server from the client if the site is validated and the server
		/// can then use it as the cross reference as to what Internet Account this site is associated with.
		///</Remarks>

		public int AccountID
		{
			get {return(m_nAccountID);}
		}

		#endregion

		#region AccountName

		///<Remarks name="AccountName">
		/// Accessor to our member variable which stores the name of the Web Site internet account to which the site
		/// is associated.  This gets passed to the server from the client if the site is validated and the server
		/// can then use it as the cross reference as to what Internet Account this site is associated with.
		///</Remarks>

		public string AccountName
		{
			get {return(m_sAccountName);}
		}

		#endregion

		#region Validated

		///<Remarks name="Validated">
		/// Accessor to our member variable which stores a flag indicating whether the site has been validated
		/// from the database yet.
		///</Remarks>

		public bool Validated
		{
			get {return(m_bValidated);}
			set {m_bValidated = value;}
		}

		#endregion

		#region ChatQueues

		public ArrayList ChatQueues
		{
			get 
			{
				// A copy taken under the lock, so callers can enumerate it without holding the
				// lock.
				ArrayList alChatQueues = new ArrayList();
				
				lock(m_htChatQueues.SyncRoot) {
					foreach( ChatQueue q in m_htChatQueues.Values )
						alChatQueues.Add(q);
				}

				return (alChatQueues);
			}
		}

		#endregion

		#region ChatQueueIDs

		public ArrayList ChatQueueIDs
		{
			get 
			{
				ArrayList alChatQueueIDs = new ArrayList();
				
				lock(m_htChatQueues.SyncRoot) {
					foreach( ChatQueue q in m_htChatQueues.Values )
						alChatQueueIDs.Add(q.QueueID);
				}

				return (alChatQueueIDs);
			}
		}
		#endregion

		#endregion

		#region Object Lifetime Methods

		public Site(int nSiteID, string sSiteName, int nAccountID, string sAccountName, bool bValidated)
		{
			this.m_nSiteID			= nSiteID;
			this.m_sSiteName		= sSiteName;
			this.m_nAccountID		= nAccountID;
			this.m_sAccountName		= sAccountName;
			this.m_bValidated		= bValidated;
			this.m_htChatQueues	= new ListDictionary();
		}


		#endregion

		#region Object Override

		public override string ToString()
		{
			return this.SiteName;
		}

		#endregion

		#region Business Logic Methods

		#region GetQueueName

		public string GetQueueName(int nQueueID) 
		{
			// An unknown queue gives an empty string rather than an exception.
			string qName;

			lock(m_htChatQueues.SyncRoot) {
				ChatQueue q = m_htChatQueues[nQueueID] as ChatQueue;
				
				if (q != null)
					qName = q.QueueName;
				else
					qName = "";
			}
			
			return(qName);
		}

		#endregion

		#region AddChatQueue

		public void AddChatQueue(ChatQueue q)
		{
			// Add throws ArgumentException when a queue with the same ID is already present.
			lock(m_htChatQueues.SyncRoot) {
				// Update Our Queue
				this.m_htChatQueues.Add(q.QueueID, q);
			}
		}

		#endregion

		#region RemoveChatQueue

		public void RemoveChatQueue(int nChatQueueID)
		{
			lock(m_htChatQueues.SyncRoot) {
				// Removing an absent queue ID does nothing.
				this.m_htChatQueues.Remove(nChatQueueID);
			}
		}

		#endregion

		#region AddOperatorToQueue

		public ChatQueue AddOperatorToQueue(
			int queueID,
			Operator op)
		{
			ChatQueue q = null;
			
			lock(m_htChatQueues.SyncRoot) {
				q = m_htChatQueues[queueID] as ChatQueue;

				// An unknown queue throws here. RemoveOperatorFromQueue instead ignores an unknown
				// queue.
				if( q == null )
					throw( new Exception( "Invalid queue ID: " + queueID ) );

				// The operator is registered under this site's ID, and the queue is returned to
				// the caller.
				q.AddOperator(m_nSiteID, op);
			}
			return(q);
		}

		#endregion

		#region RemoveOperatorFromQueue

		public void RemoveOperatorFromQueue(
			int queueID,
			Operator op)
		{
			lock(m_htChatQueues.SyncRoot) {
				// Update Our Queue
				ChatQueue q = (ChatQueue)m_htChatQueues[queueID];
				// An unknown queue is skipped without error.
				if (q != null)
					q.RemoveOperator(m_nSiteID, op);
			}
		}

		#endregion

		#region GetChatQueueImage

		public byte[] GetChatQueueImage(int nQueueID)
		{
			byte[] result = null;
			
			lock(m_htChatQueues.SyncRoot) {
				ChatQueue q = (ChatQueue)m_htChatQueues[nQueueID];
				// An unknown queue throws ArgumentException, as in the lookups below.
				if (q == null)
					throw (new ArgumentException("Method handed a invalid queue ID: " + nQueueID.ToString(), "queueID"));

				result = q.StatusImage;
			}

			return result;
		}

		#endregion

		#region NumOperatorsOnlineInQueue

		public int NumOperatorsOnlineInQueue(int queueID)
		{
			int result = 0;

			lock (m_htChatQueues.SyncRoot) {
				ChatQueue q = (ChatQueue)m_htChatQueues[queueID];
				if (q == null)
					throw (new ArgumentException("Method handed a invalid queue ID: " + queueID.ToString(), "queueID"));

				// Read under the site lock only. The count itself comes from the queue.
				result = q.OperatorsOnline;
			}

			return result;
		}

		#endregion

		#region GetQueueSurveyForm

		public SurveyForm GetQueueSurveyForm(int queueID, ChatSurveyType type)
		{
			SurveyForm result;
			
			lock(m_htChatQueues.SyncRoot) {
				ChatQueue q = m_htChatQueues[queueID] as ChatQueue;
				
				if (q == null)
					throw (new ArgumentException("Method handed a invalid queue ID: " + queueID.ToString(), "queueID"));

				// Each survey type is resolved by the queue.
				result = q.GetSurveyForm(type);
			}

			return (result);
		}

		#endregion

		#region GetChatStyle

		/// <summary>
		/// Returns the ChatStyle stored with the given queue.
		/// </summary>
		/// <param name="nQueueID">The queue whose ChatStyle has been requested.</param>
		/// <returns>The ChatStyle for the queue.</returns>
		public string GetChatStyle(int nQueueID)
		{
			string result;
			
			lock(m_htChatQueues.SyncRoot) {
				ChatQueue q = m_htChatQueues[nQueueID] as ChatQueue;
				
				if (q == null)
					throw (new ArgumentException("Method handed a invalid queue ID: " + nQueueID, "nQueueID"));

				// Returns whatever style string the queue holds.
				result = q.ChatStyle;
			}

			return result;
		}

		#endregion

		#region GetChatQueue

		public ChatQueue GetChatQueue(int queueID)
		{
			// Returns null for an unknown queue, unlike the getters above that throw.
			ChatQueue result = null;
			
			lock(m_htChatQueues.SyncRoot) {
				result = (ChatQueue)m_htChatQueues[queueID];
			}

			return result;
		}

		#endregion

		#endregion
	}
}
