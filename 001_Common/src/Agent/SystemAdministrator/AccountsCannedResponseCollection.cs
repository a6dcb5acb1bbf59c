using System.Collections.Generic;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.Agent.SystemAdministrator
{
    /// <summary>
    /// The account canned responses of every account, keyed by account database ID.
    /// </summary>
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.SystemAdministrator")]
    public class AccountsCannedResponseCollection : Dictionary<int, CannedResponseSharedDataCollection>
    {
    }
}
