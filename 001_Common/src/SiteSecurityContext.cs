using System;
using System.Collections;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// A class containing security information for a specific site, for a specific operator.
	/// </summary>
	public class SiteSecurityContext
	{
		private int					m_nSiteID;
		private BitArray			m_PermissionFlags;
		/// <summary>
		/// Maps queue ID to its QueueSecurityContext. Every read and write of this table takes a
		/// lock on its SyncRoot, so calls from different threads don't interleave.
		/// </summary>
		private Hashtable			m_htQueueSecurityContexts;
		private bool				m_bIsSiteAdmin;

		/// <summary>
		/// Creates a new <c>SiteSecurityContext</c> instance.
		/// </summary>
		/// <param name="nSiteID">ID del sitio</param>
		/// <param name="bIsSiteAdmin"><code>true</code> if the user is a site administrator</param>
		public SiteSecurityContext( int nSiteID, bool bIsSiteAdmin )
		{
			m_nSiteID						= nSiteID;
			m_htQueueSecurityContexts		= new Hashtable( );
			m_PermissionFlags				= new BitArray( 32 );
			m_bIsSiteAdmin					= bIsSiteAdmin;
		}

		/// <summary>
		/// Returns <c>true</c> if the operator that owns the security context have access to one of the queues of the site.
		/// </summary>
		/// <param name="nQueueID">ID del queue</param>
		/// <returns><c>true</c> if the operator have permission for this queue, <c>false</c> otherwise</returns>
		public bool HasQueuePermissions( int nQueueID )
		{
			bool	bRet = false;

			lock( m_htQueueSecurityContexts.SyncRoot )
			{
				// Any entry counts as permission, whether or not the operator is active in that
				// queue.
				if ( m_htQueueSecurityContexts.ContainsKey( nQueueID ) )
					bRet = true;
			}
			
			return bRet;
		}

		/// <summary>
		/// Adds the security information of a new queue to this context.
		/// </summary>
		/// <param name="nOperatorID">ID of the operator</param>
		/// <param name="nQueueID">ID of the queue</param>
		/// <param name="bActiveInQueue">Indicates if the operator is active on this queue</param>
		public void AddQueueSC( int nOperatorID, int nQueueID, bool bActiveInQueue )
		{
			// The context is built before the lock is taken, so the lock only covers the table
			// update.
			QueueSecurityContext	qsc = new QueueSecurityContext( nOperatorID, nQueueID, bActiveInQueue );

			lock( m_htQueueSecurityContexts.SyncRoot )
			{
				// Hashtable.Add throws on a duplicate key, so an existing entry is removed first.
				// Adding the same queue twice replaces the earlier context.
				if ( m_htQueueSecurityContexts.ContainsKey( qsc.QueueID ) )
					m_htQueueSecurityContexts.Remove( qsc.QueueID );

				m_htQueueSecurityContexts.Add( qsc.QueueID, qsc );
			}
		}

		/// <summary>Indicates whether the operator is currently active in the given queue.</summary>
		/// <param name="queueID">Queue to be checked</param>
		/// <returns><c>true</c> if the operator is active, <c>false</c> if not</returns>
		/// <exception cref="ArgumentException">If the site does not have a queue matching the ID given</exception>
		public bool OperatorActiveInQueue( int queueID )
		{
			bool bActive = false;

			lock( m_htQueueSecurityContexts.SyncRoot )
			{
				// The indexer gives null for a missing key, and "is" is false for null. An unknown
				// queue therefore raises ArgumentException instead of a null dereference.
				if ( !(m_htQueueSecurityContexts[ queueID ] is QueueSecurityContext) )
					throw new ArgumentException( "Invalid queue ID: " + queueID, "queueID" );
				else
					bActive = ( (QueueSecurityContext) m_htQueueSecurityContexts[ queueID ] ).ActiveInQueue;
			}

			return bActive;
		}

		/// <summary>
		/// Updates the operator's state for a given queue to be active or
		/// inactive.
		/// </summary>
		/// <param name="queueID">Queue to be checked</param>
		/// <param name="bActive">
		/// <c>true</c> if the operator is active, <c>false</c> if not
		/// </param>
		/// <returns>
		/// <c>true</c> if the state changed to the new value, <c>false</c>
		/// otherwise (ie. it was already in the active/inactive state as
		/// given).
		/// </returns>
		/// <exception cref="ArgumentException">
		/// If the site does not have a queue matching the ID given
		/// </exception>
		public bool UpdateOperatorActiveInQueue( int queueID, bool bActive )
		{
			bool bUpdatedState = false;

			lock( m_htQueueSecurityContexts.SyncRoot )
			{
				QueueSecurityContext qsc = m_htQueueSecurityContexts[ queueID ] as QueueSecurityContext;

				if ( qsc == null )
					throw new ArgumentException( "Invalid queue ID: " + queueID, "queueID" );
				else
				{
					// The flag is written, and true returned, only when the value actually
					// changes. Setting the state it already has returns false.
					if ( qsc.ActiveInQueue != bActive )
					{
						qsc.ActiveInQueue = bActive;
						bUpdatedState = true;
					}
				}
			}

			return bUpdatedState;
		}

		/// <summary>
		/// Removes a queue security context from an operator's security context.
		/// </summary>
		/// <param name="nQueueID">ID of the queue</param>
		public void RemoveQueueSC( int nQueueID )
		{
			lock( m_htQueueSecurityContexts.SyncRoot )
			{
				if ( m_htQueueSecurityContexts.ContainsKey( nQueueID ) )
					m_htQueueSecurityContexts.Remove( nQueueID );
			}
		}

		#region Propiedades

		/// <summary>Site ID</summary>
		/// <returns>The operator's site ID that owns this context</returns>
		public int SiteID
		{
			get { return m_nSiteID; }
		}

		/// <summary>Whether the user is a site administrator.</summary>
		/// <returns>The site administrator user flag if this is the security context of an operator.</returns>
		public bool IsSiteAdmin
		{
			get { return m_bIsSiteAdmin; }
		}

		/// <summary>Gets a copy of the operator's queue security context hash.</summary>
		/// <returns>The queue security context hash.</returns>
		public Hashtable QueueSecurityContexts
		{
			get
			{
				// Callers get a separate table filled under the lock, so they can enumerate it
				// while other threads add or remove queues here.
				Hashtable	htRet = new Hashtable( );

				lock( m_htQueueSecurityContexts.SyncRoot )
				{
					foreach( QueueSecurityContext qsc in m_htQueueSecurityContexts.Values )
						htRet.Add( qsc.QueueID, new QueueSecurityContext( qsc ) );
				}

				return htRet;
			}
		}

		#endregion
	}
}
