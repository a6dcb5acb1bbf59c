/*
 * Stores call queue permissions in a dictionary keyed by an integer ID. The collection can be
 * written as a WCF collection data contract or with the binary formatter. Its indexer returns null
 * for a missing key instead of throwing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// The operator's CallQueuePermission objects, keyed by call queue database ID.
    /// </summary>
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [System.Serializable]
    public class CallQueuePermissionCollection : Dictionary<int, CallQueuePermission>
    {
        public CallQueuePermissionCollection() { }

        protected CallQueuePermissionCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// This hides the base indexer only when the object is used through this type. Through a
        /// plain Dictionary reference, a missing key still throws KeyNotFoundException.
        /// </summary>
        public new CallQueuePermission this[int key]
        {
            get
            {
                CallQueuePermission permission;
                return TryGetValue(key, out permission) ? permission : null;
            }
            set { base[key] = value; }
        }

        public bool Contains(int databaseID)
        {
            return ContainsKey(databaseID);
        }
    }
}
