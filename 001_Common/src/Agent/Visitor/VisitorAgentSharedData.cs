/*
 * Holds per-visitor state as a data contract that is passed between processes. This covers the
 * browser ID, IP address, host name, browser capabilities, location, timeout and ban flags, visit
 * count and previous chat name. The main constructor seeds every field from the browser ID, IP
 * address and capabilities: it builds a GeoLocation from the IP and uses the IP as the first host
 * name. DataBaseID, BrowserID, IPAddress, BrowserCapabilities and VisitorLocation have private
 * setters, so after construction only deserialization changes them. HostName, ScreenResolution,
 * the ban and timeout fields and the visit count can be set publicly.
 */
using System;
using System.Web;
using System.Web.SessionState;
using FenvaLio.SightMax.Website;
using System.Collections.Generic;
using FenvaLio.SightMax.GeoLocator;
using System.Net;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Visitor
{
    /// <summary>
    /// This class is used to hold shared data/state of a Visitor Agent being that resides in the remoting environment.  It is data that the
    /// client (which resides outside the remoting environment - The IIS Web Server) side of the Visitor Agent can continually publish and
    /// subscribe to.  
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Visitor")]
    [Serializable]
    public class VisitorAgentSharedData : IExtensibleDataObject
    {
        #region Member Variables
        private Int32 _dataBaseID;
        private string _hostName;
        private string _screenResolution;
        private Guid _browserID;
        private string _ipAddress;
        private BrowserCapabilities _browserCapabilities;
        private GeoLocation _visitorLocation;
        private bool _isTimedOut;
        /// <summary>
        /// Maps integer keys to integer arrays. Both constructors leave it null rather than
        /// creating an empty dictionary, so readers must handle a null map.
        /// </summary>
        private Dictionary<Int32, Int32[]> _persistedChatIDs;
        private bool _isBannedVisitor;
        /// <summary>
        /// Neither constructor sets this, so it holds DateTime.MinValue until a caller assigns it.
        /// </summary>
        private DateTime _bannedVisitorReleaseTime;
        private Int32 _numberOfPreviousVisits;
        private String _PreviousName;
        #endregion

        public VisitorAgentSharedData(Guid browserID, String ipAddress, BrowserCapabilities browserCapabilities)
        {
            _browserID = browserID;
            _ipAddress = ipAddress;
            _browserCapabilities = browserCapabilities;
            // The location is derived once, from the IP passed in. IPAddress has no public setter,
            // so the two cannot drift apart through the public API.
            _visitorLocation = new GeoLocation(ipAddress);
            _isTimedOut = false;
            _persistedChatIDs = null;
            _dataBaseID = 0;
            // The host name starts as the raw IP string and can be replaced later through the
            // public HostName setter.
            _hostName = ipAddress;
            // Empty strings are used rather than null, so both string members have a value on a
            // freshly built instance.
            _screenResolution = "";
            _isBannedVisitor = false;
            _numberOfPreviousVisits = 0;
            _PreviousName = "";
        }

        /// <summary>
        /// Without this, one cannot create a data contract object correctly.
        /// </summary>
        public VisitorAgentSharedData()
        {
            //private set's will be used to up date this data contract object after deserialization.
        }

        #region Data Contract Elements
        /// <summary>
        /// Every member in this region is IsRequired, so a payload missing any one of them fails
        /// deserialization instead of taking a default value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 DataBaseID
        {
            get { return _dataBaseID; }
            private set { _dataBaseID = value; }
        }

        /// <summary>
        /// The contract member is named PreviousChatName, while its backing field is _PreviousName.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PreviousChatName
        {
            get { return _PreviousName; }
            set { _PreviousName = value; }
        }

        [DataMember(IsRequired = true)]
        public Guid BrowserID
        {
            get { return _browserID; }
            private set { _browserID = value; }
        }

        [DataMember(IsRequired = true)]
        public string IPAddress
        {
            get { return _ipAddress; }
            private set { _ipAddress = value; }
        }

        [DataMember(IsRequired = true)]
        public string ScreenResolution
        {
            get { return _screenResolution; }
            set { _screenResolution = value; }
        }

        [DataMember(IsRequired = true)]
        public BrowserCapabilities BrowserCapabilities
        {
            get { return _browserCapabilities; }
            private set { _browserCapabilities = value; }
        }

        [DataMember(IsRequired = true)]
        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsTimedOut
        {
            get { return _isTimedOut; }
            set { _isTimedOut = value; }
        }

        /// <summary>
        /// The getter returns the live dictionary, so a caller that changes it changes this
        /// object's state. The setter replaces the reference outright.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dictionary<Int32, Int32[]> PersistedChatIDs
        {
            get { return _persistedChatIDs; }
            set { _persistedChatIDs = value; }
        }

        [DataMember(IsRequired = true)]
        public GeoLocation VisitorLocation
        {
            get { return _visitorLocation; }
            private set { _visitorLocation = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsBannedVisitor
        {
            get { return _isBannedVisitor; }
            set { _isBannedVisitor = value; }
        }

        [DataMember(IsRequired = true)]
        public DateTime BannedVisitorReleaseTime
        {
            get { return _bannedVisitorReleaseTime; }
            set { _bannedVisitorReleaseTime = value; }
        }

        [DataMember(IsRequired = true)]
        public Int32 NumberOfPreviousVisits
        {
            get { return _numberOfPreviousVisits; }
            set { _numberOfPreviousVisits = value; }
        }
        #endregion

        /// <summary>
        /// ExtensionData keeps contract members this class does not define, so they survive a round
        /// trip. NonSerialized keeps it out of binary serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
