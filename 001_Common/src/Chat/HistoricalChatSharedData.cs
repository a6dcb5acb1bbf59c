using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Chat
{
    /// <summary>
    /// This type contains information about a historical chat.  Used in the instance that a chat
    /// is obtained from the database during a historical 'query' operation.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
    public class HistoricalChatSharedData : IExtensibleDataObject
    {
        #region Private Properties and Fields
        /// <summary>
        /// The chat database ID.
        /// </summary>
        private int _chatID = -1;

        /// <summary>
        /// The operator who initiated or accecepted the chat
        /// </summary>
        private int _acceptingOperatorID = -1;

        /// <summary>
        /// The time the chat was started.  Note that this is not the time the
        /// last segment for this chat has occured.
        /// </summary>
        private DateTime _startTime = DateTime.MinValue;

        /// <summary>
        /// The time the chat was completed.  Will reflect the time of the
        /// last segment for this chat.
        /// </summary>
        private DateTime _endTime = DateTime.MinValue;

        /// <summary>
        /// The type of chat
        /// </summary>
        private ChatType _chatType = ChatType.VisitorInitiated;

        /// <summary>
        /// The name of the chat initiator
        /// </summary>
        private string _chatName;

        /// <summary>
        /// The website ID
        /// </summary>
        private int _websiteID = -1;

        /// <summary>
        /// The call queue ID
        /// </summary>
        private int _callQueueID = -1;

        /// <summary>
        /// The parent session database ID.
        /// </summary>
        private int _sessionDatabaseID = -1;

        /// <summary>
        /// The host name
        /// </summary>
        private string _hostName;

        /// <summary>
        /// The IP address
        /// </summary>
        private string _iPAddress;

        /// <summary>
        /// A list of all the segments in this chat.
        /// </summary>
        private ChatSegmentSharedDataCollection _segments;

        /// <summary>
        /// Records whether or not this chat timed out.
        /// </summary>
        private bool _chatTimedOut = false;

        /// <summary>
        /// Records whether or not this chat had transfer activity.
        /// </summary>
        private bool _hasTransferActivity = false;

        /// <summary>
        /// Records whether or not this chat has join activity (ie a supervisor joining, or a visitor)
        /// </summary>
        private bool _joinActivity = false;

        /// <summary>
        /// Records whether or not there is any visitor activity.  This is used when randomly sampling
        /// for chats with operator responses.
        /// </summary>
        private bool _hasVisitorSegments = false;

        /// <summary>
        /// Records the SurveyItem for this chat
        /// </summary>
        private Survey _preChatSurvey;

        /// <summary>
        /// Records the SurveyItem for this chat
        /// </summary>
        private Survey _postChatSurvey;

        #endregion
        #region Public Accessors

        /// <summary>
        /// Accessor for chat ID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ChatID { get { return _chatID; } private set { _chatID = value; } }

        /// <summary>
        /// Accessor for _acceptingOperatorID.  Operator database ID
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AcceptingOperatorID { get { return _acceptingOperatorID; } private set { _acceptingOperatorID = value; } }

        /// <summary>
        /// The chat start time.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartTime { get { return _startTime; } private set { _startTime = value; } }

        /// <summary>
        /// The chat end time.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndTime { get { return _endTime; } private set { _endTime = value; } }

        /// <summary>
        /// The chat type.  See related documentation for this type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ChatType ChatType { get { return _chatType; } private set { _chatType = value; } }

        /// <summary>
        /// Accessor for chat name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ChatName { get { return _chatName; } private set { _chatName = value; } }

        /// <summary>
        /// Accessor for _websiteID.  This is the website that generated the chat.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int WebsiteID { get { return _websiteID; } private set { _websiteID = value; } }

        /// <summary>
        /// Accessor for _callQueueID.  The call queue ID is the call queue assigned to the chat.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CallQueueID { get { return _callQueueID; } private set { _callQueueID = value; } }

        /// <summary>
        /// Accessor for the session ID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int SessionDatabaseID { get { return _sessionDatabaseID; } private set { _sessionDatabaseID = value; } }

        /// <summary>
        /// The host name of the chatter.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string HostName { get { return _hostName; } private set { _hostName = value; } }

        /// <summary>
        /// The IP address of the chatter.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string IPAddress { get { return _iPAddress; } private set { _iPAddress = value; } }

        /// <summary>
        /// A collection of all the segments for this chat.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ChatSegmentSharedDataCollection Segments { get { return _segments; } private set { _segments = value; } }

        /// <summary>
        /// The pre chat survey.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Survey PreChatSurvey { get { return _preChatSurvey; } private set { _preChatSurvey = value; } }

        /// <summary>
        /// The post chat survey.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Survey PostChatSurvey { get { return _postChatSurvey; } private set { _postChatSurvey = value; } }

        /// <summary>
        /// Flags as to whether or not this chat was timed out, ie whether the final
        /// segment of the chat is a system time out segment.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ChatTimedOut
        {
            // The result depends only on the final segment and never on _chatTimedOut. A timeout
            // segment followed by any other segment gives false. Segments must be set first: after
            // the default constructor with no Load it is null, and reading this throws, including
            // during serialization.
            get
            {
                // check for the correct segment - final segment.
                if (this.Segments.Count > 0 && this.Segments[Segments.Count - 1].ChatSegmentType == ChatSegmentType.SystemTimedOutChat)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Deserialization writes the received value here. The getter recomputes from Segments,
            // so callers never see the stored value.
            private set
            {
                _chatTimedOut = value;
            }
        }

        /// <summary>
        /// Indicates whether or not this chat had transfer activity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasTransferActivity
        {
            // True as soon as any segment is a TransferRequest, wherever it sits. An empty list
            // gives false. Like ChatTimedOut, this reads Segments rather than _hasTransferActivity
            // and needs Segments to be non-null.
            get
            {
                int count = this.Segments.Count;
                // Stops at the first match. Nothing is cached, so each read scans the list again,
                // which costs up to one pass per read.
                for (int i = 0; i < count; i++)
                {
                    if (this.Segments[i].ChatSegmentType == ChatSegmentType.TransferRequest)
                    {
                        return true;
                    }
                }
                
                return false;
            }
            // This gives the serializer somewhere to write. The getter does not read the stored
            // value.
            private set
            {
                _hasTransferActivity = value;
            }
        }

        /// <summary>
        /// Indicates whether or not this chat has join activity (ie, a supervisor joining, or a visitor)
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool JoinActivity
        {
            // Both plain joins and coach joins count. Any other segment type, or an empty list,
            // gives false.
            get
            {
                int count = this.Segments.Count;
                for (int i = 0; i < count; i++)
                {
                    ChatSegmentSharedData segment = this.Segments[i];
                    if (segment.ChatSegmentType == ChatSegmentType.JoinChat || segment.ChatSegmentType == ChatSegmentType.JoinChatAsCoach)
                    {
                        return true;
                    }
                }

                return false;
            }
            // This stores the deserialized value only. The getter above always recomputes from
            // Segments.
            private set
            {
                _joinActivity = value;
            }
        }

        /// <summary>
        /// Indicates whether or not there are any visitor segments.  This is used when randomly sampling
        /// for chats with operator responses.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasVisitorSegments
        {
            // Only FromVisitor segments count, so a chat with operator lines but no visitor reply
            // reports false.
            get
            {
                int count = this.Segments.Count;
                for (int i = 0; i < count; i++)
                {
                    if (this.Segments[i].ChatSegmentType == ChatSegmentType.FromVisitor)
                    {
                        return true;
                    }
                }
                
                return false;
            }
            private set
            {
                _hasVisitorSegments = value;
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Default.
        /// </summary>
        public HistoricalChatSharedData()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="chatID">The chat ID.</param>
        /// <param name="acceptingOperatorID">The accepting operator ID.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="chatType">A value indicating the chat's type.</param>
        /// <param name="chatName">The name of the chat initiator.</param>
        /// <param name="websiteID">The website database ID.</param>
        /// <param name="callQueueID">The call queue database ID.</param>
        /// <param name="sessionDatabaseID">The session database ID.</param>
        /// <param name="hostName">The host name.</param>
        /// <param name="iPAddress">The IP address.</param>
        /// <param name="segments">The segments in the chat.</param>
        /// <param name="preChatSurvey">The pre chat survey (if any, pass null if not).</param>
        /// <param name="postChatSurvey">The post chat survey (if any, pass null if not).</param>
        public HistoricalChatSharedData (int chatID,
            int acceptingOperatorID,
            DateTime startTime,
            DateTime endTime,
            ChatType chatType,
            string chatName,
            int websiteID,
            int callQueueID,
            int sessionDatabaseID,
            string hostName,
            string iPAddress,
            ChatSegmentSharedDataCollection segments,
            Survey preChatSurvey,
            Survey postChatSurvey)
        {
            // Each argument is stored as given, with no checks. Negative IDs, MinValue times and
            // null strings or surveys pass straight through. A null segments argument makes the
            // four activity flags throw when read.
            _chatID = chatID;
            _acceptingOperatorID = acceptingOperatorID;
            _startTime = startTime;
            _endTime = endTime;
            _chatType = chatType;
            _chatName = chatName;
            _websiteID = websiteID;
            _callQueueID = callQueueID;
            _sessionDatabaseID = sessionDatabaseID;
            _hostName = hostName;
            _iPAddress = iPAddress;
            _segments = segments;
            _preChatSurvey = preChatSurvey;
            _postChatSurvey = postChatSurvey;
        }


        /// <summary>
        /// Loads the data into this HistoricalChatSharedData object.
        /// </summary>
        /// <param name="chatID">The chat ID.</param>
        /// <param name="acceptingOperatorID">The accepting operator ID.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="chatType">A value indicating the chat's type.</param>
        /// <param name="chatName">The name of the chat initiator.</param>
        /// <param name="websiteID">The website database ID.</param>
        /// <param name="callQueueID">The call queue database ID.</param>
        /// <param name="sessionDatabaseID">The session database ID.</param>
        /// <param name="hostName">The host name.</param>
        /// <param name="iPAddress">The IP address.</param>
        /// <param name="segments">The segments in the chat.</param>
        /// <param name="preChatSurvey">The pre chat survey (if any, pass null if not).</param>
        /// <param name="postChatSurvey">The post chat survey (if any, pass null if not).</param>
        public void Load(int chatID,
            int acceptingOperatorID,
            DateTime startTime,
            DateTime endTime,
            ChatType chatType,
            string chatName,
            int websiteID,
            int callQueueID,
            int sessionDatabaseID,
            string hostName,
            string iPAddress,
            ChatSegmentSharedDataCollection segments,
            Survey preChatSurvey,
            Survey postChatSurvey)
        {
            // This mirrors the constructor field for field, so a default-constructed instance can
            // be filled later. A field added to one must be added to the other.
            _chatID = chatID;
            _acceptingOperatorID = acceptingOperatorID;
            _startTime = startTime;
            _endTime = endTime;
            _chatType = chatType;
            _chatName = chatName;
            _websiteID = websiteID;
            _callQueueID = callQueueID;
            _sessionDatabaseID = sessionDatabaseID;
            _hostName = hostName;
            _iPAddress = iPAddress;
            // This replaces the segment collection outright. The activity flags reflect the new
            // list on their next read because they are computed rather than stored.
            _segments = segments;
            _preChatSurvey = preChatSurvey;
            _postChatSurvey = postChatSurvey;
        }
        #endregion

        /// <summary>
        /// Holds members received under a newer contract that this type does not declare, so a
        /// read-modify-write round trip keeps them. It is hidden from designer property grids.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }
}
