/*
 * Records one visitor chat request: the request, call queue, visitor agent and session IDs, the
 * chat type, display name and pre-chat survey, plus timing data. The constructor stamps a UTC
 * creation time and takes two PointInTime tick readings. ReportHeartBeatActivity refreshes the
 * heartbeat reading, and PrepareEnqueue turns the time elapsed since creation into
 * TicksFromCreationTillSpooled. Apart from Ended, every property has a private setter, so only the
 * constructor, these two methods or deserialization write them.
 */
using System;
using System.Web.UI.WebControls;
using FenvaLio.SightMax.Utility;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
	/// <summary>
	/// This object contains data per Chat Request made by Visitor Client.
	/// </summary>
	[DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
	[Serializable]
	public class ChatRequestSharedData : IExtensibleDataObject
	{
		#region Member Variables
		private Int32 _chatRequestID;
		private Int32 _callQueueID;
		private ChatType _type;
		private Guid _visitorAgentID;
		private Guid _sessionID;
		private String _chatName;
		private Survey _preChatSurvey;
		private Boolean _ended;
		private DateTime _createdTimestamp;
		private PointInTime _lastHeartBeatActivity;
		private PointInTime _tickServerCountWhenCreated;
		private Int64 _ticksFromCreationTillSpooled;
		#endregion

        #region Public
		/// <summary>
		/// Ctor
		/// </summary>
        /// <param name="visitorAgentID">Associated Visitor-Agent ID.</param>
        /// <param name="sessionID">Associated Browser ID.</param>
		public ChatRequestSharedData(Int32 id, Int32 parentCallQueueDataBaseID, Guid visitorAgentID, Guid sessionID, ChatType type, String sName, Survey preChatSurvey)
        {
			_chatRequestID = id;
			_callQueueID = parentCallQueueDataBaseID;
			_visitorAgentID = visitorAgentID;
			_sessionID = sessionID;
			_type = type;
			_chatName = sName;
			// A null name falls back to the literal "Visitor", so Name is never null after
			// construction. An empty string is kept as it is.
			if (_chatName == null)
				_chatName = "Visitor";
            _preChatSurvey = preChatSurvey;
			_ended = false;
			// The wall-clock creation time is kept in UTC, separate from the PointInTime readings
			// used to measure elapsed time.
			_createdTimestamp = DateTime.UtcNow;
            // Both tick readings are taken at construction, so a new request counts as having just
            // reported a heartbeat.
            _tickServerCountWhenCreated = PointInTime.TickCount;
            _lastHeartBeatActivity = PointInTime.TickCount;
			// Stays 0 until PrepareEnqueue is called.
			_ticksFromCreationTillSpooled = 0;
        }

        public void ReportHeartBeatActivity()
        {
            // Overwrites the previous reading, so LastHearBeatTickCount always shows the most
            // recent report.
            _lastHeartBeatActivity = PointInTime.TickCount;
        }

		/// <summary>
		/// Should be called before enqueuing to a spooled queue.
		/// This calculates the differnece in ticks between the time spooled and the time of creation.
		/// </summary>
        public void PrepareEnqueue()
        {
			// Subtracts the creation reading from the current one and stores the Ticks of the
			// difference. A later call replaces the stored value with the span up to that call,
			// which is why it belongs right before spooling.
			_ticksFromCreationTillSpooled = (PointInTime.TickCount - _tickServerCountWhenCreated).Ticks;
        }
		#endregion

		#region Data Contract Elements
		[DataMember(IsRequired = true)]
		public Int64 TicksFromCreationTillSpooled
		{
			get { return _ticksFromCreationTillSpooled; }
			private set { _ticksFromCreationTillSpooled = value; }
		}

        /// <summary>
        /// Without an explicit Name, the contract member takes the property name, so the
        /// LastHearBeatTickCount spelling is part of the wire format.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PointInTime LastHearBeatTickCount
        {
            get { return _lastHeartBeatActivity; }
			private set { _lastHeartBeatActivity = value; }
        }

		[DataMember(IsRequired = true)]
		public DateTime ServerCreatedTimestamp
		{
			get { return _createdTimestamp; }
			private set { _createdTimestamp = value; }
		}

		/// <summary>
		/// This is the only contract member with a public setter, so callers mark a request
		/// finished by setting it directly.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Boolean Ended
		{
			get { return _ended; }
			set { _ended = value; }
		}

		[DataMember(IsRequired = true)]
		public Int32 ChatRequestID
		{
			get { return _chatRequestID; }
			private set { _chatRequestID = value; }
		}

		[DataMember(IsRequired = true)]
		public Survey PreChatSurvey
		{
			get { return _preChatSurvey; }
			private set { _preChatSurvey = value; }
		}

		[DataMember(IsRequired = true)]
		public ChatType Type
		{
			get { return _type; }
			private set { _type = value; }
		}

		[DataMember(IsRequired = true)]
        public Int32 CallQueueID
        {
            get { return _callQueueID; }
            private set { _callQueueID = value; }
        }

		[DataMember(IsRequired = true)]
		public Guid VisitorAgentID
		{
			get { return _visitorAgentID; }
			private set { _visitorAgentID = value; }
		}

		[DataMember(IsRequired = true)]
		public Guid SessionID
		{
			get { return _sessionID; }
			private set { _sessionID = value; }
		}

		[DataMember(IsRequired = true)]
        public String Name
        {
            get { return _chatName; }
            private set { _chatName = value; }
        }
		#endregion

		[System.ComponentModel.Browsable(false)]
		[field: NonSerialized]
		public ExtensionDataObject ExtensionData { get; set; }
	}
}
