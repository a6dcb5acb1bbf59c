using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Runtime.Serialization;

using FenvaLio.SightMax;

namespace FenvaLio.SightMax.Chat
{
    /// <summary>
    /// This class is used by the service model and contains a collection of ChatSegmentSharedData objects that 
    /// hold the information that defines a chat segment.  This information includes the data base chat ID of the
    /// chat the segments belongs to, also whether this chat ID is from the database, the date/time stamp, the text, and whether or not the segment is private.
    /// </summary>
    [CollectionDataContractAttribute(Namespace = "FenvaLio.SightMax.Chat")]
    public class ChatSegmentSharedDataCollection : IList<ChatSegmentSharedData>
    {
        #region Members...

        /// <summary>
        /// Keeps insertion order and allows duplicates and nulls, as List does.
        /// </summary>
        private List<ChatSegmentSharedData> _innerList;

        #endregion

        #region Public methods...

        /// <summary>
        /// Constructor
        /// </summary>
        public ChatSegmentSharedDataCollection()
        {
            this._innerList = new List<ChatSegmentSharedData>();
        }

        #endregion

        #region IList implementation...

        /// <summary>
        /// Method to get the index of the specified ChatSegmentSharedData object.
        /// </summary>
        public int IndexOf(ChatSegmentSharedData item)
        {
            // ChatSegmentSharedData does not override Equals, so IndexOf, Contains and Remove
            // match by reference.
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// Method to insert a new ChatSegmentSharedData object in the collection at the specified index.
        /// </summary>
        public void Insert(int index, ChatSegmentSharedData item)
        {
            // Throws ArgumentOutOfRangeException when the index is negative or greater than Count.
            // An index equal to Count appends.
            _innerList.Insert(index, item);
        }

        /// <summary>
        /// Method to remove the object from the collection at the specified index.
        /// </summary>
        public void RemoveAt(int index)
        {
            _innerList.RemoveAt(index);
        }

        /// <summary>
        /// Indexer to get access to the ChatSegmentSharedData objects associated their index in the collection.
        /// </summary>
        public ChatSegmentSharedData this[int index]
        {
            get
            {
                return _innerList[index];
            }
            set
            {
                _innerList[index] = value;
            }
        }

        #endregion

        #region ICollection implementation...

        /// <summary>
        /// Method to add a new ChatSegmentSharedData object to the collection.
        /// </summary>
        public void Add(ChatSegmentSharedData item)
        {
            _innerList.Add(item);
        }

        /// <summary>
        /// Method to clear the collection of ChatSegmentSharedData objects.
        /// </summary>
        public void Clear()
        {
            _innerList.Clear();
        }

        /// <summary>
        /// Method to check the collection to see if it contains the specified ChatSegmentSharedData object.
        /// </summary>
        /// <returns>true if the ChatSegmentSharedData object is contained within the collection, otherwise false</returns>
        public bool Contains(ChatSegmentSharedData item)
        {
            return _innerList.Contains(item);
        }

        /// <summary>
        /// Method to copy the collection of ChatSegmentSharedData objects to an array.
        /// </summary>
        public void CopyTo(ChatSegmentSharedData[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Property to get the number of ChatSegmentSharedData objects in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _innerList.Count;
            }
        }

        /// <summary>
        /// Property to determine if the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Method to remove a ChatSegmentSharedData object from the collection.
        /// </summary>
        public bool Remove(ChatSegmentSharedData item)
        {
            return _innerList.Remove(item);
        }

        #endregion

        #region IEnumerable implementation...

        /// <summary>
        /// Method to return an enumerator for the collection.
        /// </summary>
        public IEnumerator<ChatSegmentSharedData> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// One chat message or event. Everything except the translation fields is fixed at
    /// construction, and the constructor enforces which segment types may be private.
    /// </summary>
    [DataContractAttribute(Namespace = "FenvaLio.SightMax.Chat")]
    [Serializable]
    public class ChatSegmentSharedData : IExtensibleDataObject
    {
        #region Member variables...
        private int _chatID;                    // The ID of the chat thread to which this chat segment belongs
        private bool _isChatIDFromDatabase;     // Is the chat ID from the database
        private DateTime _timestamp;            // Timestamp of when this chat segment was created
        private string _text;                   // The actual text associated with the chat segment
        private bool _private;                   // true if the chat segment is private, otherwise false

        private ChatSegmentType _chatSegmentType;   // The type of chat segment
        /// <summary>
        /// -1 means no operator. IsFromOperator is derived from this field alone.
        /// </summary>
        private int _fromOperatorID;                // The database ID of the operator that sent the segment if ChatSegmentType is ChatSegmentType.FromOperator,ChatSegmentType.JoinChatAsCoach,
        //   ChatSegmentType.OperatorLeftChat or ChatSegmentType.Link, or ChatSegmentType.TransferRequest, or
        //   ChatSegmentType.TransferReject, otherwise this field is defaulted to -1
        private int _transferPeerID;                // The database ID of the operator that a transfer to operator request if the ChatSegmentType is ChatSegmentType.TransferRequest, or
                                                    //   to which the transfer request was rejected if the ChatSegmentType is ChatSegmentType.TransferReject,
        //   otherwise this field is defaulted to -1
        private int _targetCallQueueID;             // The database ID of the call queue that a transfer to call queue request if the ChatSegmentType is ChatSegmentType.TransferRequest,
        //   otherwise this field is defaulted to -1

        private string _translatedText;                 // (For localization) The actual text that has been translated.
        /// <summary>
        /// The field name is spelled this way in every use, so a rename must cover all of them.
        /// </summary>
        private SegmentTranslatedType _tranlatedTo;     // (For localization) The language to which this segment has been translated (ie. Spanish)
        private bool _isFromOperator;                   // True if this segment is from an operator

        #endregion

        #region Constructor...

        /// <summary>
        /// Constructor given the specified chat ID, whether or not the chat has been assigned an ID from the database, the chat segment as
        /// text, whether or not the chat segment is private, the timestamp of when this chat segment was created, the type of chat segment, 
        /// the database ID of the operator that sent the segment if ChatSegmentType is ChatSegmentType.FromOperator, ChatSegmentType.JoinChatAsCoach, ChatSegmentType.OperatorLeftChat,
        /// ChatSegmentType.TransferRequest, ChatSegmentType.TransferReject, or ChatSegmentType.Link, the database ID of the operator that a transfer to call queue
        /// request if the ChatSegmentType is ChatSegmentType.TransferRequest, and the database ID of the call queue that a transfer to call queue request if the 
        /// ChatSegmentType is ChatSegmentType.TransferRequest.
        /// </summary>
        public ChatSegmentSharedData(int chatID, bool bIsChatIDFromDatabase, string text, bool bPrivate, ChatSegmentType chatSegmentType, int fromOperatorID, int transferPeerID, int targetCallQueueID, DateTime timestamp)
        {
            // Make sure the segment type conforms with private/non-private
            if (bPrivate)
            {
                // The segment type must be the right type if the segment is private
                if ((chatSegmentType != ChatSegmentType.JoinChatAsCoach) && // Join as coach can be private
                    (chatSegmentType != ChatSegmentType.OperatorLeftChat) &&    // Segment from operator can be private
                    (chatSegmentType != ChatSegmentType.FromOperator) &&    // Segment from operator can be private
                    (chatSegmentType != ChatSegmentType.Link) &&            // Segments associated with messaging links can be private
                    (chatSegmentType != ChatSegmentType.TransferRequest) && // Transfer requests can be private
                    (chatSegmentType != ChatSegmentType.TransferReject) &&  // Transfer rejections can be private
                    (chatSegmentType != ChatSegmentType.TransferRequestWithdraw))   // Transfer requests can be withdrawn and become private messages.
                {
                    // Only coach joins, operator departures, operator text, links and the three
                    // transfer types may be private. For example, a private FromVisitor segment
                    // throws.
                    throw new ApplicationException("Invalid private segment: " + chatSegmentType.ToString());
                }
            }
            else
            {
                // The segment type must be the right type if the segment is not private
                if ((chatSegmentType == ChatSegmentType.TransferRequest) ||     // Transfer requests must be private
                    (chatSegmentType == ChatSegmentType.TransferReject) ||      // Transfer rejections must be private
                    (chatSegmentType == ChatSegmentType.TransferRequestWithdraw))   // Transfer request withdrawls must be private
                {
                    // The three transfer types must always be private. The other types allowed
                    // above may be either private or public.
                    throw new ApplicationException("Invalid non-private segment: " + chatSegmentType.ToString());
                }
            }

            // Save off the specified chat ID, the chat segment text, and whether or not the chat segment is private
            _chatID = chatID;
            _isChatIDFromDatabase = bIsChatIDFromDatabase;
            _text = text;
            _private = bPrivate;
            _chatSegmentType = chatSegmentType;
            _fromOperatorID = fromOperatorID;
            _transferPeerID = transferPeerID;
            _targetCallQueueID = targetCallQueueID;

            // Save off the timestamp
            _timestamp = timestamp;

            // New segments, by default, are in English
            this._translatedText = "";
            // TranslatedText starts empty and Translated starts as en. Callers set both when a
            // translation is made.
            this._tranlatedTo = SegmentTranslatedType.en;
        }


        #endregion

        #region Public methods...

        /// <summary>
        /// Property to get the database ID of the chat to which this chat segment belongs,
        /// and to determine if the chat ID is from the database.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsChatIDFromDatabase
        {
            get { return this._isChatIDFromDatabase; }
            // Private setters let the data contract serializer fill members after deserialization
            // while keeping them read-only to callers.
            private set { this._isChatIDFromDatabase = value; }
        }

        /// <summary>
        /// Property to get the database ID of the operator that sent the segment if ChatSegmentType is ChatSegmentType.FromOperator,ChatSegmentType.JoinChatAsCoach, ChatSegmentType.OperatorLeftChat,
        /// ChatSegmentType.TransferRequest, ChatSegmentType.TransferReject, or ChatSegmentType.Link.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FromOperatorID
        {
            get { return this._fromOperatorID; }
            private set { this._fromOperatorID = value; }
        }


        /// <summary>
        /// Property to determine if this segment was sent by an operator.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsFromOperator
        {
            // Derived from FromOperatorID, so any segment whose operator ID is not -1 counts as
            // from an operator, whatever its type. A value written during deserialization does not
            // change what this returns.
            get { return (this._fromOperatorID != -1); }
            private set { this._isFromOperator = value; }
        }

        /// <summary>
        /// Property to determine if the chat segment is private.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool Private
        {
            get { return this._private; }
            private set { this._private = value; }
        }

        /// <summary>
        /// Property to get the ChatSegmentType associated with the chat segment.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ChatSegmentType ChatSegmentType
        {
            get { return this._chatSegmentType; }
            private set { this._chatSegmentType = value; }
        }

        /// <summary>
        /// Property to get the text associated with the chat segment.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Text
        {
            get { return this._text; }
            private set { this._text = value; }
        }

        /// <summary>
        /// Property to get the timestamp associated with the chat segment.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime Timestamp
        {
            get { return this._timestamp; }
            private set { this._timestamp = value; }
        }

        /// <summary>
        /// Property to get the chat ID
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ChatID
        {
            get { return this._chatID; }
            private set { this._chatID = value; }
        }

        /// <summary>
        /// Property to get the database ID of the operator with whom a chat is being
        /// attempted to be transferred.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TransferPeerID
        {
            get { return this._transferPeerID; }
            private set { this._transferPeerID = value; }
        }

        /// <summary>
        /// Property to get the call queue database ID to which the call is to be transferred.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TargetCallQueueID
        {
            get { return this._targetCallQueueID; }
            private set { this._targetCallQueueID = value; }
        }

        /// <summary>
        /// (For localization) Property to get or set the actual translated text.
        /// </summary>
        [DataMember()]
        public string TranslatedText
        {
            // This is one of only two members that can change after construction, which lets a
            // segment be translated in place.
            get { return this._translatedText; }
            set { this._translatedText = value; }
        }

        /// <summary>
        /// (For localization) Property to get or set the language to which the segment has been translated  (ie. Spanish).
        /// </summary>
        [DataMember()]
        public SegmentTranslatedType Translated
        {
            get { return this._tranlatedTo; }
            set { this._tranlatedTo = value; }
        }
        #endregion


        /// <summary>
        /// Keeps unknown contract members across a data contract round trip. The binary formatter
        /// does not serialize it.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Ordered by ResponseSequence through CompareTo. A negative DatabaseID marks a runtime item.
    /// </summary>
    [DataContractAttribute(Namespace = "FenvaLio.SightMax.Chat")]
    [Serializable]
    public class CannedResponseSharedData : IComparable<CannedResponseSharedData>, IExtensibleDataObject
    {
        #region Member Functions

        private int m_nDatabaseID;
        private string m_sResponseName;
        private string m_sResponseText;
        private bool m_bIsOperatorCannedResponse;       // true if canned text is from an operator
        private bool m_bIsShortcut;         // true if canned text can be used on the fly
        private bool m_bIsUrl;              // true if canned resource is a URL
        private int m_nResponseSequence;
        private string m_crTag;
        private int _rnmxl;     // (For localization) Maximum length of responses.  Used by chat operator and chat visitor windows for data entry
                                // to limit the number of chars they type from their keyboard.
        private bool _isRuntime;  // true if canned response is temporary, tied to the runtime instance
        #endregion

        /// <summary>
        /// Set to 32 in the constructor. Otherwise only deserialization writes it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int MaxNameLength
        {
            get;
            private set;
        }

        [DataMember(IsRequired = true)]
        public int MaxTextLength
        {
            get;
            private set;
        }

        /// <summary>
        /// Has the same effect as the DatabaseID setter. Changing the ID of a response already in
        /// CannedResponseSharedDataCollection leaves it under its old key, so remove it and add it
        /// again.
        /// </summary>
        public void SetDatabaseID(int nID)
        {
            m_nDatabaseID = nID;
        }

        public CannedResponseSharedData(int nDatabaseID, bool bIsOperatorResponse, string sResponseName, string sResponseText, bool bIsShortcut, bool bIsUrl, int nResponseSequence, string sTag)
        {
            m_nDatabaseID               = nDatabaseID;
            m_bIsOperatorCannedResponse = bIsOperatorResponse;
            m_sResponseName             = sResponseName;
            m_sResponseText             = sResponseText;
            m_bIsShortcut               = bIsShortcut;
            m_bIsUrl                    = bIsUrl;
            m_nResponseSequence         = nResponseSequence;
            m_crTag                     = sTag;

            // The limits are fixed here at 1024 characters of text and 32 of name. The Name and
            // Text setters do not enforce them.
            MaxTextLength = 1024;
            MaxNameLength = 32;
        }
        [DataMember()]
        public string crTag
        {
            get { return m_crTag; }
            set { m_crTag = value; }
        }

        [DataMember(IsRequired = true)]
        public int DatabaseID
        {
            get { return m_nDatabaseID; }
            set { m_nDatabaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsOperatorCannedResponse
        {
            get { return m_bIsOperatorCannedResponse; }
            private set { m_bIsOperatorCannedResponse = value; }
        }

        [DataMember()]
        public int ResponseSequence
        {
            get { return m_nResponseSequence; }
            set { m_nResponseSequence = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsUrl
        {
            get { return m_bIsUrl; }
            set { m_bIsUrl = value; }
        }

        /// <summary>
        /// report the number of chars that can be entered in the e-mail canned text ID field
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ResponseNameMaxLength
        {
            // Always 32, the same value MaxNameLength gets. A deserialized value is not returned.
            get { return 32; }
            private set { this._rnmxl = value; }
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return m_sResponseName; }
            set { m_sResponseName = value; }
        }

        [DataMember(IsRequired = true)]
        public string Text
        {
            get { return m_sResponseText; }
            set { m_sResponseText = value; }
        }

       

        /// <summary>
        /// Derived only from DatabaseID, where a negative value means a runtime item. Giving a
        /// response a negative ID therefore makes CannedResponseSharedDataCollection.Add replace
        /// that ID.
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool IsRuntimeItem
        {
            get
            {
                if (this.DatabaseID < 0)
                    { return true; }
                else
                    {
                    return false;
                    }
            }
            private set { this._isRuntime = value; }
        }

       
        [DataMember(IsRequired = true)]
        public bool IsShortcut
        {
            get { return m_bIsShortcut; }
            set { m_bIsShortcut = value; }
        }

        /// <summary>
        /// Equal sequences compare as 0. A direct call with a null argument throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(CannedResponseSharedData other)
        {
            return ResponseSequence.CompareTo(other.ResponseSequence);
        }


        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }

}
