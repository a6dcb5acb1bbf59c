/*
 * Describes the visitor side of chat: survey kinds, survey item controls, call queue availability
 * and chat request types as byte-backed data contract enums, plus a WCF service contract. Its
 * operations cover queue status images, chat requests with surveys, queue position, polling for
 * and posting chat segments, ending a chat and invitation responses. The chat operations identify
 * the caller by account, website and call queue database ids together with a browser Guid and a
 * session Guid.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    #region SurveyType Enumeration
    /// <summary>
    /// PreChat through PostChatPreview run from 1 to 6, and no member is 0. The aliases below map
    /// other names onto them; for example, APILogOn is Offline (3) and APILogOnNew is
    /// OfflinePreview (5).
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public enum SurveyType : byte
    {
        [EnumMember]
        PreChat = 1,
        [EnumMember]
        PostChat = 2,
        [EnumMember]
        Offline = 3,
        [EnumMember]
        PreChatPreview = 4,
        [EnumMember]
        OfflinePreview = 5,
        [EnumMember]
        PostChatPreview = 6,
        PreVisitorRegistration = PreChat, PostVisitor = PostChat, APILogOn = Offline,
        PreVisitorRegistrationNew = PreChatPreview, PostVisitorNew = PostChatPreview, APILogOnNew = OfflinePreview
    }
    #endregion

    #region SurveyItemType Enumeration

    /// <summary>
    /// NullItem is 0, so a default SurveyItemType is NullItem, which can also be written as None.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public enum SurveyItemType : byte
    {
        [EnumMember]
        NullItem = 0,
        [EnumMember]
        TextBox = 1,
        [EnumMember]
        CheckBoxGroup = 2,
        [EnumMember]
        RadioButtonGroup = 3,
        [EnumMember]
        TextArea = 4,
        [EnumMember]
        Label = 5,
        [EnumMember]
        CheckBox = 6,
        [EnumMember]
        DropDownList = 7,
        [EnumMember]
        SingleSelectListBox = 8,
        [EnumMember]
        MultiSelectListBox = 9,
        [EnumMember]
        VisitorName = 10,
        [EnumMember]
        VisitorEmailAddress = 11,
        [EnumMember]
        RadioButton = 12,
        VisitorNameTextBox = VisitorName, VisitorEmailAddressTextBox = VisitorEmailAddress, None = NullItem, IndividualCheckBox = CheckBox
    };
    #endregion

    #region CallQueueState Enumeration

    /// <summary>
    /// Away is 0 and is therefore the default. Available is only another name for Online (1).
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public enum CallQueueState : byte
    {
        [EnumMember]
        Away = 0,
        [EnumMember]
        Online = 1,
        [EnumMember]
        BackIn5 = 2,
        [EnumMember]
        OutForLunch = 3,
        Available = Online
    };

    #endregion

    /// <summary>
    /// Survey is 0, so an unset request type means Survey. RequestAChat takes this value by ref, so
    /// the value the caller sends can come back changed.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public enum RequestType : byte
    {
        [EnumMember]
        Survey = 0,

        [EnumMember]
        UnsolicitedWithSurvey = 1,

        [EnumMember]
        UnsolicitedSkipSurvey = 2,

        [EnumMember]
        OperatorInvited = 3,

        [EnumMember]
        OperatorForced = 4
    }
    [System.ServiceModel.ServiceContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public interface IRemotedVisitorChat
    {
        [System.ServiceModel.OperationContract]
        byte[] GetCallQueueStatusImage(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID);

        [System.ServiceModel.OperationContract]
        CallQueueSharedData[] GetQueuesForWebsite(Int32 accountID, Int32 websiteID);

        /// <summary>
        /// The requestType, survey and surveyRequest arguments are passed by ref, so WCF sends them
        /// in the request and returns them in the reply. The chat request and the ban flag come
        /// back as out values. The parameter named bowserID sits where other operations have
        /// browserID.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void RequestAChat(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID,
            Guid bowserID, Guid sessionID, Boolean isNewSession, ref RequestType requestType, ref Survey survey, ref SurveyRequest surveyRequest,
            out ChatRequestSharedData chatRequest, out Boolean isVisitorBanned, String chatName, String forcedOffline, String sIsPostChat);

        /// <summary>
        /// The heartbeat takes no call queue id. It is keyed by account, website, browser, session
        /// and the survey request id.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ReportSurveyRequestHeartBeat(Int32 accountDataBaseID, Int32 websiteDataBaseID, Guid browserID, Guid sessionID, Int32 surveyRequestID);

        [System.ServiceModel.OperationContract]
        void ProcessOfflineSurvey(Int32 accountDataBaseID, Int32 websiteDataBaseID, Guid browserID, Guid sessionID,
            SurveyRequest surveyRequest, Survey offlineSurvey);

        [System.ServiceModel.OperationContract]
        void ProcessPostChatSurvey(Int32 accountDataBaseID, Int32 websiteDataBaseID, Guid browserID, Guid sessionID,
            SurveyRequest surveyRequest, Survey postChatSurvey, Int32 chatID, String chatName);

        [System.ServiceModel.OperationContract]
        Survey GetSurveyForPreview(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 queueDataBaseID, SurveyType surveyTypeToView);

        [System.ServiceModel.OperationContract]
        Int32 PositionInQueue(Int32 accountDatabaseID, Int32 websiteID, Int32 CallQueueID, Guid sessionID, Guid browserID, Int32 chatRequestID);

        [System.ServiceModel.OperationContract]
        Int32 HasOperatorAgentAcceptedChatRequest(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID, Guid browserID, Guid sessionID, Int32 chatRequestID);

        [System.ServiceModel.OperationContract]
        void GetChatPageValues(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID, Guid browserID, Guid sessionID,
            Int32 chatID, out String siteName, out String callQueueName, out String operatorAgentName);

        [System.ServiceModel.OperationContract]
        String GetChatName(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID, Guid browserID, Guid sessionID,
        Int32 chatID);

        [System.ServiceModel.OperationContract]
        void EndChat(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID,
            Guid browserID, Guid sessionID, Int32 chatID);

        /// <summary>
        /// Both polling operations send the visitor's typing state and return the operator's typing
        /// state through an out flag. DespoolPendingChatSegments also returns the pending segments
        /// as strings and reports whether the chat has ended.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Boolean IsChatActivityPending(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID,
            Guid browserID, Guid sessionID,
            Int32 chatID, Boolean isVisitorAgentTyping, out Boolean isOperatorAgentTyping);

        [System.ServiceModel.OperationContract]
        String[] DespoolPendingChatSegments(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID,
            Guid browserID, Guid sessionID,
            Int32 chatID, Boolean isVisitorAgentTyping, out Boolean isOperatorAgentTyping, out Boolean hasChatEnded);

        [System.ServiceModel.OperationContract]
        void PostChatSegment(Int32 accountDataBaseID, Int32 websiteDataBaseID, Int32 callQueueDataBaseID,
            Guid browserID, Guid sessionID,
            Int32 chatID, String segment);

        /// <summary>
        /// This call also takes no call queue id; the accepted flag carries the visitor's answer to
        /// the invitation.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ReportChatInvitationResponse(Int32 accountID, Int32 websiteID, Guid browserID, Guid sessionID, Boolean accepted);

    }
}
