/*
 * Data contract for one survey request. It names the request id, the parent call queue database
 * id, the visitor session and the chat type. It also stamps a last-activity value when created and
 * again on each ReportHeartBeat call.
 */
using System;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Utility;
using System.ComponentModel;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public class SurveyRequest : IExtensibleDataObject
    {
        #region Declarations
        int _id;
        int _parentCallQueueDataBaseID;
        Guid _sessionID;
        ChatType _type;
        /// <summary>
        /// Not a DataMember, so it stays on the side that set it and is not sent with the contract.
        /// </summary>
        PointInTime _lastActivity;

        #endregion

        #region Constructors

        public SurveyRequest(int surveyRequestID, int parentCallQueueDataBaseID, Guid sessionID , ChatType type)
        {
            _id = surveyRequestID;
            _parentCallQueueDataBaseID = parentCallQueueDataBaseID;
            _sessionID = sessionID;
            _type = type;
            // Setting the stamp at construction makes a new request count as active before any
            // heartbeat arrives.
            _lastActivity = PointInTime.TickCount;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Only Type can be changed by callers after construction; the other members have private
        /// setters.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ChatType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [DataMember(IsRequired = true)]
        public Guid SessionID
        {
            get { return _sessionID; }
            private set { _sessionID = value; }
        }

        [DataMember(IsRequired = true)]
        public int ID
        {
            get { return _id; }
            private set { _id = value; }
        }

        [DataMember(IsRequired = true)]
        public int ParentCallQueueDataBaseID
        {
            get { return _parentCallQueueDataBaseID; }
            private set { _parentCallQueueDataBaseID = value; }
        }
        #endregion

        #region Public methods

        public void ReportHeartBeat()
        {
            // Each heartbeat overwrites the stamp with the current PointInTime.TickCount value.
            _lastActivity = PointInTime.TickCount;
        }
        #endregion

        #region IExtensibleDataObject Members
        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
        #endregion
    }
}
