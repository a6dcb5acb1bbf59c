namespace FenvaLio.SightMax
{
	/// <summary>
	/// Security permissions for an operator for a particular queue.
	/// </summary>
	public class QueueSecurityContext
	{
		#region Member Variables

		private int			m_nOperatorID;		// The ID of the operator for whom this context applies
		private int			m_nQueueID;			// The ID of the queue to which this context applies
		private bool		m_bActiveInQueue;	// Whether the operator is actively taking session from the queue or not

		#endregion

		#region Constructor(s)

		public QueueSecurityContext(
			int nOperatorID, 
			int nQueueID, 
			bool bActiveInQueue)
		{
			m_nOperatorID		= nOperatorID;
			m_nQueueID			= nQueueID;
			m_bActiveInQueue	= bActiveInQueue;
		}

		/// <summary>
		/// Copies the queue ID and active flag only. m_nOperatorID keeps its default of 0.
		/// </summary>
		public QueueSecurityContext(QueueSecurityContext qsc)
		{
			m_nQueueID			= qsc.QueueID;
			m_bActiveInQueue	= qsc.ActiveInQueue;
		}

		#endregion

		#region Accessors {get{}, set{}}

		#region QueueID

		public int QueueID
		{
			get{ return (m_nQueueID); }
		}

		#endregion

		#region ActiveInQueue

		/// <summary>
		/// Setting this directly raises none of the Operator events.
		/// </summary>
		public bool ActiveInQueue
		{
			get{ return (m_bActiveInQueue); }
			set{ m_bActiveInQueue = value; }
		}

		#endregion

		#endregion
	}
}
