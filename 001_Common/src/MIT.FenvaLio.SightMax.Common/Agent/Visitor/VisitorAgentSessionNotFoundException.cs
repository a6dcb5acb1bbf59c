using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Visitor")]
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
        #endregion

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid SessionID
        {
            get { return _sessionID; }
            private set { _sessionID = value; }
        }
        #endregion
    }
}
