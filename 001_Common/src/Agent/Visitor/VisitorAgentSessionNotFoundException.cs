/*
 * Exception that carries the Guid of a visitor agent session along with its message; GetObjectData
 * writes the Guid under the key "SessionID" and the protected constructor reads it back, so it
 * survives binary serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Visitor
{
    [Serializable]
    public class VisitorAgentSessionNotFoundException : ApplicationException
    {
        #region Private Declarations

        private Guid _sessionID;

        #endregion

        #region Constructors

        public VisitorAgentSessionNotFoundException(Guid sessionID, string sMessage)
            : base(sMessage)
        {
            _sessionID = sessionID;
        }

        protected VisitorAgentSessionNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or GetValue throws while
            // deserializing.
            _sessionID = (Guid)info.GetValue("SessionID", typeof(Guid));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SessionID", _sessionID);
        }
        #endregion

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid SessionID
        {
            get { return _sessionID; }
            // The setter is private, so the id is fixed once the exception is built.
            private set { _sessionID = value; }
        }
        #endregion
    }
}
