/*
 * Carries a system administrator's database ID and name as a data contract that can also be
 * binary-serialized. The int constructor sets only the ID and leaves Name null, and the
 * parameterless one leaves both at their defaults. Both members are marked IsRequired, so the data
 * contract serializer refuses to deserialize a message that lacks either one.
 */
using System.ComponentModel;

using System.Runtime.Serialization;

using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.Agent.SystemAdministrator
{
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.SystemAdministrator")]
    [System.Serializable]
    public class SystemAdministratorSharedData : IExtensibleDataObject
    {
        private int dataBaseID;
        private string name;

        public SystemAdministratorSharedData(int dataBaseID)
        {
            this.dataBaseID = dataBaseID;
            this.name = null;
        }

        public SystemAdministratorSharedData()
        {
        }

        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            get { return this.dataBaseID; }
            set { this.dataBaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        #region IExtensibleDataObject Members
        /// <summary>
        /// Holds data members that this contract does not declare, so they survive a round trip.
        /// NonSerialized keeps them out of binary serialization.
        /// </summary>
        [System.NonSerialized]
        private ExtensionDataObject extenisonDataObject;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return this.extenisonDataObject; }
            set { this.extenisonDataObject = value; }
        }
        #endregion
    }
}
