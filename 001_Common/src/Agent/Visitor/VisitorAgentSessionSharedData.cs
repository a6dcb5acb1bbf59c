/*
 * Tracks one visitor session for sending over WCF: its IDs, start and end times, timeout flag and
 * the state of chat invitations. The constructor stamps the start time in UTC and marks the
 * session as having no invite and no inviting operator. InviteVisitorToChat, InviteAccepted and
 * InviteDeclined move InviteStatus between its states, and setting IsTimedOut to true records the
 * end time. Most properties have private setters, so apart from the settable ones, state changes
 * only through these methods or through deserialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenvaLio.SightMax.Agent.Visitor
{
	[DataContract(Namespace = "FenvaLio.SightMax.Agent.Visitor")]
	[Serializable]
	public class VisitorAgentSessionSharedData : IExtensibleDataObject
	{
		/// <summary>
		/// Numbered explicitly so the integer values stay stable on the wire; None is the zero
		/// value a new session starts with.
		/// </summary>
		[DataContract(Namespace = "FenvaLio.SightMax.Agent.Visitor")]
		public enum ChatInviteStatus : int
		{
			[EnumMember]
			None = 0,
			[EnumMember]
			Invited = 1,
			[EnumMember]
			Accepted = 2,
			[EnumMember]
			Declined = 3
		};

		#region Instance variables
		private int _dataBaseID;
		private int _previousvisits;
		private Guid _sessionID;
		private Guid _parentVisitorBrowserID;
		private bool _isTimedOut;
		private DateTime _startTime;
		private DateTime _endTime;
		private long _ticksSinceStart;
		private int _numberOfPreviousChatInvites;
		private int _lastOperatorToInvite;
		private ChatInviteStatus _inviteStatus;
		/// <summary>
		/// Created empty by the constructor, but the public setter can replace it with any list,
		/// null included.
		/// </summary>
		private List<int> _endedRuntimedChatIDs;
		private int _websiteID;


		private int _queueID;
		private bool _lastInviteIsTextInvite;
		#endregion
		/// <summary>
		/// The database ID starts at 0 and the end time at DateTime.MinValue, which stands for "not
		/// ended" until IsTimedOut is set; previous visits and the text-invite flag stay at their
		/// defaults of 0 and false.
		/// </summary>
		public VisitorAgentSessionSharedData( Guid parentVisitorBrowserID, Guid sessionID, int websiteID, int queueID )
		{
			_parentVisitorBrowserID = parentVisitorBrowserID;
			_dataBaseID = 0;
			_sessionID = sessionID;
			_websiteID = websiteID;
			_isTimedOut = false;
			_ticksSinceStart = 0;
			_startTime = DateTime.UtcNow;
			_endTime = DateTime.MinValue;
			_numberOfPreviousChatInvites = 0;
			// -1 means no operator has invited this visitor yet, since a real operator ID is not
			// expected to be negative.
			_lastOperatorToInvite = -1;
			_inviteStatus = ChatInviteStatus.None;
			_endedRuntimedChatIDs = new List<int>();
			_queueID = queueID;
		}

		/// <summary>
		/// Call this method to indicate that the operator as invited the visitor to chat
		/// </summary>
		/// <param name="operatorID"></param>
		public void InviteVisitorToChat( int operatorID )
		{
			// Each invite replaces the last inviter and raises the count, so after two invites by
			// operators 5 and 7, LastOperatorToInvite is 7 and NumberOfPreviousChatInvites is 2; a
			// new invite resets any earlier Accepted or Declined to Invited.
			_lastOperatorToInvite = operatorID;
			++_numberOfPreviousChatInvites;
			_inviteStatus = ChatInviteStatus.Invited;
		}
		/// <summary>
		/// Nothing here checks that an invite is outstanding, so calling this from None or Declined
		/// still sets Accepted.
		/// </summary>
		public void InviteAccepted()
		{
			_inviteStatus = ChatInviteStatus.Accepted;
		}
		public void InviteDeclined()
		{
			_inviteStatus = ChatInviteStatus.Declined;
		}
		#region Public Properties

		[DataMember]
		public List<int> EndedRuntimedChatIDs
		{
			get { return _endedRuntimedChatIDs; }
			set { _endedRuntimedChatIDs = value; }
		}
		[DataMember(IsRequired = true)]
		public int WebsiteID
		{
			get { return _websiteID; }
			private set { _websiteID = value; }
		}
		[DataMember(IsRequired = true)]
		public int QueueID
		{
			get { return _queueID; }
			set { _queueID = value; }
		}
		[DataMember(IsRequired = true)]
		public int DataBaseID
		{
			get { return _dataBaseID; }
			set { _dataBaseID = value; }
		}
		[DataMember(IsRequired = true)]
		public Guid SessionID
		{
			get { return _sessionID; }
			private set { _sessionID = value; }
		}
		[DataMember(IsRequired = true)]
		public bool IsTimedOut
		{
			get { return _isTimedOut; }
			set
			{
				// End timers
				_isTimedOut = value;
				// Every set to true stamps the current UTC time again, while setting false keeps
				// the earlier end time rather than clearing it.
				if ( _isTimedOut )
				{
					_endTime = DateTime.UtcNow;
				}
			}
		}
		[DataMember(IsRequired = true)]
		public long TicksSinceStart
		{
			get { return _ticksSinceStart; }
			// Nothing in this type computes this value; it only stores whatever the caller
			// assigns.
			set { _ticksSinceStart = value; }
		}
		[DataMember(IsRequired = true)]
		public DateTime StartTime
		{
			get { return _startTime; }
			private set { _startTime = value; }
		}
		/// <summary>
		/// Unlike StartTime this member is optional, so a message without it leaves the end time at
		/// DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime EndTime
		{
			get { return _endTime; }
			private set { _endTime = value; }
		}
		[DataMember(IsRequired = true)]
		public Guid ParentVisitorBrowserID
		{
			get { return _parentVisitorBrowserID; }
			private set { _parentVisitorBrowserID = value; }
		}
		[DataMember]
		public int NumberOfPreviousChatInvites
		{
			get { return _numberOfPreviousChatInvites; }
			private set { _numberOfPreviousChatInvites = value; }
		}
		[DataMember]
		public int LastOperatorToInvite
		{
			get { return _lastOperatorToInvite; }
			private set { _lastOperatorToInvite = value; }
		}
		[DataMember(IsRequired = true)]
		public ChatInviteStatus InviteStatus
		{
			get { return _inviteStatus; }
			private set { _inviteStatus = value; }
		}
		[DataMember(IsRequired = true)]
		public int PreviousVisits
		{
			get { return _previousvisits; }
			set { _previousvisits = value; }
		}

		[DataMember]
		public bool LastInviteIsTextInvite
		{
			get { return _lastInviteIsTextInvite; }
			set { _lastInviteIsTextInvite = value; }
		}
		#endregion
		[System.ComponentModel.Browsable(false)]
		[field: NonSerialized]
		public ExtensionDataObject ExtensionData { get; set; }

	}
}
