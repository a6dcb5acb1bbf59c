#region

using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// The subset of the <see cref="ICallQueue"/> that remains accurate
    /// when passed across the remoting boundary (i.e. when we actually
    /// find ourselves able to set this or that variable on the
    /// serverside, we                         will need more than this)
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [System.Serializable]
    public class CallQueueSharedData : IExtensibleDataObject
    {
        /// <summary>
        /// Every member is IsRequired, so deserialising data that lacks any of them throws.
        /// </summary>
        private int _websiteID;
        private int _dataBaseID;
        private string _name;
        private string _emailTo;
        private string _emailFrom;
        private CallQueueState _state;
        private bool _deleted;
        private int _chatThrottle;
        private int _chatRequestTimeoutEmailValue;
        private bool _emailOpAfterChat;


        /// <summary>
        /// Only the two IDs are supplied. The state starts as Away, the names and addresses are
        /// null, and ChatRequestTimeoutEmailValue keeps its default of 0.
        /// </summary>
        public CallQueueSharedData(int websiteID,
                                   int dataBaseID)
        {
            _websiteID = websiteID;
            _dataBaseID = dataBaseID;
            _name = null;
            _emailTo = null;
            _emailFrom = null;
            _state = CallQueueState.Away;
            _deleted = false;
            // ChatThrottle is -1 until something assigns it. Readers should check for that before
            // using it as a count.
            _chatThrottle = -1;
            _emailOpAfterChat = false;
        }

        /// <summary>
        /// Set true if a chat that enters this CallQueue should result in an email being
        /// sent from the Visitor if there are no Operators available
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool EmailOpAfterChat
        {
            get { return _emailOpAfterChat; }
            set { _emailOpAfterChat = value; }
        }


        /// <summary>
        /// The serialised name is WebsiteDataBaseID while the field is _websiteID. Renaming either
        /// side changes the contract. The private setter is for the serializer.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int WebsiteDataBaseID
        {
            get { return _websiteID; }
            private set { _websiteID = value; }
        }

        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            get { return _dataBaseID; }
            set { _dataBaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember(IsRequired = true)]
        public string EmailTo
        {
            get { return _emailTo; }
            set { _emailTo = value; }
        }

        [DataMember(IsRequired = true)]
        public string EmailFrom
        {
            get { return _emailFrom; }
            set { _emailFrom = value; }
        }

        [DataMember(IsRequired = true)]
        public CallQueueState State
        {
            get { return _state; }
            set { _state = value; }
        }

        [DataMember(IsRequired = true)]
        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }

        [DataMember(IsRequired = true)]
        public int ChatThrottle
        {
            get { return _chatThrottle; }
            set { _chatThrottle = value; }
        }


        [DataMember(IsRequired = true)]
        public int ChatRequestTimeoutEmailValue
        {
            get { return _chatRequestTimeoutEmailValue; }
            set { _chatRequestTimeoutEmailValue = value; }
        }

        #region IExtensibleDataObject Members

        /// <summary>
        /// Keeps members this contract does not know, so a round trip preserves them. It is
        /// excluded from binary serialisation and hidden from property grids.
        /// </summary>
        [Browsable(false)]
        [field: System.NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }

        #endregion
    }
}
