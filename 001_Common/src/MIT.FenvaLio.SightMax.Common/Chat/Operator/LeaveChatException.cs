using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Operator
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Operator")]
    public class LeaveChatException : ApplicationException
    {
        #region Constructors

        public LeaveChatException(string message)
            : base(message)
        {
        }
        #endregion
    }
}
