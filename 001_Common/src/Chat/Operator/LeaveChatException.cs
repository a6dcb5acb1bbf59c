/*
 * Message-only application exception; the protected constructor lets binary serialization recreate
 * it.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Operator
{
    [Serializable]
    public class LeaveChatException : ApplicationException
    {
        #region Constructors

        public LeaveChatException(string message)
            : base(message)
        {
        }

        protected LeaveChatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
