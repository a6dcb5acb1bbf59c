using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// This class holds information about the user's permission to be signed in in a specific call queue.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [System.Serializable]
    public class CallQueuePermission : IExtensibleDataObject
    {
        private bool _isSignedIn;
        private int _callQueueDataBaseID;
        private int _websiteDataBaseID;

        /// <summary>
        /// Data contract deserialization does not run this constructor. The private setters let the
        /// serializer fill the IDs while callers can only read them.
        /// </summary>
        public CallQueuePermission(int websiteDataBaseID, int callQueueDataBaseID, bool isSignedIn)
        {
            _websiteDataBaseID = websiteDataBaseID;
            _callQueueDataBaseID = callQueueDataBaseID;
            _isSignedIn = isSignedIn;
        }

        /// <summary>
        /// Gets a Call Queue database ID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CallQueueDataBaseID
        {
            get { return _callQueueDataBaseID; }
            private set { _callQueueDataBaseID = value; }
        }

        /// <summary>
        /// Gets a Website database ID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int WebsiteDataBaseID
        {
            get { return _websiteDataBaseID; }
            private set { _websiteDataBaseID = value; }
        }

        /// <summary>
        /// Gets/Sets whether the operator is signed in to this Call Queue or not.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsSignedIn
        {
            get { return _isSignedIn; }
            // The sign-in flag is the only member callers can change after construction. Both IDs
            // stay as constructed.
            set { _isSignedIn = value; }
        }

        /// <summary>
        /// A data container for data that is not recognized by this version of SightMax.
        /// This enables round trip support.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: System.NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
