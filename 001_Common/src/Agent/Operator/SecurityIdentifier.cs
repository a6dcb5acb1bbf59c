/*
 * Carries two integer database IDs and a login Guid, all set once by the constructor and read-only
 * afterwards, as a data contract whose members are all required and which can also be binary
 * serialized.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// Identifies a logged in agent to the server: the account, the agent and the login session.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class SecurityIdentifier : IExtensibleDataObject
    {
        public SecurityIdentifier(int accountDataBaseID, int agentDataBaseID, Guid agentLoginID)
        {
            AccountDataBaseID = accountDataBaseID;
            AgentDataBaseID = agentDataBaseID;
            AgentLoginID = agentLoginID;
        }

        [DataMember(IsRequired = true)]
        public int AccountDataBaseID { get; private set; }

        [DataMember(IsRequired = true)]
        public int AgentDataBaseID { get; private set; }

        [DataMember(IsRequired = true)]
        public Guid AgentLoginID { get; private set; }

        /// <summary>
        /// Holds data contract members this type does not know, so they survive a round trip. The
        /// field is excluded from binary serialization, so such data is lost there.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
