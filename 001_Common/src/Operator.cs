using System.Data;
using System;
using System.Collections;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// A representation of an operator.  They have an ID, a login name, account,
	/// availability status, and security context.
	/// </summary>
	public class Operator
	{
		// M E M B E R     V A R I A B L E S
		private int m_nOperatorID = 0;						// the operators unique id
		/// <summary>
		/// Previous IM flag. It is written only by the IMAvail setter and read only by the trace
		/// output in both setters.
		/// </summary>
		private bool m_bPrevIMAvail = false;
		private bool m_bIMAvail = false;					// whether the operator can receive chats or not
		private OperatorAvailability m_eAvail;
		private OperatorAvailability m_ePrevAvail;

		/// <summary>
		/// Set once when the object is created. The setters log it but never refresh it.
		/// </summary>
		private System.DateTime	m_dtTimestamp = DateTime.Now;

		private bool	m_bIsAccountAdmin;					// whether the operator have certen Account Administrator privilegies
		private string	m_sOperatorName;					// The login name the operator uses to connect
		private int m_nAccountID;							// The ID of the Account with which this Operator is associated
		private string m_sAccountName;						// The name of the Account with which this Operator is associated

		private BitArray m_baFlags;
		private Hashtable m_htOriginalActiveQueuesAndSites = new Hashtable();		// A hashtable of queues in which the operator is actively taking chats before operator suspended own activity ('Suspend this queue')
		/// <summary>
		/// Created in both constructors, keyed by site ID. Every method below locks its SyncRoot
		/// before reading or changing it.
		/// </summary>
		private Hashtable m_htSiteSecurityContexts;			// A hashtable of security contextes for sites

		/// <summary>
		/// Guid.Empty means no client GUI is recorded. Both constructors leave it at that value.
		/// </summary>
		private System.Guid m_guidClientGui = System.Guid.Empty;			// the GUID of the gui that represents his client gui (so that we can handle crashed pocket pc clients)
		
		// D E L E G A T E S

		public delegate void ActiveQueueStatusChangedEventHandler(
				object sender,
				ActiveQueueStatusChangedEventArgs args);
		public delegate void OperatorAvailabilityChangedEventHandler(
			object sender, EventArgs args);
		public delegate void OperatorIMAvailChangedEventHandler(
			object sender, EventArgs args);
		public delegate void NewChatSegmentEventHandler(
			object sender, NewChatSegmentsEventArgs args);
		public delegate void NotifyClientGuiOfOperatorStatusChangeEventHandler(
			object sender, NotifyClientGuiOfOperatorStatusChangeEventArgs args);
		
		// N O T I F I C A T I O N   E V E N T S

		public event ActiveQueueStatusChangedEventHandler ActiveQueueStatusChanged;
		public event OperatorAvailabilityChangedEventHandler OperatorAvailabilityChanged; // Availability Changed
		public event OperatorIMAvailChangedEventHandler OperatorIMAvailChanged; // IM Avail Changed
		public event NewChatSegmentEventHandler NewChatSegments; // New chat segment added to a session
		public event NotifyClientGuiOfOperatorStatusChangeEventHandler NotifyClientGuiOfOperatorStatusChange;	// Notify the client so the gui will update.

		private void OnActiveQueueStatusChanged(ActiveQueueStatusChangedEventArgs args)
		{
			// Handlers run synchronously on the calling thread. Some callers raise these while
			// still holding a lock.
			if (ActiveQueueStatusChanged != null)
				ActiveQueueStatusChanged(this, args);
		}

		private void OnOperatorAvailabilityChanged()
		{
			if (OperatorAvailabilityChanged != null)
				OperatorAvailabilityChanged(this, new EventArgs());
		}

		private void OnOperatorIMAvailChanged()
		{
			if (OperatorIMAvailChanged != null)
				OperatorIMAvailChanged(this, new EventArgs());
		}

		private void OnNewChatSegment(NewChatSegmentsEventArgs args)
		{
			if (NewChatSegments != null)
				NewChatSegments(this, args);
		}

		private void OnNotifyClientGuiOfOperatorStatusChange(NotifyClientGuiOfOperatorStatusChangeEventArgs args)
		{
			if (NotifyClientGuiOfOperatorStatusChange != null)
				NotifyClientGuiOfOperatorStatusChange(this, args);
		}

		#region Operator Secure Context Accessor Methods

		/// <summary>
		/// Carries the queue and the new state. SigningIn is the bActive value passed to
		/// UpdateOperatorActiveQueueSCStatus.
		/// </summary>
		public sealed class ActiveQueueStatusChangedEventArgs :	EventArgs
		{
			public readonly bool SigningIn;
			public readonly int QueueID;

			public ActiveQueueStatusChangedEventArgs(bool bSigningIn,
				int nQueueID)
			{
				SigningIn = bSigningIn;
				QueueID = nQueueID;
			}
		}

		#region AddSiteSecurityContext

		/// <summary>
		/// Returns the existing context when the site is already present. In that case bIsSiteAdmin
		/// is ignored and the stored admin flag stays as it was.
		/// </summary>
		public SiteSecurityContext AddSiteSC(int nSiteID, bool bIsSiteAdmin)
		{
			SiteSecurityContext siteSC;
			
			lock(m_htSiteSecurityContexts.SyncRoot) {
				// Double check to see if the site is actually already in our site list
				// and if it is, we don't need to do anything.

				siteSC = (SiteSecurityContext)m_htSiteSecurityContexts[nSiteID];
				if (siteSC == null) {
					siteSC = new SiteSecurityContext(nSiteID, bIsSiteAdmin);
					m_htSiteSecurityContexts.Add(nSiteID, siteSC);
				}
			}
			
			return siteSC;
		}

		#endregion

		#region RemoveSiteSecurityContext

		/// <summary>
		/// Removing a site that is not present does nothing. Removing a site also drops every queue
		/// context held under it.
		/// </summary>
		public void RemoveSiteSC(int nSiteID)
		{
			lock(m_htSiteSecurityContexts.SyncRoot) {
				m_htSiteSecurityContexts.Remove(nSiteID);
			}

		}

		#endregion

		#region AddQueueSecurityContext

		/// <summary>
		/// Creates the site context on demand. bIsSiteAdmin only takes effect when the site is
		/// created here.
		/// </summary>
		public void AddQueueSC(int nSiteID, int nQueueID, bool bIsSiteAdmin, bool bOperatorActiveInQueue)
		{
			lock(m_htSiteSecurityContexts.SyncRoot) {
				SiteSecurityContext siteSC = (SiteSecurityContext)m_htSiteSecurityContexts[nSiteID];
				if (siteSC == null) {
					// AddSiteSC takes the same SyncRoot again. Monitor locks are re-entrant, so
					// this does not block.
					siteSC = this.AddSiteSC(nSiteID, bIsSiteAdmin);
				}

				siteSC.AddQueueSC(m_nOperatorID, nQueueID, bOperatorActiveInQueue);
			}
		}

		#endregion

		#region RemoveQueueSecurityContext

		/// <summary>
		/// An unknown site throws ArgumentException.
		/// </summary>
		public void RemoveQueueSC(int nSiteID, int nQueueID)
		{
			lock(m_htSiteSecurityContexts.SyncRoot) {
				SiteSecurityContext siteSC = (SiteSecurityContext)m_htSiteSecurityContexts[nSiteID];
				if (siteSC == null) 
					throw(new ArgumentException("Invalid Site ID: " + nSiteID, "siteID"));

				siteSC.RemoveQueueSC(nQueueID);
			}
		}

		#endregion

		#region UpdateOperatorActiveQueueSCStatus

		/// <summary>
		/// Returns true only when the site context reports an actual change, and the event fires
		/// only then. It fires while the site lock is still held.
		/// </summary>
		public bool UpdateOperatorActiveQueueSCStatus(int nSiteID, int nQueueID, bool bActive)
		{
			bool bResult = false;
			
			lock(m_htSiteSecurityContexts.SyncRoot) {
				SiteSecurityContext siteSC = m_htSiteSecurityContexts[nSiteID] as SiteSecurityContext;
				if (siteSC == null) 
					throw(new ArgumentException("Invalid Site ID: " + nSiteID, "siteID"));

				bResult = siteSC.UpdateOperatorActiveInQueue(nQueueID, bActive);
				
				// Trigger notification if something changed
				if (bResult) 
					OnActiveQueueStatusChanged(
						new ActiveQueueStatusChangedEventArgs(bActive, nQueueID));
			}
			
			return bResult;
		}

		#endregion

		#region IsActiveInQueue

		/// <summary>
		/// An unknown site throws ArgumentException, while the permission checks below return
		/// false.
		/// </summary>
		public bool IsActiveInQueue(int nSiteID, int nQueueID)
		{
			bool bResult = false;
			
			lock(m_htSiteSecurityContexts.SyncRoot) {
				SiteSecurityContext siteSC = m_htSiteSecurityContexts[nSiteID] as SiteSecurityContext;
				if (siteSC == null) 
					throw(new ArgumentException("Invalid Site ID: " + nSiteID, "siteID"));
				
				bResult = siteSC.OperatorActiveInQueue(nQueueID);
			}

			return bResult;
		}

		#endregion

			#region GetQueueIDs
		/// <summary>
		/// Gets the IDs of all the queues associated with the operator.
		/// </summary>
		/// <param name="siteID">The Site ID.</param>
		/// <returns></returns>
		public ArrayList GetQueueIDs(int siteID)
		{
			// An unknown site yields an empty list rather than an exception.
			ArrayList result = new ArrayList();
			
			lock (m_htSiteSecurityContexts.SyncRoot)
			{
				SiteSecurityContext oSiteSecurityContext = 
					m_htSiteSecurityContexts[siteID] as SiteSecurityContext;

				if (oSiteSecurityContext != null)
				{
					foreach (DictionaryEntry entry in oSiteSecurityContext.QueueSecurityContexts)
						result.Add((int)entry.Key);
				}
			}

			return result;
		}
			#endregion

		
		#endregion

		public System.DateTime Timestamp { get { return m_dtTimestamp; } }

		public System.Guid ClientGuiGuid { get { return m_guidClientGui; } set { m_guidClientGui = value; } }

		/// <summary>
		/// The getter returns the stored table itself, not a copy. The locks cover only reading or
		/// replacing the reference, not later use of the table.
		/// </summary>
		public Hashtable OriginalActiveQueueSiteIDs
		{
			get
			{
				Hashtable htResult;

				lock (m_htOriginalActiveQueuesAndSites.SyncRoot)
				{
					htResult = m_htOriginalActiveQueuesAndSites;
				}

				return htResult;
			}

			set
			{
				lock (m_htOriginalActiveQueuesAndSites.SyncRoot)
				{
					m_htOriginalActiveQueuesAndSites = value;
				}
			}
		}

		/// <summary>
		/// Builds a new map from queue ID to site ID for active queues only. Hashtable.Add throws
		/// if the same queue ID is active under two sites.
		/// </summary>
		public Hashtable ActiveQueueSiteIDs
		{
			get
			{
				Hashtable htResult = new Hashtable();

                lock (m_htSiteSecurityContexts.SyncRoot)
				{
					foreach (SiteSecurityContext siteSC in m_htSiteSecurityContexts.Values)
					{
						foreach (QueueSecurityContext qsc in siteSC.QueueSecurityContexts.Values)
						{
                            if (qsc.ActiveInQueue)
                                htResult.Add(qsc.QueueID, siteSC.SiteID);
						}
					}
				}

				return htResult;
			}
		}

		/// <summary>
		/// A new snapshot list on each call. A queue ID active under two sites appears twice.
		/// </summary>
		public ArrayList ActiveQueueIDs
		{
			get
			{
				ArrayList arrResult = new ArrayList();

                lock (m_htSiteSecurityContexts.SyncRoot)
				{
					foreach (SiteSecurityContext siteSC in m_htSiteSecurityContexts.Values)
					{
						foreach (QueueSecurityContext qsc in siteSC.QueueSecurityContexts.Values)
						{
							if (qsc.ActiveInQueue)
								arrResult.Add(qsc.QueueID);
						}
					}
				}

				return arrResult;
			}
		}

		/// <summary>
		/// The account ID for this Operator.
		/// </summary>
		public int AccountID
		{
 			get { return m_nAccountID; }
		}

		/// <summary>
		/// The account name associated with this operator.
		/// </summary>
		public string AccountName
		{
			get
			{
				string sResult;

				// Locks on the string instance itself, so a null account name makes this throw
				// ArgumentNullException.
				lock (m_sAccountName)
				{
					sResult = m_sAccountName;
				}
				
				return sResult;
			}
		}

		/// <summary>
		/// The previous availablity used to keep track if the availability the operator sets when signing off
		/// For instance if an operator signs of during lunch we want to keep track of this.
		/// </summary>
		public OperatorAvailability PrevAvailability
		{
			get
			{
				return m_ePrevAvail;
			}
		}

		public string NameAndAvailability
		{
			get
			{
				string sResult;

				// Same rule here: the operator name must be non-null for the lock.
				lock (m_sOperatorName)
				{
					// Offline, Initializing, Deleted, NewOperator and any other value all show as
					// "(Offline)". For example, a login "op1" at OutForLunch gives "op1 (Lunch)".
					switch (m_eAvail)
					{
						case OperatorAvailability.Online:
							sResult = string.Format("{0}", m_sOperatorName);
							break;

						case OperatorAvailability.Away:
							sResult = string.Format("{0} (Away)", m_sOperatorName);
							break;

						case OperatorAvailability.BackInFive:
							sResult = string.Format("{0} (Back In 5)", m_sOperatorName);
							break;

						case OperatorAvailability.OutForLunch:
							sResult = string.Format("{0} (Lunch)", m_sOperatorName);
							break;
							
						default:
							sResult = string.Format("{0} (Offline)", m_sOperatorName);
							break;
					}
				}

				return sResult;
			}
		}

		/// <summary>
		/// The availability of this operator.
		/// </summary>
		public OperatorAvailability Availability
		{
			get
			{
				OperatorAvailability eResult;

				// The setter takes the same lock(this), so readers never see a value mid-change.
				lock (this)
				{
					eResult = m_eAvail;
				}

				return eResult;
			}

			set
			{
				// Lock
				lock (this)
				{
					// No change in value, do nothing.
					if (value == m_eAvail)
						return;

					// Make change.
					m_ePrevAvail = m_eAvail;
					m_eAvail = value;

					// Trace string for debugging...
					System.Diagnostics.Trace.WriteLine(
						string.Format("Operator.Availability - Changing '{0}' From {1} / {2}  to  {3} / {4} - Timestamp:  {5}",
						OperatorLogin,
						m_bPrevIMAvail ? "IM available" : "IM not available",
						m_ePrevAvail.ToString(),
						m_bIMAvail ? "IM available" : "IM not available",
						m_eAvail.ToString(),
						m_dtTimestamp.ToString()));

					// Raise the event
					OnOperatorAvailabilityChanged();
				}
			}
		}

		public bool Online
		{
			get
			{
				// Away, BackInFive and OutForLunch all count as online here. This reads the field
				// without taking the lock.
				return !(OperatorAvailability.Offline == m_eAvail ||
					OperatorAvailability.Initializing == m_eAvail ||
					OperatorAvailability.Deleted == m_eAvail ||
					OperatorAvailability.NewOperator == m_eAvail);
			}
		}

		/// <summary>
		/// The ID of this operator.
		/// </summary>
		public int OperatorID
		{
			get { return m_nOperatorID; }
		}

		/// <summary>
		/// The IM availability of this operator.
		/// </summary>
		public bool IMAvail
		{
			get
			{
				// True only when the flag is set and availability is exactly Online. An operator
				// who is Away reports false even with the flag set.
				return m_bIMAvail && m_eAvail == OperatorAvailability.Online;
			}

			set
			{
				// Lock
				lock (this)
				{
					// No change in value, do nothing.
					if (value == m_bIMAvail)
						return;

					// Make change.
					m_bPrevIMAvail = m_bIMAvail;
					m_bIMAvail = value;

					// Trace string for debugging...
					System.Diagnostics.Trace.WriteLine(
						string.Format("Operator.IMAvail - Changing '{0}' From {1} / {2}  to  {3} / {4} - Timestamp:  {5}",
						OperatorLogin, 
						m_bPrevIMAvail ? "IM available" : "IM not available", 
						m_ePrevAvail.ToString(),
						m_bIMAvail ? "IM available" : "IM not available", 
						m_eAvail.ToString(),
						m_dtTimestamp.ToString()));

					// Raise the event
					OnOperatorIMAvailChanged();
				}
			}
		}

		/// <summary>
		/// Wether this operator has account administrator permissions or not.
		/// </summary>
		public bool IsAccountAdmin
		{
			get { return m_bIsAccountAdmin; }
			set { m_bIsAccountAdmin = value; }
		}

		/// <summary>
		/// The login name of this operator.
		/// </summary>
		public string OperatorLogin
		{
			get { return m_sOperatorName; }
			set { m_sOperatorName = value; }
		}

		/// <summary>
		/// A list of IDs for Sites accessible to this operator.
		/// </summary>
		public ArrayList AuthorizedSiteIDs
		{
			get
			{
				ArrayList arrResult = new ArrayList();

				lock (m_htSiteSecurityContexts.SyncRoot)
				{
					// Hashtable gives no order, so site IDs come back in no particular order.
					foreach (DictionaryEntry entry in m_htSiteSecurityContexts)
						arrResult.Add((int)entry.Key);
				}

				return arrResult;
			}
		}

		/// <summary>
		/// A list of queues accessible to this operator.
		/// </summary>
		public ArrayList AuthorizedQueuesInfo
		{
			get
			{
				// One entry per site and queue pair, with that queue's active flag.
				ArrayList arrResult = new ArrayList();
				DictionaryEntry entry;
				SiteSecurityContext oSSC;
				OperatorQueueInfo oqi;

                lock (m_htSiteSecurityContexts.SyncRoot)
				{
                    IDictionaryEnumerator iter = m_htSiteSecurityContexts.GetEnumerator();
					while (iter.MoveNext())
					{
                        entry = (DictionaryEntry)iter.Current;
                        oSSC = (SiteSecurityContext)entry.Value;
                        foreach (DictionaryEntry innerEntry in oSSC.QueueSecurityContexts)
						{
                            oqi = new OperatorQueueInfo();
							oqi.SiteID = (int)entry.Key;
							oqi.QueueID = (int)innerEntry.Key;
							oqi.ActiveInQueue = ((QueueSecurityContext)innerEntry.Value).ActiveInQueue;
							arrResult.Add(oqi);
						}
					}
				}

				return arrResult;
			}
		}

		/// <summary>
		/// A list of queue IDs accessible to this operator.
		/// </summary>
		public ArrayList AuthorizedQueueIDs
		{
			get 
			{
				ArrayList arrResult = new ArrayList();

                lock (m_htSiteSecurityContexts.SyncRoot)
				{
					// A queue ID held under two sites is listed twice.
					foreach (SiteSecurityContext oSSC in m_htSiteSecurityContexts.Values)
					{
						foreach (int nQueueID in oSSC.QueueSecurityContexts.Keys)
							arrResult.Add(nQueueID);
					}
				}

				return arrResult;
			}
		}

		/// <summary>
		/// Constructs a new operator.
		/// </summary>
		/// <param name="nOperatorID">The operator's ID.</param>
		/// <param name="bIMAvail">Operator's IM availability.</param>
		/// <param name="nAccountID">The ID of the account this operator is associated with.</param>
		/// <param name="sAccountName">The name of the account this operator is associated with.</param>
		/// <param name="bIsAccountAdmin">Wether the operataor has accounat admin privileges or not.</param>
		/// <param name="sOperatorLogin">The operator's login.</param>
   	public Operator(
			int nOperatorID, 
			bool bIMAvail,
			int nAccountID,
			string sAccountName,
			bool bIsAccountAdmin,
			string sOperatorLogin)
		{
			m_nOperatorID = nOperatorID;
			m_bPrevIMAvail = false;
			m_bIMAvail = bIMAvail;
			m_nAccountID = nAccountID;
			m_sAccountName = sAccountName;
			m_bIsAccountAdmin = bIsAccountAdmin;
			
			m_sOperatorName = sOperatorLogin;
			
			m_guidClientGui = System.Guid.Empty;

			// Both start as Initializing, so Online is false until Availability is set.
			m_ePrevAvail = OperatorAvailability.Initializing;
			m_eAvail = OperatorAvailability.Initializing;
			
			m_baFlags = new BitArray(32);
			m_htSiteSecurityContexts = new Hashtable();
   	}

		/// <summary>
		/// Constructs a new operator.
		/// </summary>
		/// <param name="nOperatorID">The operator's ID.</param>
		/// <param name="eAvail">Operator's availability.</param>
		/// <param name="ePrevAvail">Operator's previous availability.</param>
		/// <param name="bIMAvail">Operator's IM availability.</param>
		/// <param name="nAccountID">The ID of the account this operator is associated with.</param>
		/// <param name="sAccountName">The name of the account this operator is associated with.</param>
		/// <param name="bIsAccountAdmin">Wether the operataor has accounat admin privileges or not.</param>
		/// <param name="sOperatorLogin">The operator's login.</param>
		public Operator(
			int nOperatorID, 
			OperatorAvailability eAvail,
			OperatorAvailability ePrevAvail,
			bool bIMAvail,
			int nAccountID,
			string sAccountName,
			bool bIsAccountAdmin,
			string sOperatorLogin)
		{
			// This overload takes availability as given and leaves m_guidClientGui at its field
			// default, Guid.Empty.
			m_nOperatorID = nOperatorID;
			m_bPrevIMAvail = false;
			m_bIMAvail = bIMAvail;
			m_nAccountID = nAccountID;
			m_sAccountName = sAccountName;
			m_bIsAccountAdmin = bIsAccountAdmin;
			
			m_sOperatorName = sOperatorLogin;

			m_ePrevAvail = ePrevAvail;
			m_eAvail = eAvail;
			
			m_baFlags = new BitArray(32);
			m_htSiteSecurityContexts = new Hashtable();
		}

		/// <summary>
		/// Overridden ToString method;
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return NameAndAvailability;
		}

		/// <summary>
		/// Notify the operator's client GUI of a change so that it will update it's UI
		/// </summary>
		public void NotifyOperatorStatusChange(DataTable dtOperatorStatus)
		{
			// Raises the event synchronously. Nothing is stored on the operator.
			OnNotifyClientGuiOfOperatorStatusChange(
				new NotifyClientGuiOfOperatorStatusChangeEventArgs(dtOperatorStatus));
		}

		#region HasQueueSCPermissions

		public bool HasQueueSCPermissions(int nSiteID, int nQueueID)
		{
			// An unknown site gives false here rather than the ArgumentException that
			// IsActiveInQueue throws.
			bool bResult = false;

			lock (m_htSiteSecurityContexts.SyncRoot)
			{
				SiteSecurityContext siteSC = m_htSiteSecurityContexts[nSiteID] as SiteSecurityContext;
				if (siteSC != null)
				{
					if (siteSC.HasQueuePermissions(nQueueID))
						bResult = true;
				}
			}
			
			return bResult;
		}

		#endregion

			#region HasQueueSCPermissions (Without Site Specified)

		public bool HasQueueSCPermissions(int nQueueID)
		{
			// Searches every site and stops at the first that grants the queue.
			bool bResult = false;
			
			lock (m_htSiteSecurityContexts.SyncRoot)
			{
				foreach (SiteSecurityContext oSiteSecurityContext 
					in m_htSiteSecurityContexts.Values)
				{
					if (oSiteSecurityContext.HasQueuePermissions(nQueueID))
					{
						bResult = true;
						break;
					}
				}

			}
			
			return bResult;
		}

			#endregion

		#region IsSiteAdmin

		public bool IsSiteAdmin(int nSiteID)
		{
			// An unknown site counts as not admin.
			bool bResult = false;

			lock (m_htSiteSecurityContexts.SyncRoot)
			{
				SiteSecurityContext siteSC = (SiteSecurityContext)m_htSiteSecurityContexts[nSiteID];
				if (siteSC != null)
				{
					if (siteSC.IsSiteAdmin)
						bResult = true;
				}
			}

			return bResult;
		}

		#endregion

		#region NotifyNewChatSegments

        /// <summary>
        /// A New chat segment has been created
        /// </summary>
        /// <param name="arSegs"></param>
        /// <param name="dtSurveys"></param>
		public void NotifyNewChatSegments(
			ArrayList arSegs,
			DataTable dtSurveys)
		{
			// Raises the event synchronously on the calling thread.
			OnNewChatSegment(
				new NewChatSegmentsEventArgs(arSegs, dtSurveys));
		}

		#endregion

		#region HasSitePermissions

		public bool HasSitePermissions(ArrayList arSiteIDsToCompare)
		{
			// True if any listed site ID is authorized. An empty list gives false. Every element
			// must be a boxed int, or the foreach cast throws.
			bool bResult = false;
			
			lock (m_htSiteSecurityContexts.SyncRoot)
			{
				foreach (int nSiteID in arSiteIDsToCompare)
				{
					if (m_htSiteSecurityContexts.ContainsKey(nSiteID))
					{
						bResult = true;
						break;
					}
				}
			}
			
			return bResult;
		}
		#endregion

		#region Deleted

		/// <summary>
		/// This operator has been deleted
		/// </summary>
		public void Deleted()
		{
			// The operator has been deleted...
			this.Availability = OperatorAvailability.Deleted;
		}

		#endregion

		#region Nested Event Args Classes

		public sealed class NewChatSegmentsEventArgs: EventArgs
		{
			/// <summary>
			/// Public mutable fields, so handlers share the same list and table.
			/// </summary>
			public ArrayList Segments;
			public DataTable Surveys;

			public NewChatSegmentsEventArgs(ArrayList arSegs, DataTable dtSurveys)
			{
				Segments = arSegs; 
				Surveys = dtSurveys;
			}
		}


		public sealed class NotifyClientGuiOfOperatorStatusChangeEventArgs: EventArgs
		{
			public readonly DataTable OperatorStatusTable;

			public NotifyClientGuiOfOperatorStatusChangeEventArgs(DataTable dt)
			{
				this.OperatorStatusTable = dt;
			}
		}

		#endregion
	
		}


}
