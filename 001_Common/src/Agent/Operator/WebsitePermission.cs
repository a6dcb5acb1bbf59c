/*
 * Carries one website permission, a database ID and a site-admin flag, as a data contract. Both
 * properties have private setters, so after construction only the serializer changes them. Because
 * of IsRequired, deserialization fails if either member is missing.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// This object represents a single WebsitePermission Data Transfer Object
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class WebsitePermission : IExtensibleDataObject
    {
        #region Member Variables
        private bool isSiteAdmin;
        private int dataBaseID;
        #endregion

        public WebsitePermission(int dataBaseID, bool isSiteAdmin)
        {
            this.dataBaseID = dataBaseID;
            this.isSiteAdmin = isSiteAdmin;
        }

        /// <summary>
        /// Required in order to avoid error regarding default constructors in object deserialization.
        /// </summary>
        public WebsitePermission()
        {
            dataBaseID = -1; isSiteAdmin = false;
        }

        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            get { return this.dataBaseID; }
            private set { this.dataBaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsSiteAdmin
        {
            get { return this.isSiteAdmin; }
            private set { this.isSiteAdmin = value; }
        }

        /// <summary>
        /// ExtensionData keeps contract members this class does not define, so they survive a round
        /// trip. NonSerialized keeps it out of binary serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
