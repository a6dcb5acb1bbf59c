/*
 * Summarizes one chat for transfer over WCF, for either a chat already saved to the database or
 * one that exists only at runtime. The constructors differ only in which IDs they take: one fills
 * the database chat and session IDs and marks the runtime IDs as absent, and the other does the
 * reverse. IsChatPersisted is derived from whether the database chat ID is present, and all
 * properties are set once through private setters.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
	[DataContract(Namespace = "FenvaLio.SightMax.Chat")]
	public class ChatSummarySharedData : IExtensibleDataObject
	{
		/// <summary>
		/// The IsChatPersisted getter never reads this field; it only receives values through that
		/// property's setter.
		/// </summary>
		private bool _isChatPersisted;
		[DataMember(IsRequired = true)]
		public int RuntimeChatID { get; private set; }
		[DataMember(IsRequired = true)]
		public int DatabaseChatID { get; private set; }
		[DataMember(IsRequired = true)]
		public Guid RuntimeSessionID { get; private set; }
		[DataMember(IsRequired = true)]
		public int DatabaseSessionID { get; private set; }
		[DataMember(IsRequired = true)]
		public DateTime StartTime { get; private set; }
		[DataMember( IsRequired = true )]
		public DateTime EndTime { get; private set; }
		[DataMember(IsRequired = true)]
		public String ChatName { get; private set; }
		[DataMember(IsRequired = true)]
		public int WebsiteID { get; private set; }
		[DataMember(IsRequired = true)]
		public int CallQueueID { get; private set; }
		[DataMember(IsRequired = true)]
		public int AcceptingOperatorID { get; private set; }
		[DataMember(IsRequired = true)]
		public ChatType ChatType { get; private set; }
		[DataMember(IsRequired = true)]
		public bool PreChatSurveySkipped { get; private set; }
		[DataMember(IsRequired = true)]
		public bool TimedOut { get; private set; }
		[DataMember(IsRequired = true)]
		public bool TransferActvity { get; private set; }
		[DataMember(IsRequired = true)]
		public bool JoinActivity { get; private set; }
		[DataMember( IsRequired = true )]
		public bool HasVisitorSegments { get; private set; }
		[DataMember(IsRequired = true)]
		public bool IsChatPersisted
		{
			// -1 is the "no database row" marker set by the runtime constructor, so a chat made
			// with it reports false and one made with database ID 42 reports true. The value that
			// arrives with a message therefore has no effect on what is read back.
			get { return DatabaseChatID != -1; }
			private set  { _isChatPersisted = value; }
		}
		/// <summary>
		/// Use this form for chats loaded from the database: RuntimeChatID becomes -1 and
		/// RuntimeSessionID becomes Guid.Empty, marking that no live chat backs this summary.
		/// </summary>
		public ChatSummarySharedData( int databaseChatID, int databaseSessionID, DateTime startTime, DateTime endTime, string chatName, int websiteID, int callQueueID, int acceptingOperatorID, ChatType chatType, bool preChatSurveySkipped, bool timedOut, bool transferActvity, bool joinActivity, bool hasVisitorSegments )
		{
			RuntimeChatID = -1;
			DatabaseChatID = databaseChatID;
			RuntimeSessionID = Guid.Empty;
			DatabaseSessionID = databaseSessionID;
			StartTime = startTime;
			EndTime = endTime;
			ChatName = chatName;
			WebsiteID = websiteID;
			CallQueueID = callQueueID;
			AcceptingOperatorID = acceptingOperatorID;
			this.ChatType = chatType;
			PreChatSurveySkipped = preChatSurveySkipped;
			TimedOut = timedOut;
			TransferActvity = transferActvity;
			JoinActivity = joinActivity;
			HasVisitorSegments = hasVisitorSegments;
		}
		/// <summary>
		/// Use this form for chats still held in memory: both database IDs become -1, so
		/// IsChatPersisted is false until a summary is rebuilt with the database form.
		/// </summary>
		public ChatSummarySharedData( int runtimeChatID, Guid runtimeSessionID, DateTime startTime, DateTime endTime, string chatName, int websiteID, int callQueueID, int acceptingOperatorID, ChatType chatType, bool preChatSurveySkipped, bool timedOut, bool transferActvity, bool joinActivity, bool hasVisitorSegments )
		{
			RuntimeChatID = runtimeChatID;
			DatabaseChatID = -1;
			RuntimeSessionID = runtimeSessionID;
			DatabaseSessionID = -1;
			StartTime = startTime;
			EndTime = endTime;
			ChatName = chatName;
			WebsiteID = websiteID;
			CallQueueID = callQueueID;
			AcceptingOperatorID = acceptingOperatorID;
			this.ChatType = chatType;
			PreChatSurveySkipped = preChatSurveySkipped;
			TimedOut = timedOut;
			TransferActvity = transferActvity;
			JoinActivity = joinActivity;
			HasVisitorSegments = hasVisitorSegments;
		}


		/// <summary>
		/// Unlike the other shared data types, this type is not marked Serializable and the field
		/// carries no NonSerialized attribute.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public ExtensionDataObject ExtensionData { get; set; }
	}
}
