/*
 * Exception that pairs its message with a TransferExceptionType value, so a catch block can branch
 * on the code and not parse the text. The nested enum is a data contract so the code can cross
 * service boundaries. The code also survives binary serialization under the key "ExceptionType".
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
    [Serializable]
    public class TransferChatException : ApplicationException
    {
        #region Enumerations

        /// <summary>
        /// Each member has EnumMember, so every value can be sent in a data contract; a value added
        /// without it would fail to serialize.
        /// </summary>
        [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
        public enum TransferExceptionType
        {
            [EnumMember]
            InvalidChat,
            [EnumMember]
            ChatHasEnded,
            [EnumMember]
            ChatHasNotBeenAccepted,
            [EnumMember]
            ZeroOperatorsInChat,
            [EnumMember]
            MultipleOperatorsInChat,
            [EnumMember]
            TransferRejected,
            [EnumMember]
            NoCallQueuePermissions,
            [EnumMember]
            AlreadyParticipating,
            [EnumMember]
            TransferWithdrawFailed,
            [EnumMember]
            OperatorNotLoggedIn
        }

        #endregion

        #region Private Declarations
        private TransferExceptionType _type;

        #endregion

        #region Constructors

        public TransferChatException(string message, TransferExceptionType type)
            : base(message)
        {
            _type = type;
        }

        protected TransferChatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the value under the same key GetObjectData writes; renaming either one breaks
            // the round trip.
            _type = (TransferExceptionType)info.GetValue("ExceptionType", typeof(TransferExceptionType));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExceptionType", _type);
        }
        #endregion

        #region Public Properties

        [DataMember(IsRequired = true)]
        public TransferExceptionType ExceptionType
        {
            get { return _type; }
            // The setter is private, so the code is fixed once the exception is constructed.
            private set { _type = value; }
        }
        #endregion
    }
}
