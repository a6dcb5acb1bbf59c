/*
 * Holds the serializable state of one chat and renders its segments as HTML. The constructor
 * records the chat's identifiers, times, surveys and typing flag, sets both transfer IDs to -1 and
 * seeds the participant collection with the accepting operator. RenderHtmlSegment looks the sender
 * up among current and former participants to pick a heading, then passes the heading, text,
 * format, timestamp and translation to FormatChatSegment.
 */
using System;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.Chat
{
	using SegmentFormat = FenvaLio.SightMax.Utility.SegmentFormat;

	/// <summary>
	/// A live chat between a visitor and the operators that take part in it.
	/// </summary>
	[DataContract(Namespace = "FenvaLio.SightMax.Chat")]
	[Serializable]
	public class ChatSharedData : IExtensibleDataObject
	{
		public ChatSharedData( int acceptingOperatorID, string acceptingOperatorName, int chatID, DateTime startTime, DateTime endTime, ChatType type, ChatState state, string name, int callQueueID, Guid visitorAgentID, Guid sessionID, Survey preChatSurvey, Survey postChatSurvey, bool isVisitorTyping )
		{
			ChatID = chatID;
			StartTime = startTime;
			EndTime = endTime;
			Type = type;
			State = state;
			Name = name;
			CallQueueID = callQueueID;
			VisitorAgentID = visitorAgentID;
			SessionID = sessionID;
			PreChatSurvey = preChatSurvey;
			PostChatSurvey = postChatSurvey;
			IsVisitorTyping = isVisitorTyping;
			TransferInitiatorID = -1;
			TransferRecipientID = -1;
			ParticipatingOperatorAgents = new ParticipatingOperatorAgentCollectionBase();
			// The accepting operator starts as a participant, keyed by acceptingOperatorID, so its
			// name can head its segments from the first message on.
			ParticipatingOperatorAgents.Add( acceptingOperatorID, new ParticipatingOperatorAgentSharedData( acceptingOperatorID, false, false, 0, acceptingOperatorName ) );
		}

		[DataMember(IsRequired = true)]
		public int ChatID { get; private set; }
		[DataMember(IsRequired = true)]
		public ChatState State { get; set; }
		[DataMember(IsRequired = true)]
		public ChatType Type { get; private set; }
		[DataMember(IsRequired = true)]
		public string Name { get; set; }
		[DataMember(IsRequired = true)]
		public int CallQueueID { get; set; }
		[DataMember(IsRequired = true)]
		public Guid VisitorAgentID { get; private set; }
		[DataMember(IsRequired = true)]
		public Guid SessionID { get; private set; }
		[DataMember(IsRequired = true)]
		public DateTime StartTime { get; set; }
		[DataMember(IsRequired = true)]
		public DateTime EndTime { get; set; }
		[DataMember(IsRequired = true)]
		public int TransferInitiatorID { get; set; }
		[DataMember(IsRequired = true)]
		public int TransferRecipientID { get; set; }
		[DataMember(IsRequired = true)]
		public bool IsVisitorTyping { get; set; }
		[DataMember]
		public ParticipatingOperatorAgentCollectionBase ParticipatingOperatorAgents { get; private set; }
		[DataMember]
		public InternationalOp InternationalOperator { get; set; }
		[DataMember]
		public Survey PreChatSurvey { get; private set; }
		[DataMember]
		public Survey PostChatSurvey { get; set; }

		/// <summary>
		/// Formats a segment of this chat as HTML, headed by the name of the operator (current or former) or visitor who sent it.
		/// </summary>
		public string RenderHtmlSegment( ChatSegmentSharedData segment )
		{
			SegmentFormat format;
			string from = null;
			ParticipatingOperatorAgentSharedData op;
			// op stays null when FromOperatorID matches no current or former participant, and
			// every use of op below checks for that.
			ParticipatingOperatorAgents.CurrentAndFormerParticipants.TryGetValue( segment.FromOperatorID, out op );
			switch ( segment.ChatSegmentType )
			{
				case ChatSegmentType.FromOperator:
					format = segment.Private ? SegmentFormat.OperatorPrivate : SegmentFormat.Operator;
					// An operator who cannot be found is headed by the literal "Operator" rather
					// than by an empty name.
					from = null != op ? op.Name : "Operator";
					break;
				case ChatSegmentType.FromVisitor:
					format = SegmentFormat.Visitor;
					// Visitor segments are headed by the chat's Name, not by a participant's name.
					from = Name;
					break;
				case ChatSegmentType.Push:
					format = SegmentFormat.Push;
					break;
				case ChatSegmentType.Link:
					format = SegmentFormat.Link;
					break;
				case ChatSegmentType.QueueTransfer:
					format = SegmentFormat.QueueTransfer;
					break;
				default:
					// Any other segment type becomes a system line with no sender, format,
					// timestamp or translation.
					return FormatChatSegment.System( segment.Text );
			}
			// Push, Link and QueueTransfer leave from null, so they take the sending operator's
			// name when it is known and an empty heading otherwise. For example, a Push from an
			// operator who has since left still shows that operator's name, because former
			// participants are searched too.
			if ( null == from )
				from = null != op ? op.Name : "";
			return FormatChatSegment.Segment( from, segment.Text, format, segment.Timestamp, segment.TranslatedText );
		}

		[System.ComponentModel.Browsable( false )]
		[field: NonSerialized]
		public ExtensionDataObject ExtensionData { get; set; }
	}
}
