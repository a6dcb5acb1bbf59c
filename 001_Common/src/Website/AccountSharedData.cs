/*
 * Pairs an account's integer ID with its name as a data contract with both members required; both
 * remain writable after construction.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace FenvaLio.SightMax.Website
{
    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    [System.Serializable]
    public class AccountSharedData : IExtensibleDataObject
    {
        public AccountSharedData(int dataBaseID, string name)
        {
            DataBaseID = dataBaseID;
            Name = name;
        }

        [DataMember(IsRequired = true)]
        public int DataBaseID { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Not part of binary serialization.
        /// </summary>
        [Browsable(false)]
        [field: System.NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
