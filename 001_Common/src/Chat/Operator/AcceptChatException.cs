using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Operator
{
    /// <summary>
    /// Error occured acceppting chat
    /// </summary>
    [Serializable]
    public class AcceptChatException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">A useful human as to what went wrong</param>
        public AcceptChatException(string message):base(message)
        {
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        protected AcceptChatException(SerializationInfo info, StreamingContext context):base(info, context)
        {
        }
    }
}
