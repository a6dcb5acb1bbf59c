/*
 * Declares two WCF service contracts through which an operator client and a website administration
 * client call the server. Login opens the flow: it takes the client version, user name, password
 * bytes and account name and returns the operator's shared data. Through out parameters it also
 * sends back the first sync spool, the server version, the canned-response sets, a timeout and a
 * SecurityIdentifier. Every other operation in both contracts takes that SecurityIdentifier.
 * Further spools come from Sync, which takes a version number and returns a spool together with a
 * loggedOut flag.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;



using FenvaLio.SightMax.Website;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Agent.Visitor;

namespace FenvaLio.SightMax.Agent.Operator
{
	/// <summary>
	/// No operation sets IsOneWay, so each call, void ones included, waits for the server's reply
	/// and receives any fault it raises.
	/// </summary>
	[ServiceContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
	public interface IRemotedOperator
	{

		//****************************
		//	Startup Operator App 
		//****************************
		
		[OperationContract]
		OperatorAgentSharedData Login( 
			Version guiVersion, string userName, byte[] password, string accountName, 
			out SyncDataSpool initialDataSpool, 
			out SecurityIdentifier sid, 
			out Version serverVersion, 
			out CannedResponseSharedDataCollection accountCannedResponses, 
			out AccountCannedResponseAssociationCollection accountCannedResponseAssociations, 
			out CannedResponseSharedDataCollection operatorCannedResponses, 
			out CannedResponseSharedDataCollection operatorCannedResponseShortcuts,
			out int operatorTimeoutSeconds,
			out bool previouslyLoggedIn,
			out bool whiteboxversion
			);

		/// <summary>
		/// The spool and the loggedOut out flag come back in one reply, so a single round trip
		/// yields both.
		/// </summary>
		[OperationContract]
		SyncDataSpool Sync(
			SecurityIdentifier sid, 
			int version,
			out bool loggedOut);

		[OperationContract]
		void Logout( SecurityIdentifier sid );
		
		/// <summary>
		/// Alias values travel as their base members, so passing Lunch sends OutForLunch (2).
		/// </summary>
		[OperationContract]
		void SetAvailability( 
			SecurityIdentifier sid, 
			OperatorAgentAvailability newAvailability );



		[OperationContract]
		bool GetOperatorLoginSessionMessages(
			SecurityIdentifier sid,
			out string message);

		[OperationContract]
		void SetCallQueueSignedInStatus(
			SecurityIdentifier sid,
			int callQueueDataBaseID,
			bool newSignedInStatus);

		//****************************
		//	Operator Chat Stuff
		//****************************
		[OperationContract]
		ChatSegmentSharedData AcceptChatRequest(
			SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatRequestID, string text);

		[OperationContract]
		ChatSegmentSharedData JoinChat(
			SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, bool isCoach);


		/// <summary>
		/// Matches InviteSessionToChat further down but adds inviteText after the out flag; WCF
		/// allows this order because out values travel only in the reply.
		/// </summary>
		[OperationContract]
		bool TextInviteSessionToChat(
			SecurityIdentifier sid,
			int websiteID,
			Guid browserID,
			Guid sessionID,
			int numPreviousInvites, out bool waitingForVisitorToGetLastInvite, string inviteText);


		[OperationContract]
		ChatSegmentSharedData SendUrlSegment(
			SecurityIdentifier sid,
			int websiteDataBaseID,
			Guid browserID,
			Guid sessionID,
			int chatID,
			string cannedResponseName,
			string url,
			int push );

		[OperationContract]
		void SetForcedPushURL(
			  SecurityIdentifier sid,
			  int websiteID,
			  Guid browswerID,
			  Guid sessionID,
			  string Url);

		/// <summary>
		/// The transfer calls address a chat with the same tuple as the other chat calls: website
		/// id, browser Guid, session Guid and chat id. Each of them returns a
		/// ChatSegmentSharedData.
		/// </summary>
		[OperationContract]
		ChatSegmentSharedData RejectTransfer( SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID );

		[OperationContract]
		ChatSegmentSharedData AcceptTransfer( SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID );

		/// <summary>
		/// Only this transfer call adds a recipientID after the chat id.
		/// </summary>
		[OperationContract]
		ChatSegmentSharedData RequestChatTransfer( SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, int recipientID );

		[OperationContract]
		ChatSegmentSharedData WithdrawTransferRequest(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID);

		/// <summary>
		/// Its last argument is named chatRequestID but sits where the neighbouring chat calls put
		/// chatID.
		/// </summary>
		[OperationContract]
		ChatSegmentSharedData LeaveChat( SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatRequestID );

		/// <summary>
		/// WCF needs a unique operation name per overload, so this one is exposed as
		/// SendChatSegmentTranslated with matching Action and ReplyAction URIs, while the shorter
		/// overload below keeps the name SendChatSegment.
		/// </summary>
		[OperationContract(Name = "SendChatSegmentTranslated", Action = "FenvaLio.SightMax.Agent.Operator/IRemotedOperator/SendChatSegmentTranslated", ReplyAction = "FenvaLio.SightMax.Agent.Operator/IRemotedOperator/SendChatSegmentTranslatedResponse")]
		ChatSegmentSharedData SendChatSegment(
			SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, string segment, bool isPrivate, string translatedText, SegmentTranslatedType translatedTo );

		[OperationContract]
		ChatSegmentSharedData SendChatSegment(
			SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, string segment, bool isPrivate );

		[OperationContract]
		void SetOperatorTypingStatus(
			SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, bool isTyping );


		//****************************
		//	Canned Responses Stuff
		//****************************
		[OperationContract]
		void ModifyCannedResponseTag(
		  SecurityIdentifier sid,
		  int ID,
		  string Tag);
		
		[OperationContract]
		CannedResponseSharedData NewOperatorCannedResponse( 
			SecurityIdentifier sid, 
			string sName, string sText, bool isUrl );

		[OperationContract]
		void DeleteOperatorCannedResponse( 
			SecurityIdentifier sid, 
			int responseDatabaseID, bool isShortcut );

		[OperationContract]
		void DeleteChats(SecurityIdentifier sid, int[] chatIDs);

		[OperationContract]
		void ModifyOperatorCannedResponse( 
			SecurityIdentifier sid, 
			int responseDatabaseID, string newName, string newText, bool newIsUrl );

		[OperationContract]
		void ChangeOperatorCannedResponseShortcutStatus( 
			SecurityIdentifier sid, 
			int responseDatabaseID, bool isShortcut );

		/// <summary>
		/// The operator swap takes an isShortcut flag; the account-level swap below takes only the
		/// two ids.
		/// </summary>
		[OperationContract]
		void SwapOperatorCannedResponseSequences( 
			SecurityIdentifier sid, 
			int responseDatabaseID1, int responseDatabaseID2, bool isShortcut );

		[OperationContract]
		void ChangeOperatorAccountCannedResponseShortcutStatus( 
			SecurityIdentifier sid, 
			int responseDatabaseID, bool isShortcut );

		[OperationContract]
		void SwapOperatorAccountCannedResponseSequences( 
			SecurityIdentifier sid, 
			int responseDatabaseID1, int responseDatabaseID2 );
		


		//****************************
		//	Instant Message Stuff
		//****************************
		[OperationContract]
		FenvaLio.SightMax.Agent.Operator.IM.IMSegmentSharedData SendIMSegment(
			SecurityIdentifier sid,
			int toOperatorID,
			FenvaLio.SightMax.Agent.Operator.IM.IMSegmentAction action,
			string text);

		/// <summary>
		/// Takes two operator ids and a min and max DateTime and returns the IM segments as one
		/// collection.
		/// </summary>
		[OperationContract]
		FenvaLio.SightMax.Agent.Operator.IM.IMSegmentSharedDataCollection GetIMHistory(
			SecurityIdentifier sid,
			int firstOpID,
			int secondOpID,
			DateTime min,
			DateTime max);

		//****************************
		//	History Stuff
		//****************************
		[OperationContract]
		void GetChatHistory(
			SecurityIdentifier SID, List<int> runtimeChatIDsBeforeILoggedIn, int[] persistedChatIDs,
			out HistoricalChatSharedDataCollection visitorsPersistedChats,
			out HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn );

		/// <summary>
		/// The summaries return as the result, while chatsLeft comes back as an out count in the
		/// same reply.
		/// </summary>
		[OperationContract]
		ChatSummarySharedDataCollection GetEndedChatSummaries(
			SecurityIdentifier sid, string selectStatement, out int chatsLeft, int tSiteID, int tQueueID, int tOpID );

		/// <summary>
		/// The isPersisted flag mirrors the split in GetChatHistory between runtime chat id lists
		/// and persisted chat id arrays.
		/// </summary>
		[OperationContract]
		HistoricalChatSharedData GetHistoricalChat(
			SecurityIdentifier sid, int chatID, bool isPersisted );

		[OperationContract]
		bool InviteSessionToChat(SecurityIdentifier sid, int websiteID, Guid browserID, Guid sessionID, int numPreviousInvites, 
			out bool waitingForVisitorToGetLastInvite );
		
		//****************************
		//	Misc Stuff
		//****************************
		[OperationContract]
		void ChangePassword( SecurityIdentifier sid, byte[] currentPassword, byte[] newPassword );

		[OperationContract]
		void BanVisitor( SecurityIdentifier sid, Guid visitorBrowserId );

		[OperationContract ]
		void ReleaseVisitorBan( SecurityIdentifier sid, Guid visitorBrowserID );

		[OperationContract]
		void UpdateInternational(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, InternationalOp IntOp);

		/// <summary>
		/// Here and in several operations below, sid comes after the other arguments instead of
		/// first, so argument positions must be matched per operation.
		/// </summary>
		[OperationContract]
		VisitorAgentSharedData GetMissingVisitor( Guid BrowserID, SecurityIdentifier sid );

		[OperationContract]
		PageSharedData[] GetMissingPageData( Guid sessionID, Guid VisitorID, SecurityIdentifier sid );

		/// <summary>
		/// A visitor segment is addressed by its chat id and DateTime stamp, not by a segment id.
		/// </summary>
		[OperationContract]
		void TranslateVisitorSegment( int chatID, DateTime stamp, SecurityIdentifier sid, string text, SegmentTranslatedType type );

		[OperationContract]
		void ChangeDefaultLanguage( SecurityIdentifier sid, SegmentTranslatedType type );

		[OperationContract]
		RuleSharedData CreateNewRule(
			RuleLevel level, 
			string name, 
			string predicatevalue, 
			string subjectcondition, 
			RuleTrigger trigger, 
			RuleAction action, 
			bool triggerWhenNotLoggedIn, 
			SecurityIdentifier sid,
			int levelID,
			int accountID,
			bool fireoncepersession,
			bool enabled
			);

		[OperationContract]
		void DeleteRule(
			int databaseID,
			SecurityIdentifier sid);

		/// <summary>
		/// Takes a whole RuleSharedData, whereas CreateNewRule takes the fields one by one and
		/// returns the RuleSharedData.
		/// </summary>
		[OperationContract]
		void ModifyRule(
			RuleSharedData data,
			SecurityIdentifier sid);


	
	}

	/// <summary>
	/// A separate contract that does not extend IRemotedOperator, so its operations are reached
	/// through a proxy or channel for this contract.
	/// </summary>
	[ServiceContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
	public interface IRemotedWebsiteAdministrator 
	{
		/// <summary>
		/// The new call queue's database id comes back through the out parameter rather than as a
		/// return value.
		/// </summary>
		[OperationContract]
		void CreateCallQueue( SecurityIdentifier sid,
			int accountDataBaseID,
			CallQueueSharedData newCallQueueData, CallQueueImagesSharedData newCallQueueImageData,
			out int newCallQueueDataBaseID );

		/// <summary>
		/// Besides the new data, two flags are passed: notifyOperators and bJustRenameCallQueue.
		/// </summary>
		[OperationContract]
		void ModifyCallQueue( SecurityIdentifier sid, int accountDataBaseID,
			CallQueueSharedData modifiedCallQueueData, CallQueueImagesSharedData modifiedCallQueueImageData,
			bool notifyOperators, bool bJustRenameCallQueue );

		[OperationContract]
		void GetCallQueueImages(
			SecurityIdentifier sid, 
			int accountDataBaseID,
			int websiteDataBaseID,
			int callQueueDataBaseID,
			out CallQueueImagesSharedData callQueueImages);

		/// <summary>
		/// Deletion needs account, website and call queue ids, while creation and modification take
		/// the account id plus the call queue data.
		/// </summary>
		[OperationContract]
		void DeleteCallQueue( SecurityIdentifier sid, int accountDataBaseID,
			int websiteDataBaseID,
			int callQueueDataBaseID );

		[OperationContract]
		Survey GetSurvey( SecurityIdentifier SID, int websiteID, int callQueueID, SurveyType type );

		/// <summary>
		/// Returns a bool and, in the same reply, the new survey's id through newSurveyID.
		/// </summary>
		[OperationContract]
		bool ReplaceSurvey( SecurityIdentifier SID, int websiteID, int callQueueID, Survey survey, bool deleteOldSurveyIfPossible, out int newSurveyID);

		[OperationContract]
		void SetPreviewSurvey( SecurityIdentifier sid, int websiteDataBaseID, int callQueueDataBaseID, Survey survey );

	}
}
