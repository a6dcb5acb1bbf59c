/*
 * Data contracts for operator information passed between processes. KnownSite describes a site and
 * queue pair. OperatorAgentSharedData carries one operator's identity, password bytes,
 * permissions, availability and known sites. LoginException reports why a login failed. The first
 * two implement IExtensibleDataObject, so data members not declared here are kept in ExtensionData
 * and written back out when the object is serialized again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// One site and queue pair known to an operator, identified by both names and both IDs.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class KnownSite : IExtensibleDataObject
    {
        [DataMember]
        public string SiteName {get; set;}
        [DataMember]
        public string QueueName { get; set; }
        [DataMember]
        public int QueueID { get; set; }
        [DataMember]
        public int SiteID {get; set;}

        /// <summary>
        /// The data contract serializer fills this with members it reads but this class does not
        /// declare, so they are written back on re-serialization; NonSerialized keeps it out of
        /// binary serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// This file contains all the different structures that are required to
    /// enable us to transfer informtaion that is is used for the transport
    /// of objects between different domains and processes.
    /// All objects that need to be transfered accross such boundries use
    /// the encapsulation mechanism defined in this file.
    /// </summary>
    /// 
    /// <summary>
    /// encompasses all info about the operator that needs to be revealed.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class OperatorAgentSharedData : IExtensibleDataObject
    {
        int m_nAccountDataBaseID;
        int m_nDataBaseID;
        string m_sName;
        /// <summary>
        /// m_PrevAvailability is changed only by the Availability setter or its own setter; the
        /// constructor leaves it at the enum's default value.
        /// </summary>
        OperatorAgentAvailability m_Availability, m_PrevAvailability;
        OperatorAgentPermissionsSharedData m_permissions;
        byte[] m_ePassword;
        bool m_bDeleted;
        SegmentTranslatedType m_language;
        List<KnownSite> m_knownSites;

        /// <summary>
        /// This field is static and shared by every instance. Each constructor call replaces it
        /// with a new unsignaled event, so the field refers to the event made by the most recent
        /// construction.
        /// </summary>
        public static AutoResetEvent m_SyncEvent;

        // no default c'tor - must use others...
        public OperatorAgentSharedData(int nAccountDataBaseID, int dataBaseID)
        {
            // Name, password and known sites start null, availability starts Offline and
            // permissions start as a new object; the data contract serializer does not run this
            // constructor.
            m_nAccountDataBaseID = nAccountDataBaseID;
            m_nDataBaseID = dataBaseID;
            m_sName = null;
            m_bDeleted = false;
            m_Availability = OperatorAgentAvailability.Offline;
            m_permissions = new OperatorAgentPermissionsSharedData();
            m_SyncEvent = new AutoResetEvent(false);
        }
        [DataMember(IsRequired = true)]
        public byte[] EncryptedPassword
        {
            get
            {
                return m_ePassword;
            }
            set
            {
                m_ePassword = value;
            }
        }
        [DataMember(IsRequired = true)]
        public List<KnownSite> KnownSites
        {
            get
            {
                return m_knownSites;
            }
            set
            {
                m_knownSites = value;
            }
        }
        [DataMember(IsRequired = true)]
        public bool Deleted
        {
            get
            {
                return m_bDeleted;
            }
            set
            {
                m_bDeleted = value;
            }
        }
        [DataMember(IsRequired = true)]
        public OperatorAgentPermissionsSharedData Permissions
        {
            get
            {
                return m_permissions;
            }
            set
            {
                m_permissions = value;
            }
        }

        [DataMember(IsRequired = true)]
        public OperatorAgentAvailability Availability
        {
            get
            {
                return m_Availability;
            }
            set
            {
                // Only a real change moves the old value into PrevAvailability. For example,
                // setting Offline and then Offline again leaves PrevAvailability as it was, so it
                // keeps the last distinct state.
                if (value != m_Availability)
                {
                    m_PrevAvailability = m_Availability;
                    m_Availability = value;
                }
            }
        }
        /// <summary>
        /// Without an explicit Order the serializer sets members alphabetically, so Availability is
        /// set before this; the serialized previous value then overwrites what that setter
        /// recorded.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OperatorAgentAvailability PrevAvailability
        {
            get
            {
                return m_PrevAvailability;
            }
            set
            {
                m_PrevAvailability = value;
            }
        }
        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            get
            {
                return m_nDataBaseID;
            }
            set
            {
                m_nDataBaseID = value;
            }
        }
        [DataMember(IsRequired = true)]
        public int AccountDataBaseID
        {
            get
            {
                return m_nAccountDataBaseID;
            }
            // The setter is private, so only the constructor and the serializer set this ID.
            private set
            {
                m_nAccountDataBaseID = value;
            }
        }
        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }
        [DataMember(IsRequired = true)]
        public SegmentTranslatedType DefaultLanguage
        {
            get { return m_language; }
            set { m_language = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [Serializable]
    public class LoginException : ApplicationException
    {
        [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
        public enum LoginExceptionType
        {
            [EnumMember]
            Name, 
			[EnumMember]
			Password, 
			[EnumMember]
			Account, 
			[EnumMember]
			AlreadyLoggedIn, 
			[EnumMember]
			VersionMismatch, 
			[EnumMember]
			LicenseViolation,
			[EnumMember]
			ConcurrentOperatorBucketViolation,
			[EnumMember]
			InvalidRemotingAddress,
			/// <summary>
			/// Shares the value of Name and has no EnumMember, so it cannot be told apart from Name
			/// once assigned.
			/// </summary>
			OperatorLoginFailure = Name
        }
        public LoginException(string message, LoginExceptionType type)
            : base(message)
        {
            _type = type;
        }
        protected LoginException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the key written by GetObjectData; the two names must stay identical or
            // binary deserialization fails.
            _type = (LoginExceptionType)info.GetValue("ExceptionType", typeof(LoginExceptionType));
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExceptionType", _type);
        }
        [DataMember(IsRequired=true)]
        public LoginExceptionType ExceptionType
        {
            get { return _type; } 
            set { _type = value; }
        }
        private LoginExceptionType _type;
    }
}
