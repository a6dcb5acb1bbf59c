/*
 * Column choices for sorting website, visitor, chat, keyword and operator reports, as data
 * contracts with explicit numbers. Trailing names without EnumMember are aliases of marked
 * members.
 */
using System.Runtime.Serialization;
namespace FenvaLio.SightMax.Reports
{
    /// <summary>
    /// AvgWaitingTime equals AvgWaitTimeForChats (7).
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public enum WebsiteReportSortingParameters
    {
        [EnumMember]
        WebsiteName = 0,
        [EnumMember]
        TotalVisitors = 1,
        [EnumMember]
        AvgVisitorsPerDay = 2,
        [EnumMember]
        OfflineClicks = 3,
        [EnumMember]
        PreChatSurveys = 4,
        [EnumMember]
        SkippedSurveys = 5,
        [EnumMember]
        Chats = 6,
        [EnumMember]
        AvgWaitTimeForChats = 7,
        AvgWaitingTime = AvgWaitTimeForChats
    }
    /// <summary>
    /// WebsiteName is 2 here but 0 in the website enum, so values cannot be carried between these
    /// enums by number.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public enum VisitorReportSortingParameters
    {
        [EnumMember]
        HostName = 0,
        [EnumMember]
        IpAddress = 1,
        [EnumMember]
        WebsiteName = 2,
        [EnumMember]
        TotalPages = 3,
        [EnumMember]
        TotalVisits = 4,
        [EnumMember]
        TotalChats = 5,
        [EnumMember]
        AvgTime = 6,
        /// <summary>
        /// TotalTime is AvgTime (6), and Sessions is TotalVisits (4).
        /// </summary>
        Host = HostName, Chat = TotalChats, Pages = TotalPages, TotalTime = AvgTime, Sessions = TotalVisits
    }
    /// <summary>
    /// Values run from 0 to 10. ResponseTime aliases AvgOperatorResponseTime (9), while the visitor
    /// figure (10) has its own alias, VisitorResponseTime.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public enum ChatReportSortingParameters
    {
        [EnumMember]
        ChatName = 0,
        [EnumMember]
        OperatorName = 1,
        [EnumMember]
        WebsiteName = 2,
        [EnumMember]
        CallQueueName = 3,
        [EnumMember]
        VisitorSegments = 4,
        [EnumMember]
        OperatorSegments = 5,
        [EnumMember]
        StartTime = 6,
        [EnumMember]
        ChatTime = 7,
        [EnumMember]
        ChatWaitingTime = 8,
        [EnumMember]
        AvgOperatorResponseTime = 9,
        [EnumMember]
        AvgVisitorResponseTime = 10,
        CallQueue = CallQueueName, OperatorMessages = OperatorSegments, VisitorMessages = VisitorSegments, WaitingTime = ChatWaitingTime,
        ResponseTime = AvgOperatorResponseTime, VisitorResponseTime = AvgVisitorResponseTime
    }
    /// <summary>
    /// This enum has no aliases; its values run from 0 to 4.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public enum KeywordReportSortingParameters
    {
        [EnumMember]
        Keyword = 0,
        [EnumMember]
        Domain = 1,
        [EnumMember]
        TargetPage = 2,
        [EnumMember]
        ReferrelURL = 3,
        [EnumMember]
        TotalClicks = 4
    }
    /// <summary>
    /// Percentage aliases PercentageOfChats (4).
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public enum OperatorReportSortingParameters
    {
        [EnumMember]
        OperatorName = 0,
        [EnumMember]
        TotalChatsAccepted = 1,
        [EnumMember]
        TotalChatsInvited = 2,
        [EnumMember]
        TotalIMsInitiated = 3,
        [EnumMember]
        PercentageOfChats = 4,
        Operator = OperatorName, AcceptedChats = TotalChatsAccepted, InvitedChats = TotalChatsInvited, IMsInitiated = TotalIMsInitiated, Percentage = PercentageOfChats
    }
}
