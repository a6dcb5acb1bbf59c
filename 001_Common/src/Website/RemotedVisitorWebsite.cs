/*
 * Defines the WCF service contract a visitor-facing client calls to open, check and poll a visitor
 * agent session, plus the data-contract enums it uses. A caller first creates a session identified
 * by account, website, browser and session IDs, then passes those same IDs to later calls to check
 * validity, read invite text or a forced push, and report page views. Polling and page reports
 * both answer with a MonitorCommand value. The rule enums are not used by the interface itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenvaLio.SightMax.Website
{
	/// <summary>
	/// The Namespace sets the XML namespace of the contract's messages, so service and clients must
	/// agree on it; every data-contract enum below uses the same one.
	/// </summary>
	[ServiceContract(Namespace = "FenvaLio.SightMax.Website")]
    public interface IRemotedVisitorWebsite
    {
        /// <summary>
        /// accountDataBaseID is passed by ref, so whatever value the service ends with travels back
        /// to the caller; imageCheckTimeSpan and ForceChat are outputs only and carry nothing in.
        /// </summary>
        [OperationContract]
        void CreateNewVisitorAgentSession(ref int accountDataBaseID, int websiteDataBaseID, Boolean haveQueueDataBaseID, Guid browserID, Guid sessionID, string ipAddress, Boolean aol, Boolean beta, string browser, Boolean cookies, Boolean crawler, string platform, string userAgent, out int imageCheckTimeSpan, out Boolean ForceChat, string prevChatName, int QueueID);

        /// <summary>
        /// Unlike the other per-session calls, this one also takes the queue ID.
        /// </summary>
        [OperationContract]
        bool IsVisitorAgentSessionValid(int accountDataBaseID, int websiteDataBaseID, Guid browserID, Guid sessionID, int queueID);

		[OperationContract]
		String GetInviteText(int accountDatabaseID, int websiteDatabaseID, Guid browserID, Guid sessionID);

		[OperationContract]
        MonitorCommand GetVisitorAgentSessionMonitorCommand(int accountDataBaseID, int websiteDataBaseID, Guid browserID, Guid sessionID);

		[OperationContract]
		String GetVisitorAgentSessionForcePush(int accountDatabaseID, int websiteDatabaseID, Guid browserID, Guid sessionID);

		/// <summary>
		/// Reports a page view with its connection, screen, referrer, title, cookie and query
		/// string data, and answers with a MonitorCommand like the poll call above.
		/// </summary>
		[OperationContract]
        MonitorCommand AddPageToVisitorAgentSession(int accountDataBaseID, int websiteDataBaseID, Guid browserID, Guid sessionID,
            bool isSecureConnection, String screenResolution, String newPage, String referrer, String pageTitle, string cookies, string queryString);
    }

    /// <summary>
    /// Each action has an explicit number, so reordering members leaves their values unchanged.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    public enum RuleAction
    {
        [EnumMember]
        InviteVisitor = 0,
        [EnumMember]
        PushVisitorSession = 1,
        [EnumMember]
        SendTextInvite = 2,
        [EnumMember]
        EndChat = 3,
        [EnumMember]
        SendEmail = 4,
        [EnumMember]
        SendChatSegment = 5,
        [EnumMember]
        BanVisitor = 6,
        [EnumMember]
        AlertOperator = 7,
        [EnumMember]
        TerminateAllOtherRules = 8,
    }

    /// <summary>
    /// Values are spaced apart, not consecutive; only members marked EnumMember join the data
    /// contract, so a new command needs that attribute to be sent.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    public enum MonitorCommand
    {
        [EnumMember]
        NOOP = 10,
        [EnumMember]
        InviteForChat = 20,
        [EnumMember]
        TextInvite = 25,
        [EnumMember]
        TryToInvokeChat = 35,
        [EnumMember]
        StopPolling = 40,
        [EnumMember]
        CoBrowse = 50,
        [EnumMember]
        ForcedPushUrl = 75,
    }

    /// <summary>
    /// Backed by a byte, so any added value must lie in 0 to 255.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
	public enum WebsiteState : byte
	{
		[EnumMember]
        Uninitialized = 0,
		[EnumMember]
        QueuesDisabled = 1,
	}

    /// <summary>
    /// Has no DataContract attribute, so it is not part of the service's data contract.
    /// </summary>
    public enum UserAgentDataType
    {
        Browser = 0,
    }


    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    public enum RuleLevel
    {
        [EnumMember]
        Account = 0,
        [EnumMember]
        Site = 1,
        [EnumMember]
        Queue = 2,
        /// <summary>
        /// These uppercase aliases share the values of the three members above and lack EnumMember,
        /// so they add no contract names; either spelling yields the same value.
        /// </summary>
        ACCOUNT = Account, WEBSITE = Site, QUEUE = Queue
    }

    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    public enum RuleTrigger
    {
        [EnumMember]
        VisitorEntersSite = 0,
        [EnumMember]
        VisitorChangesPage = 1,
        [EnumMember]
        VisitorDeclinesInvite = 2,
        [EnumMember]
        ReturningVisitor = 3,
        [EnumMember]
        QueryStringContains = 4,
        [EnumMember]
        NumberOfVisits = 5,
        [EnumMember]
        VisitorStartsChat = 6,
        [EnumMember]
        VisitorEndsChat = 7,
        [EnumMember]
        VisitorChatSegmentContains = 8,
        [EnumMember]
        VisitorCityContains = 9,
        [EnumMember]
        VisitorCountryContains = 10,
        [EnumMember]
        NumberOfPagesVisited = 11,
        [EnumMember]
        VisitorReferrerContains = 12,
        [EnumMember]
        VisitorBrowser = 13,
        [EnumMember]
        VisitorIdleOnPage = 14,
        [EnumMember]
        VisitorIdleInChat = 15,
        [EnumMember]
        VisitorEntersPageAddress = 16,
        [EnumMember]
        VisitorHostName = 17,
        [EnumMember]
        VisitorStateOrProvince = 18,
        [EnumMember]
        VisitorZipCode = 19,
        [EnumMember]
        ChatRequestTimedOut = 20,
        [EnumMember]
        VisitorHasPreviousChat = 21,
    }
}
