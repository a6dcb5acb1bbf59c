/*
 * Gathers one batch of synchronization data: a version number, a logged-out flag and fifteen
 * collections, one for each kind of shared data, sent together as a single data contract. The
 * sending side gets every collection created empty by the constructor, so it only has to add
 * items. The collection properties have private setters, so callers fill the existing instances
 * rather than replacing them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Agent.SystemAdministrator;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// Everything the server has spooled for an agent since the version it last synchronized with.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [System.Serializable]
    public class SyncDataSpool : IExtensibleDataObject
    {
        /// <summary>
        /// The data contract serializer does not run constructors. On the receiving side, a
        /// collection that is missing from the message therefore stays null, because none of these
        /// collection members is marked IsRequired.
        /// </summary>
        public SyncDataSpool()
        {
            Accounts = new SpooledAccountSharedDataQueue();
            Websites = new SpooledWebsiteSharedDataQueue();
            CallQueues = new SpooledCallQueueSharedDataQueue();
            OperatorAgents = new SpooledOperatorAgentSharedDataQueue();
            OperatorAvailabilityChanges = new SpooledOperatorAgentAvailabilityChangedSharedDataQueue();
            VisitorAgents = new SpooledVisitorAgentSharedDataQueue();
            VisitorAgentsSessions = new SpooledVisitorAgentSessionSharedDataQueue();
            VisitorAgentPages = new List<PageSharedData>();
            ChatRequests = new SpooledChatRequests();
            Chats = new SpooledChatSharedDataQueue();
            ChatSegments = new SpooledChatSegmentDataQueue();
            AccountCannedResponses = new SpooledCannedResponsesDataQueue();
            IMSegments = new SpooledIMSegmentDataQueue();
            Rules = new SpooledRuleSharedDataQueue();
            SystemAdministrators = new SpooledSystemAdministorSharedDataQueue();
        }

        /// <summary>
        /// Required: a message without it fails to deserialize, unlike the optional collection
        /// members below.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Version { get; set; }

        /// <summary>
        /// Also required, so together with Version it is present in every deserialized spool.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool LoggedOut { get; set; }

        [DataMember]
        public SpooledAccountSharedDataQueue Accounts { get; private set; }

        [DataMember]
        public SpooledWebsiteSharedDataQueue Websites { get; private set; }

        [DataMember]
        public SpooledCallQueueSharedDataQueue CallQueues { get; private set; }

        [DataMember]
        public SpooledOperatorAgentSharedDataQueue OperatorAgents { get; private set; }

        [DataMember]
        public SpooledOperatorAgentAvailabilityChangedSharedDataQueue OperatorAvailabilityChanges { get; private set; }

        [DataMember]
        public SpooledVisitorAgentSharedDataQueue VisitorAgents { get; private set; }

        [DataMember]
        public SpooledVisitorAgentSessionSharedDataQueue VisitorAgentsSessions { get; private set; }

        /// <summary>
        /// The only member that is a plain List rather than a spooled queue type.
        /// </summary>
        [DataMember]
        public List<PageSharedData> VisitorAgentPages { get; private set; }

        [DataMember]
        public SpooledChatRequests ChatRequests { get; private set; }

        [DataMember]
        public SpooledChatSharedDataQueue Chats { get; private set; }

        [DataMember]
        public SpooledChatSegmentDataQueue ChatSegments { get; private set; }

        [DataMember]
        public SpooledCannedResponsesDataQueue AccountCannedResponses { get; private set; }

        [DataMember]
        public SpooledIMSegmentDataQueue IMSegments { get; private set; }

        [DataMember]
        public SpooledRuleSharedDataQueue Rules { get; private set; }

        [DataMember]
        public SpooledSystemAdministorSharedDataQueue SystemAdministrators { get; private set; }

        /// <summary>
        /// Keeps unknown contract members across a round trip; it is not part of binary
        /// serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: System.NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
