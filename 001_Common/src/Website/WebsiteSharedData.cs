/*
 * Data contract that carries one website's settings between services: its name, database ids,
 * state flags, mail server details and visitor-handling values. The two-argument constructor sets
 * working defaults, while the parameterless one leaves every field at its CLR default.
 */
using System.Runtime.Serialization;
using FenvaLio.SightMax.Utility;
using System.ComponentModel;

namespace FenvaLio.SightMax.Website
{
    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    [System.Serializable]
    public class WebsiteSharedData  : IExtensibleDataObject
    {
        #region Private Declarations
        private string name;
        private int accountDataBaseID;
        private int dataBaseID;
        private bool validated;
        private bool deleted;
        private string smtpServer;
        private string smtpUserName;
        private int bannedVisitorTimeout;
        private int autoInviteTime;
        private bool forceChat;
        #endregion

        #region Constructors

        /// <summary>
        /// DataContractSerializer runs neither constructor, so these defaults apply only to objects
        /// built in code.
        /// </summary>
        public WebsiteSharedData(int accountDataBaseID, int dataBaseID)
        {
            this.accountDataBaseID = accountDataBaseID;
            this.dataBaseID = dataBaseID;
            // A new website starts validated and not deleted, with no mail server, a
            // banned-visitor timeout of 600, an auto invite time of 0 and force chat off.
            this.validated = true;
            this.deleted = false;
            this.smtpServer = null;
            this.smtpUserName = null;
            this.bannedVisitorTimeout = 600;
            this.autoInviteTime = 0;
            this.forceChat = false;
        }

        /// <summary>
        /// Leaves Validated false, BannedVisitorTimeout 0 and every string null, unlike the other
        /// constructor; neither constructor sets Name.
        /// </summary>
        public WebsiteSharedData()
        {

        }
        #endregion

        #region Public Properties

        [DataMember(IsRequired = true)]
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        [DataMember(IsRequired = true)]
        public bool Validated
        {
            get { return validated; }
            set { validated = value; }
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            get { return dataBaseID; }
            set { dataBaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public int AccountDataBaseID
        {
            get { return accountDataBaseID; }
            // Private setter: the account id is fixed after construction, apart from what
            // deserialization writes.
            private set { accountDataBaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public string SmtpServer
        {
            get { return smtpServer; }
            set { smtpServer = value; }
        }

        /// <summary>
        /// The only member not marked IsRequired, so incoming data may leave it out; leaving out
        /// any required member makes deserialization fail.
        /// </summary>
        [DataMember]
        public string SmtpUserName
        {
            get { return smtpUserName; }
            set { smtpUserName = value; }
        }

        [DataMember(IsRequired = true)]
        public int BannedVisitorTimeout
        {
            get { return bannedVisitorTimeout; }
            set { bannedVisitorTimeout = value; }
        }

        [DataMember(IsRequired = true)]
        public int AutoInviteTime
        {
            get { return autoInviteTime; }
            set { autoInviteTime = value; }
        }

        [DataMember(IsRequired = true)]
        public bool ForceChat
        {
            get { return forceChat; }
            set { forceChat = value; }
        }
        /// <summary>
        /// Keeps unknown contract members on round trips and is skipped by binary serialization.
        /// </summary>
        [Browsable(false)]
        [field: System.NonSerialized]
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
        #endregion
    }
}
