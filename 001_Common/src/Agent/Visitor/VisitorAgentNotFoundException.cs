using System.Runtime.Serialization;
using System;
namespace FenvaLio.SightMax.Agent.Visitor
{
	/// <summary>
	/// The exception that is thrown when the visitor agent is not found.
	/// </summary>
	[Serializable]
	public class VisitorAgentNotFoundException : ApplicationException
	{
        /// <summary>
        /// Serialized under the key "BrowserID"; the serialization constructor and GetObjectData
        /// must use the same key.
        /// </summary>
        private Guid _browserID;
		/// <summary>
		/// Initializes a new instance of the VisitorAgentNotFoundException class with
        /// the concerned BrowserID and a specified error message.
		/// </summary>
        /// <param name="browserID">BrowserID corresponding to the VisitorAgent.</param>
		/// <param name="sMessage">A message that describes the error. </param>
        public VisitorAgentNotFoundException(Guid browserID, string sMessage)
            : base(sMessage)
		{
			_browserID = browserID;
		}

        /// <summary>
        /// Serialization constructor
        /// </summary>
        protected VisitorAgentNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the key written by GetObjectData. If either key is renamed without the other,
            // SerializationInfo.GetValue throws while deserializing.
            _browserID = (Guid)info.GetValue("BrowserID", typeof(Guid));
        }

        /// <summary>
        /// Adds the BrowserID to the serialized data
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first so the message and stack trace are kept alongside the
            // browser ID.
            base.GetObjectData(info, context);
            info.AddValue("BrowserID", _browserID);
        }

        /// <summary>
        /// BrowserID corresponding to the VisitorAgent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid BrowserID
        {
            get { return _browserID; }
            private set { _browserID = value; }
        }
	}
}
