/*
 * Declares the enums that name translation languages, chat segment kinds, chat states and chat
 * types as WCF data contracts. Several enums add alias names after their members. An alias has the
 * same numeric value as its target, so code that compares values cannot tell the two apart.
 */
using System.Runtime.Serialization;
using System.IO.Compression;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.Chat
{
    /// <summary>
    /// Language codes for translated segments run from 0 to 33, and None is 34. Because en is 0, an
    /// unset SegmentTranslatedType means en, not None.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
    public enum SegmentTranslatedType
    {
        [EnumMember]
        en = 0,
        [EnumMember]
        zh_CN = 1,
        [EnumMember]
        zh_TW = 2,
        [EnumMember]
        fr = 3,
        [EnumMember]
        de = 4,
        [EnumMember]
        it = 5,
        [EnumMember]
        ja = 6,
        [EnumMember]
        ko = 7,
        [EnumMember]
        pt = 8,
        [EnumMember]
        ru = 9,
        [EnumMember]
        es = 10,
        [EnumMember]
        ar = 11,
        [EnumMember]
        bg = 12,
        [EnumMember]
        ca = 13,
        [EnumMember]
        hr = 14,
        [EnumMember]
        cs = 15,
        [EnumMember]
        da = 16,
        [EnumMember]
        nl = 17,
        [EnumMember]
        tl = 18,
        [EnumMember]
        fi = 19,
        [EnumMember]
        el = 20,
        [EnumMember]
        iw = 21,
        [EnumMember]
        hi = 22,
        [EnumMember]
        id = 23,
        [EnumMember]
        lv = 24,
        [EnumMember]
        lt = 25,
        [EnumMember]
        no = 26,
        [EnumMember]
        pl = 27,
        [EnumMember]
        ro = 28,
        [EnumMember]
        sr = 29,
        [EnumMember]
        sk = 30,
        [EnumMember]
        sl = 31,
        [EnumMember]
        uk = 32,
        [EnumMember]
        vi = 33,
        [EnumMember]
        None = 34
    }
    #region ChatSegmentType Enumeration

    /// <summary>
    /// Values are explicit and not contiguous (2, 3, 5, 7 and so on), and no member is 0. A new
    /// member given a number already in use becomes an alias of that member rather than a new kind.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
    public enum ChatSegmentType : byte
    {
        [EnumMember]
        AcceptChat = 2,

        [EnumMember]
        JoinChat = 3,

        [EnumMember]
        OperatorLeftChat = 5,

        [EnumMember]
        TransferRequest = 7,

        [EnumMember]
        TransferAccept = 8,

        [EnumMember]
        TransferReject = 9,

        [EnumMember]
        Nag = 16,

        [EnumMember]
        JoinChatAsCoach = 17,

        [EnumMember]
        TransferRequestWithdraw = 18,

        [EnumMember]
        FromVisitor = 19,

        [EnumMember]
        FromOperator = 20,

        [EnumMember]
        System = 21,

        [EnumMember]
        Push = 22,

        [EnumMember]
        Link = 23,

        [EnumMember]
        VisitorEndedChat = 24,

        [EnumMember]
        OperatorEndedChat = 25,

        [EnumMember]
        SystemTimedOutChat = 26,

        [EnumMember]
        QueueTransfer = 27,

        /// <summary>
        /// These aliases carry no EnumMember attribute and equal the marked members they name, so
        /// AcceptRequest == AcceptChat is true. Name-based output such as ToString may show either
        /// name.
        /// </summary>
        AcceptRequest = AcceptChat, JoinAsParticipant = JoinChat, JoinAsCoach = JoinChatAsCoach, LeaveChat = OperatorLeftChat,
        RequestTransfer = TransferRequest, AcceptTransfer = TransferAccept, RejectTransfer = TransferReject, WithdrawTransfer = TransferRequestWithdraw,
        VisitorSaysThis = FromVisitor, OperatorSaysThis = FromOperator,
        OwnerEndsChat = OperatorEndedChat, VisitorEndsChat = VisitorEndedChat, FatalIncidentEndsChat = SystemTimedOutChat,


    }
    #endregion
    #region ChatState Enumeration

    /// <summary>
    /// Only three states exist as values. The aliases below fold many names onto Active,
    /// Transferring or Ended; for example, Pending and Chatting are both 0.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
    public enum ChatState : byte
    {

        [EnumMember]
        Active = 0,
        [EnumMember]
        Transferring = 1,
        [EnumMember]
        Ended = 2,
        Default = Active, Chatting = Active, Waiting = Active, WaitingForVisitor = Active, Pending = Active,
        TransferPending = Transferring, Transfer = Transferring, WaitingForTransfer = Transferring, WaitingForOperatorAction = Transferring,
        EndedChat = Ended, Closed = Ended, ResolvedPendingChat = Ended
    }

    #endregion

    #region ChatType Enumeration
    /// <summary>
    /// No member is 0, so an unset ChatType field holds a value with no name here.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
    public enum ChatType : byte
    {

        [EnumMember]
        VisitorInitiated = 1,
        [EnumMember]
        OperatorInvited = 2,
        [EnumMember]
        OperatorForced = 3
    }
    #endregion


};
